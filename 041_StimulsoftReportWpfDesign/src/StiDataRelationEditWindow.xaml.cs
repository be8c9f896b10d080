/*
 * A WPF dialog edits one data relation: its names, alias, active flag, parent and child data
 * sources and the ordered key columns of each side. ReadRelation fills the combo boxes and column
 * lists from an existing relation. After the dialog closes with DialogResult true, GetRelation
 * builds a new relation from the form and WriteRelation copies the form onto an existing one.
 * Edits run CheckErrors, which shows the first failing rule and disables OK and Save Copy until
 * the form passes. The locked flag mutes the selection handlers while lists are refilled in code,
 * and firstCheckInNewForm holds back the stricter checks until OK or Save Copy is first clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Report;


using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiDataRelationEditWindow.xaml
	/// </summary>
	public partial class StiDataRelationEditWindow : StiWindow
	{
		#region Properties
        /// <summary>
        /// True only while RefreshParentColumns, RefreshChildColumns or AddRelationDataSources
        /// change items. During that time the data source handlers return at once, and the column
        /// handlers renumber but skip validation, so a refill does not start further refreshes or
        /// checks.
        /// </summary>
        private bool locked = false;

        /// <summary>
        /// Set only by btSaveCopyClick, and only after every check passes; OK leaves it false.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Set by ReadRelation. CheckDuplicateNamesError skips its search while the name still
        /// equals this, so an edited relation never clashes with itself.
        /// </summary>
        public string RelationOriginalName { get; set; }

        public bool RelationIsActive
        {
            // An indeterminate (null) check state reads as false.
            get { return checkBoxActiveRelation.IsChecked.GetValueOrDefault(); }
            set { checkBoxActiveRelation.IsChecked = value; }
        }

        public string RelationNameInSource
        {
            get { return textBoxNameInSource.Text; }
            set { textBoxNameInSource.Text = value; }
        }

        public string RelationName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        public string RelationAlias
        {
            get { return textBoxAlias.Text; }
            set { textBoxAlias.Text = value; }
        }

        public StiDataSource RelationParentDataSource
        {
            // Null when nothing is selected or the selected item is not a StiDataSource.
            get { return comboBoxParentDataSource.SelectedItem as StiDataSource; }
            set { comboBoxParentDataSource.SelectedItem = value; }
        }

        public StiDataSource RelationChildDataSource
        {
            get { return comboBoxChildDataSource.SelectedItem as StiDataSource; }
            set { comboBoxChildDataSource.SelectedItem = value; }
        }

        public string[] RelationParentColumns
        {
            get
            {
                // Column names come back in the order of SelectedItems, which the selection
                // handler also uses for the shown numbers. Position i here pairs with position i
                // of RelationChildColumns in the type and identity checks.
                return listBoxParentColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => (string)x.Content).ToArray();
            }
            // Clears every item first, so a null value leaves nothing selected. Items are selected
            // in the order of the passed array, which keeps the key pairs.
            set
            {
                foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value == null) return;

                var list = new List<string>(value);

                foreach (var column in list)
                foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
                {
                    // Names with no matching item are skipped, so columns that are missing from
                    // the listed source drop out of the selection.
                    if ((string)item.Content == column)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        public string[] RelationChildColumns
        {
            get
            {
                // Same as the parent getter; the i-th child column is the partner of the i-th
                // parent column.
                return listBoxChildColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => (string)x.Content).ToArray();
            }
            set
            {
                // Mirrors the parent setter: clear every item, stop on null, then select in the
                // order of the array.
                foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value == null) return;

                var list = new List<string>(value);

                foreach (var column in list)
                foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
                {
                    if ((string)item.Content == column)
                    {
                        item.IsSelected = true;
                    }
                }

            }
        }

		#endregion

		#region Methods
        public void Localize()
        {
            labelNameInSource.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelNameInSource");
            lbName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelName");
            lbAlias.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelAlias");
            groupBoxRelationSettings.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "Settings");
            checkBoxActiveRelation.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ActiveRelation");
			checkBoxActiveRelation.SetToolTipText(null, StiLocalization.Get("HelpDesigner", "ActiveRelation"));
            labelParent.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Parent");
            labelChild.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Child");
            btSaveCopy.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "SaveCopy");
            // The & access-key marker in the localized text is turned into WPF's underscore
            // marker.
            btOk.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            btCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Order matters here: the sources must be in the combo boxes before they are selected, and
        /// the column lists must be rebuilt for the relation's sources before the stored columns
        /// are selected, because the column setters only match items that already exist.
        /// </summary>
        public void ReadRelation(StiDataRelation relation)
        {
            AddRelationDataSources(relation.Dictionary.DataSources.ToList());

            // Kept so the duplicate name check can tell an unchanged name from a new one.
            RelationOriginalName = relation.Name;
            RelationNameInSource = relation.NameInSource;
            RelationName = relation.Name;
            RelationAlias = relation.Alias;
            RelationParentDataSource = relation.ParentSource;
            RelationChildDataSource = relation.ChildSource;
            RelationIsActive = relation.Active;

            // The parent and child source checks read the combo Text, so it is set to the source
            // names here.
            comboBoxParentDataSource.Text = relation.ParentSource.Name;
            comboBoxChildDataSource.Text = relation.ChildSource.Name;

            RefreshParentColumns(relation.ParentSource);
            RefreshChildColumns(relation.ChildSource);

            // Restoring the columns in their stored order lets the selection handler number them
            // 1, 2, … as they were saved.
            this.RelationParentColumns = relation.ParentColumns;
            this.RelationChildColumns = relation.ChildColumns;
        }

        /// <summary>
        /// Rebuilds the parent list with one item per column that is not a StiCalcDataColumn, so
        /// calculated columns cannot be chosen as keys. Any earlier selection is lost. The clear
        /// fires the list's selection handler, which then renumbers but does not validate.
        /// </summary>
        private void RefreshParentColumns(StiDataSource dataSource)
        {
            this.locked = true;

            listBoxParentColumns.Items.Clear();
            dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                listBoxParentColumns.Items.Add(new StiRelationListBoxItem
                {
                    Content = c.Name
                });
            });

            this.locked = false;
        }

        private void RefreshChildColumns(StiDataSource dataSource)
        {
            this.locked = true;

            listBoxChildColumns.Items.Clear();
            dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                listBoxChildColumns.Items.Add(new StiRelationListBoxItem
                {
                    Content = c.Name
                });
            });

            this.locked = false;
        }

        /// <summary>
        /// Builds a new relation from the form and leaves the source relation untouched. The join
        /// type is always Left.
        /// </summary>
        public StiDataRelation GetRelation()
        {
            return new StiDataRelation(
                RelationNameInSource,
                RelationName,
                RelationAlias,
                RelationParentDataSource,
                RelationChildDataSource,
                this.RelationParentColumns,
                this.RelationChildColumns,
                this.RelationIsActive,
                Base.StiDataJoinType.Left);
        }

        /// <summary>
        /// Copies the form onto the given relation in place. The join type is not touched.
        /// </summary>
        public void WriteRelation(StiDataRelation relation)
        {
            relation.NameInSource = this.RelationNameInSource;
            relation.Name = this.RelationName;
            relation.Alias = this.RelationAlias;
            relation.ParentSource = this.RelationParentDataSource;
            relation.ChildSource = this.RelationChildDataSource;
            relation.ParentColumns = this.RelationParentColumns;
            relation.ChildColumns = this.RelationChildColumns;
            relation.Active = this.RelationIsActive;
        }

        /// <summary>
        /// Each source is added to both combo boxes, so parent and child can be the same source.
        /// </summary>
        public void AddRelationDataSources(List<StiDataSource> dataSources)
        {
            this.locked = true;

            dataSources.ForEach(d =>
            {
                this.comboBoxParentDataSource.Items.Add(d);
                this.comboBoxChildDataSource.Items.Add(d);
            });

            this.locked = false;
        }

		public StiDataRelationEditWindow(bool isEditMode)
		{
			this.InitializeComponent();

            // In the XAML designer, setup stops here, before help, state loading and localization.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.HelpUrl = Help.StiHelpProvider.Designer.DictionaryCreatingRelation;

			this.Name = StiWindowHelper.GetName(this);

            // The window's state is restored with a 400 by 400 default, the same size
            // Window_Closed saves with.
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(400, 400), false);

            textBoxNameInSource.Focus();

            Localize();

            // Starts in lenient mode, so the check on Loaded does not flag fields the user has not
            // filled yet.
            this.firstCheckInNewForm = true;

            // The Save Copy button is shown only in edit mode.
            btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;

		    this.HideErrorMessage();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, so only one message
        /// shows at a time. Returns true when an error is shown. On a pass it hides the message and
        /// enables the buttons again. Example: a new form with 2 parent columns and 1 child column
        /// passes at first, because the type check skips unequal lengths. The count error appears
        /// only after OK is clicked.
        /// </summary>
        private bool CheckErrors()
        {
            if (this.CheckEmptyNameInSourceError()) return true;
            if (this.CheckEmptyNameError()) return true;
            if (this.CheckEmptyAliasError()) return true;

            if (this.CheckIdenticalColumnsError()) return true;
            if (this.CheckColumnTypesError()) return true;

            // These checks wait until OK or Save Copy has been clicked once; after that every
            // later check runs them too.
            if (!this.firstCheckInNewForm)
            {
                if (this.CheckDuplicateNamesError()) return true;
                if (this.CheckColumnCountError()) return true;

                if (this.CheckParentDataSource()) return true;
                if (this.CheckChildDataSourceErrors()) return true;

                if (this.CheckParentColumnsError()) return true;
                if (this.CheckChildColumnsError()) return true;
            }

            this.HideErrorMessage();
            return false;
        }

        private bool CheckEmptyNameInSourceError()
        {
            // Only empty text fails; text made only of spaces passes.
            if (textBoxNameInSource.Text.Length != 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "NameInSource")));
            return true;
        }

        private bool CheckEmptyNameError()
        {
            if (textBoxName.Text.Length != 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Name")));
            return true;
        }

        private bool CheckEmptyAliasError()
        {
            if (textBoxAlias.Text.Length != 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Alias")));
            return true;
        }

        /// <summary>
        /// Looks for the name among the relations returned by the chosen child source's
        /// ParentRelationList(false).
        /// </summary>
        private bool CheckDuplicateNamesError()
        {
            if (textBoxName.Text == this.RelationOriginalName) return false;

            // A match count of zero means the name is free.
            if (this.RelationChildDataSource?.ParentRelationList(false).Count(r => r.Name == textBoxName.Text) == 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "NameExists"), textBoxName.Text));
            return true;
        }

        private bool CheckParentDataSource()
        {
            // Reads the combo's Text, not its SelectedItem.
            if (comboBoxParentDataSource.Text.Length != 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentSource")));
            return true;
        }

        private bool CheckChildDataSourceErrors()
        {
            if (comboBoxChildDataSource.Text.Length != 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildSource")));
            return true;
        }

        private bool CheckParentColumnsError()
        {
            // Counts the list's SelectedItems; one selected column on each side is the minimum.
            if (listBoxParentColumns.SelectedItems.Count > 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentColumns")));
            return true;
		}

        private bool CheckChildColumnsError()
        {
            if (listBoxChildColumns.SelectedItems.Count > 0) return false;

            this.ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildColumns")));
            return true;
        }

        /// <summary>
        /// Applies only when both combos show the same source name and both sides have the same
        /// number of columns. It rejects a pair that maps a column to itself. Example: Orders to
        /// Orders with parent [ID] and child [ID] fails, while parent [ID] and child [ParentID]
        /// passes.
        /// </summary>
        private bool CheckIdenticalColumnsError()
        {
            if(this.comboBoxParentDataSource.Text != this.comboBoxChildDataSource.Text) return false;
            if (this.RelationParentColumns.Length != this.RelationChildColumns.Length) return false;

            for (int i = 0; i < this.RelationParentColumns.Length; i++)
            {
                // Columns are looked up by name in each source's column collection, then compared
                // pair by pair by position.
                StiDataColumn parentKey = this.RelationParentDataSource.Columns[this.RelationParentColumns[i]];
                StiDataColumn childKey = this.RelationChildDataSource.Columns[this.RelationChildColumns[i]];
                if (parentKey == childKey)
                {
                    this.ShowErrorMessage("ParentKey and ChildKey are identical.");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs columns by position and requires equal types. Example: parent ID of Int32 paired
        /// with child OrderID of String gives a message that names both types. With unequal lengths
        /// the count check reports instead, and two empty selections pass because the loop never
        /// runs.
        /// </summary>
        private bool CheckColumnTypesError()
        {
            if (this.RelationParentColumns.Length != this.RelationChildColumns.Length) return false;

            for (int i = 0; i < this.RelationParentColumns.Length; i++)
            {
                Type parentType = this.RelationParentDataSource.Columns[this.RelationParentColumns[i]].Type;
                Type childType = this.RelationChildDataSource.Columns[this.RelationChildColumns[i]].Type;
                if (parentType != childType)
                {
                    this.ShowErrorMessage($"The '{GetTypeString(parentType)}' type of the '{this.RelationParentColumns[i]}' column is not equal to '{GetTypeString(childType)}' type of '{this.RelationChildColumns[i]}'.");
                    return true;
                }
            }

            return false;
        }

        private bool CheckColumnCountError()
        {
            // Equal lengths, including zero on both sides, pass; empty selections are caught later
            // by the column checks.
            if (this.RelationParentColumns.Length == this.RelationChildColumns.Length) return false;

            this.ShowErrorMessage("The count of parent columns is not equal to the count of child columns!");
            return true;
        }

        /// <summary>
        /// Disabling both buttons keeps the dialog from being accepted while a message is shown.
        /// HideErrorMessage is the only place that enables them again.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            this.error.Text = message;
            this.error.Visibility = Visibility.Visible;

            this.btOk.IsEnabled = false;
            this.btSaveCopy.IsEnabled = false;
        }

        private void HideErrorMessage()
        {
            this.error.Visibility = Visibility.Collapsed;

            this.btOk.IsEnabled = true;
            this.btSaveCopy.IsEnabled = true;
        }

        private string GetTypeString(Type type)
        {
            // StiTypeConverter gives the type names used in the column type message.
            return StiTypeConverter.ToString(type);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs in lenient mode unless OK or Save Copy has already been clicked.
            this.CheckErrors();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(400, 400));
        }

        /// <summary>
        /// A focus loss that starts in the name box copies the name into the alias only if the
        /// alias still equaled the name from when editing began.
        /// </summary>
        private void This_LostFocus(object sender, RoutedEventArgs e)
        {
            if(e.OriginalSource == textBoxName && oldValue == textBoxAlias.Text)
            {
                textBoxAlias.Text = textBoxName.Text;
            }
        }

        private void btOkClick(object sender, RoutedEventArgs e)
        {
            // Switches to strict mode for good, so every later edit also runs the full set of
            // checks.
            this.firstCheckInNewForm = false;

            if (this.CheckErrors()) return;

            // Setting DialogResult closes the dialog, which was shown modally.
            this.DialogResult = true;
        }

        /// <summary>
        /// Runs the full set of checks like OK before closing.
        /// </summary>
        private void btSaveCopyClick(object sender, RoutedEventArgs e)
        {
            this.firstCheckInNewForm = false;

            if (this.CheckErrors()) return;

            // Set only after every check has passed, so a failed attempt leaves the flag false.
            this.CopyModeActivated = true;

            this.DialogResult = true;
        }

        private void ComboBoxParentDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped while AddRelationDataSources or a refill changes items in code.
            if (locked) return;

            // Picking another source rebuilds the column list, so that side's column selection is
            // cleared.
            RefreshParentColumns(this.comboBoxParentDataSource.SelectedItem as StiDataSource);
            this.CheckErrors();
        }

        private void ComboBoxChildDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (locked) return;

            RefreshChildColumns(this.comboBoxChildDataSource.SelectedItem as StiDataSource);
            this.CheckErrors();
        }

        /// <summary>
        /// Numbers each selected item by its 1-based place in SelectedItems and blanks the rest.
        /// Example: clicking Name and then ID shows Name as 1 and ID as 2, the same order
        /// RelationParentColumns returns. This runs even when locked so the numbers stay right
        /// during refills; only validation is skipped.
        /// </summary>
        private void ListBoxParentColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItems = listBoxParentColumns.SelectedItems;

            foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
            {
                if (item.IsSelected)
                {
                    int index = selectedItems.IndexOf(item);
                    // An item flagged as selected but not yet in SelectedItems gets no number.
                    if (index == -1)
                    {
                        item.TextNumber = string.Empty;
                    }
                    else
                    {
                        item.TextNumber = (index + 1).ToString();
                    }
                }
                else
                {
                    item.TextNumber = string.Empty;
                }
            }

            if (locked) return;

            this.CheckErrors();
        }

        private void ListBoxChildColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same numbering as the parent list, so child number n lines up with parent number n.
            var selectedItems = listBoxChildColumns.SelectedItems;

            foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
            {
                if (item.IsSelected)
                {
                    int index = selectedItems.IndexOf(item);
                    if (index == -1)
                    {
                        item.TextNumber = string.Empty;
                    }
                    else
                    {
                        item.TextNumber = (index + 1).ToString();
                    }
                }
                else
                {
                    item.TextNumber = string.Empty;
                }
            }

            if (locked) return;

            this.CheckErrors();
        }

        /// <summary>
        /// The name as it stood when textBoxName got focus. If the alias still equals it, the alias
        /// has been following the name.
        /// </summary>
        private string oldValue = null;
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            oldValue = textBoxName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Example: name and alias are both Rel1, and the user types Orders; the alias becomes
            // Orders. An alias that differs, such as My alias, stays as it is.
            if (oldValue == textBoxAlias.Text)
            {
                textBoxAlias.Text = textBoxName.Text;
            }

            this.CheckErrors();
        }

        #endregion
        /// <summary>
        /// True from the constructor until the first OK or Save Copy click, and never set back.
        /// </summary>
        private bool firstCheckInNewForm;
	}
}
