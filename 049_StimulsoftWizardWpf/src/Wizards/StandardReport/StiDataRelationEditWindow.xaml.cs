/*
 * Lets a user edit a relation between a parent and a child data source in a dialog whose controls
 * are the only store of the relation's values, exposed through the Relation* properties. A caller
 * fills it with ReadRelation, shows it, and on a true dialog result reads the values back with
 * WriteRelation or GetRelation, checking CopyModeActivated to tell the save-copy button from OK.
 * Validation runs through CheckErrors on load, on source or column selection changes, on leaving
 * the name box and on OK. The first failing check shows its message and disables OK. The locked
 * flag keeps selection handlers from reacting while lists are filled in code, and
 * firstCheckInNewForm holds back the stricter checks until OK is first pressed.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Help;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Loc = Stimulsoft.Base.Localization.Loc;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    public partial class StiDataRelationEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// True while combo or list items are filled in code, so selection handlers skip their
        /// refresh and validation.
        /// </summary>
        private bool locked = false;
        /// <summary>
        /// Name text captured when the name box gains focus; the alias follows a renamed name only
        /// if it still equals this value.
        /// </summary>
        private string oldValue = null;
        /// <summary>
        /// Set by the constructor and cleared only by OK, so until OK is pressed CheckErrors stops
        /// after the type check and never checks duplicate names, counts, empty sources or empty
        /// column selections.
        /// </summary>
        private bool firstCheckInNewForm = false;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the save-copy button, which closes the dialog without running CheckErrors.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Name the relation had when read; CheckDuplicateNamesError lets it pass unchanged, so an
        /// edited relation never clashes with itself.
        /// </summary>
        public string RelationOriginalName { get; set; }

        /// <summary>
        /// An indeterminate (null) checkbox state is read as inactive.
        /// </summary>
        public bool RelationIsActive
        {
            get
            {
                return this.checkBoxActiveRelation.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxActiveRelation.IsChecked = value;
            }
        }

        public string RelationNameInSource
        {
            get
            {
                return this.textBoxNameInSource.Text;
            }
            set
            {
                this.textBoxNameInSource.Text = value;
            }
        }

        public string RelationName
        {
            get
            {
                return this.textBoxName.Text;
            }
            set
            {
                this.textBoxName.Text = value;
            }
        }

        public string RelationAlias
        {
            get
            {
                return this.textBoxAlias.Text;
            }
            set
            {
                this.textBoxAlias.Text = value;
            }
        }

        /// <summary>
        /// Null when nothing is selected or the selected item is not a data source.
        /// </summary>
        public StiDataSource RelationParentDataSource
        {
            get
            {
                return this.comboBoxParentDataSource.SelectedItem as StiDataSource;
            }
            set
            {
                this.comboBoxParentDataSource.SelectedItem = value;
            }
        }

        public StiDataSource RelationChildDataSource
        {
            get
            {
                return this.comboBoxChildDataSource.SelectedItem as StiDataSource;
            }
            set
            {
                this.comboBoxChildDataSource.SelectedItem = value;
            }
        }

        /// <summary>
        /// The order of the names is the order of SelectedItems, which pairs them by index with
        /// RelationChildColumns; for example selecting CustomerID then Region yields {
        /// "CustomerID", "Region" }.
        /// </summary>
        public string[] RelationParentColumns
        {
            get
            {
                // The IsSelected filter drops any entry in SelectedItems that is no longer marked
                // selected.
                return this.listBoxParentColumns.SelectedItems
                    .Cast<StiRelationListBoxItem>()
                    .Where(x => x.IsSelected)
                    .Select(x => (string)x.Content).ToArray();
            }
            // Deselects every item first, so null or an empty array leaves nothing selected; names
            // with no matching item are ignored and repeated names just reselect the same item.
            set
            {
                foreach (StiRelationListBoxItem item in this.listBoxParentColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value != null)
                {
                    // Items are selected in the order of the given names, so that order can become
                    // the pairing order.
                    List<string> values = new List<string>(value);
                    foreach (string column in values)
                    {
                        foreach (StiRelationListBoxItem item in this.listBoxParentColumns.Items)
                        {
                            if ((string)item.Content == column)
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RelationParentColumns for the child list; index i here is paired with index i of
        /// the parent columns.
        /// </summary>
        public string[] RelationChildColumns
        {
            get
            {
                return this.listBoxChildColumns.SelectedItems
                    .Cast<StiRelationListBoxItem>()
                    .Where(x => x.IsSelected)
                    .Select(x => (string)x.Content).ToArray();
            }
            set
            {
                foreach (StiRelationListBoxItem item in this.listBoxChildColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value != null)
                {
                    List<string> values = new List<string>(value);
                    foreach (string column in values)
                    {
                        foreach (StiRelationListBoxItem item in this.listBoxChildColumns.Items)
                        {
                            if ((string)item.Content == column)
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Labels drop their trailing colon, since the layout shows none.
        /// </summary>
        public void Localize()
        {
            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.groupBoxRelationSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxActiveRelation.Content = StiLocalization.Get("Report", "ActiveRelation");
            this.labelParent.Text = StiLocalization.Get("FormDictionaryDesigner", "Parent").Replace(":", "");
            this.labelChild.Text = StiLocalization.Get("FormDictionaryDesigner", "Child").Replace(":", "");
            // Converts the '&' access-key marker in the localized text into WPF's '_' mnemonic.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Expects relation.Dictionary, ParentSource and ChildSource to be non-null; their names
        /// and columns are read directly.
        /// </summary>
        public void ReadRelation(StiDataRelation relation)
        {
            // Both combo boxes are filled from the same list of the dictionary's sources, under
            // the lock, so no handler fires during the fill.
            this.AddRelationDataSources(relation.Dictionary.DataSources.ToList());

            RelationOriginalName = relation.Name;
            RelationNameInSource = relation.NameInSource;
            RelationName = relation.Name;
            RelationAlias = relation.Alias;
            // Not locked, so the combo selection handlers run here, rebuilding the column list and
            // validating once.
            RelationParentDataSource = relation.ParentSource;
            RelationChildDataSource = relation.ChildSource;
            RelationIsActive = relation.Active;

            // Sets the combo text explicitly, because the empty-source and identical-columns
            // checks compare the text, not the selected item.
            this.comboBoxParentDataSource.Text = relation.ParentSource.Name;
            this.comboBoxChildDataSource.Text = relation.ChildSource.Name;

            // Rebuilds both column lists from the relation's own sources before the saved columns
            // are selected in them.
            RefreshParentColumns(relation.ParentSource);
            RefreshChildColumns(relation.ChildSource);
            // Not locked, so each selection triggers the list handler, which renumbers items and
            // revalidates.
            RelationParentColumns = relation.ParentColumns;
            RelationChildColumns = relation.ChildColumns;
        }

        /// <summary>
        /// Rebuilds the parent list under the lock, so the list's selection handler renumbers but
        /// skips CheckErrors; the calling combo handler validates once afterwards. Any previous
        /// column selection is lost.
        /// </summary>
        private void RefreshParentColumns(StiDataSource dataSource)
        {
            this.locked = true;

            this.listBoxParentColumns.Items.Clear();

            // Calculated columns are left out, so they can never be chosen as relation keys.
            dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                this.listBoxParentColumns.Items.Add(new StiRelationListBoxItem() { Content = c.Name });
            });

            this.locked = false;
        }

        private void RefreshChildColumns(StiDataSource dataSource)
        {
            this.locked = true;

            this.listBoxChildColumns.Items.Clear();

            dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                this.listBoxChildColumns.Items.Add(new StiRelationListBoxItem() { Content = c.Name });
            });

            this.locked = false;
        }

        /// <summary>
        /// Builds a new relation from the current control values with the join type always Left;
        /// WriteRelation, by contrast, leaves an existing relation's join type untouched.
        /// </summary>
        public StiDataRelation GetRelation()
        {
            return new StiDataRelation(RelationNameInSource, RelationName, RelationAlias, RelationParentDataSource, RelationChildDataSource,
                RelationParentColumns, RelationChildColumns, RelationIsActive, StiDataJoinType.Left);
        }

        /// <summary>
        /// Copies every edited field onto an existing relation in place; the join type is not
        /// changed.
        /// </summary>
        public void WriteRelation(StiDataRelation relation)
        {
            relation.NameInSource = RelationNameInSource;
            relation.Name = RelationName;
            relation.Alias = RelationAlias;
            relation.ParentSource = RelationParentDataSource;
            relation.ChildSource = RelationChildDataSource;
            relation.ParentColumns = RelationParentColumns;
            relation.ChildColumns = RelationChildColumns;
            relation.Active = RelationIsActive;
        }

        /// <summary>
        /// Adds each source to both combo boxes under the lock; existing items are kept, so a
        /// second call adds duplicates.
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

        /// <summary>
        /// Runs the checks in a fixed order and returns true at the first failure, whose message
        /// stays shown with OK disabled. The error is hidden and OK re-enabled only when every
        /// check that runs passes.
        /// </summary>
        private bool CheckErrors()
        {
            if (CheckEmptyNameInSourceError())
            {
                return true;
            }

            if (CheckEmptyNameError())
            {
                return true;
            }

            if (CheckEmptyAliasError())
            {
                return true;
            }

            if (CheckIdenticalColumnsError())
            {
                return true;
            }

            if (CheckColumnTypesError())
            {
                return true;
            }

            // Skipped until OK is pressed, so a new form does not open with missing-field errors
            // for sources and columns the user has not picked yet.
            if (!this.firstCheckInNewForm)
            {
                if (CheckDuplicateNamesError())
                {
                    return true;
                }

                if (CheckColumnCountError())
                {
                    return true;
                }

                if (CheckParentDataSource())
                {
                    return true;
                }

                if (CheckChildDataSourceErrors())
                {
                    return true;
                }

                if (CheckParentColumnsError())
                {
                    return true;
                }

                if (CheckChildColumnsError())
                {
                    return true;
                }
            }

            // Every check that ran passed, so any earlier message is cleared and OK becomes
            // available.
            HideErrorMessage();
            return false;
        }

        private bool CheckEmptyNameInSourceError()
        {
            if (this.textBoxNameInSource.Text.Length == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "NameInSource")));
                return true;
            }
            return false;
        }

        private bool CheckEmptyNameError()
        {
            if (this.textBoxName.Text.Length == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Name")));
                return true;
            }
            return false;
        }

        private bool CheckEmptyAliasError()
        {
            if (this.textBoxAlias.Text.Length == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Alias")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches only relations listed by the selected child source for the same name.
        /// </summary>
        private bool CheckDuplicateNamesError()
        {
            if (this.textBoxName.Text == this.RelationOriginalName)
            {
                return false;
            }
            
            // When no child source is selected, the null-conditional result is null, the
            // comparison with 0 is false, and the name is reported as already existing.
            if (this.RelationChildDataSource?.ParentRelationList(false).Count(r => (r.Name == this.textBoxName.Text)) == 0)
            {
                return false;
            }

            ShowErrorMessage(String.Format(Loc.Get("Errors", "NameExists"), this.textBoxName.Text));
            return true;
        }

        /// <summary>
        /// Tests the combo text, so a typed but unmatched name passes this check.
        /// </summary>
        private bool CheckParentDataSource()
        {
            if (this.comboBoxParentDataSource.Text.Length == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentSource")));
                return true;
            }
            return false;
        }

        private bool CheckChildDataSourceErrors()
        {
            if (this.comboBoxChildDataSource.Text.Length == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildSource")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the raw SelectedItems count, without the IsSelected filter the
        /// RelationParentColumns getter applies.
        /// </summary>
        private bool CheckParentColumnsError()
        {
            if (this.listBoxParentColumns.SelectedItems.Count == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentColumns")));
                return true;
            }
            return false;
        }

        private bool CheckChildColumnsError()
        {
            if (this.listBoxChildColumns.SelectedItems.Count == 0)
            {
                ShowErrorMessage(String.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildColumns")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only applies to a relation from a source to itself; catching a key column that is paired
        /// with itself at the same position.
        /// </summary>
        private bool CheckIdenticalColumnsError()
        {
            // Sources are compared by their displayed names, not by object identity.
            if (this.comboBoxParentDataSource.Text != this.comboBoxChildDataSource.Text)
            {
                return false;
            }

            if (RelationParentColumns.Length != RelationChildColumns.Length)
            {
                return false;
            }

            // Example with Employees as both sources: parent EmployeeID with child ManagerID
            // passes, but parent EmployeeID with child EmployeeID at the same index fails.
            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                StiDataColumn parentColumn = RelationParentDataSource.Columns[RelationParentColumns[index]];
                StiDataColumn childColumn = RelationChildDataSource.Columns[RelationChildColumns[index]];

                if (parentColumn == childColumn)
                {
                    ShowErrorMessage("ParentKey and ChildKey are identical.");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares column types pair by pair, by index. With different counts it passes and leaves
        /// the mismatch to CheckColumnCountError, which runs only once OK has been pressed.
        /// </summary>
        private bool CheckColumnTypesError()
        {
            if (RelationParentColumns.Length != RelationChildColumns.Length)
            {
                return false;
            }

            // Example: parent OrderID of Int32 paired with child OrderID of String produces the
            // type mismatch message for the first pair.
            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                Type parentType = RelationParentDataSource.Columns[RelationParentColumns[index]].Type;
                Type childType = RelationChildDataSource.Columns[RelationChildColumns[index]].Type;

                if (parentType != childType)
                {
                    ShowErrorMessage("The '" + GetTypeString(parentType) + "' type of the '" + RelationParentColumns[index] + "' column is not equal to '" +
                        GetTypeString(childType) + "' type of '" + RelationChildColumns[index] + "'.");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Two empty selections have equal counts and pass here; CheckParentColumnsError and
        /// CheckChildColumnsError reject them later.
        /// </summary>
        private bool CheckColumnCountError()
        {
            if (RelationParentColumns.Length == RelationChildColumns.Length)
            {
                return false;
            }

            ShowErrorMessage("The count of parent columns is not equal to the count of child columns!");
            return true;
        }

        /// <summary>
        /// Disabling OK here is what keeps the dialog from closing with an invalid relation.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            this.error.Text = message;
            this.error.Visibility = Visibility.Visible;
            this.buttonOk.IsEnabled = false;
        }

        private void HideErrorMessage()
        {
            this.error.Visibility = Visibility.Collapsed;
            this.buttonOk.IsEnabled = true;
        }

        private string GetTypeString(Type type)
        {
            return StiTypeConverter.ToString(type);
        }

        /// <summary>
        /// Runs right after load, while firstCheckInNewForm is still true, so only the field and
        /// type checks apply.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            CheckErrors();
        }

        /// <summary>
        /// Uses the same 400x400 default size as the load in the constructor.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(400, 400));
        }

        private void This_LostFocus(object sender, RoutedEventArgs e)
        {
            // Fires for focus loss bubbling from any child. Only the name box is acted on, and
            // then the alias follows the name only if it still equaled the name on entry.
            if (e.OriginalSource == this.textBoxName && this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Clearing the flag first makes this and every later CheckErrors call run the full set of
        /// checks.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.firstCheckInNewForm = false;

            if (CheckErrors())
            {
                return;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Closes the dialog without validation; the caller decides what a copy means by reading
        /// CopyModeActivated.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;

            this.DialogResult = true;
        }

        /// <summary>
        /// Ignored while the lock is held, so ReadRelation's fills do not rebuild the columns.
        /// </summary>
        private void ComboBoxParentDataSource_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.locked)
            {
                return;
            }

            // Choosing another source discards the current parent column selection along with the
            // old items.
            RefreshParentColumns(this.comboBoxParentDataSource.SelectedItem as StiDataSource);

            CheckErrors();
        }

        private void ComboBoxChildDataSource_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.locked)
            {
                return;
            }

            RefreshChildColumns(this.comboBoxChildDataSource.SelectedItem as StiDataSource);

            CheckErrors();
        }

        /// <summary>
        /// Numbers each selected item by its place in SelectedItems, so the user sees the order in
        /// which parent and child columns will be paired; unselected items show no number.
        /// </summary>
        private void ListBoxParentColumns_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var columns = this.listBoxParentColumns.SelectedItems;
            foreach (StiRelationListBoxItem item in this.listBoxParentColumns.Items)
            {
                if (item.IsSelected)
                {
                    // IndexOf returns -1 when an item is marked selected but not yet in
                    // SelectedItems, and then it gets no number.
                    int selectColumnIndex = columns.IndexOf(item);
                    if (selectColumnIndex == -1)
                    {
                        item.TextNumber = string.Empty;
                    }
                    else
                    {
                        item.TextNumber = (selectColumnIndex + 1).ToString();
                    }
                }
                else
                {
                    item.TextNumber = string.Empty;
                }
            }

            // Renumbering runs even under the lock, so a rebuilt list never shows stale numbers.
            if (this.locked)
            {
                return;
            }

            CheckErrors();
        }

        /// <summary>
        /// Same numbering as the parent list, applied to child columns so paired positions line up
        /// visually.
        /// </summary>
        private void ListBoxChildColumns_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var columns = this.listBoxChildColumns.SelectedItems;
            foreach (StiRelationListBoxItem item in this.listBoxChildColumns.Items)
            {
                if (item.IsSelected)
                {
                    int selectColumnIndex = columns.IndexOf(item);
                    if (selectColumnIndex == -1)
                    {
                        item.TextNumber = string.Empty;
                    }
                    else
                    {
                        item.TextNumber = (selectColumnIndex + 1).ToString();
                    }
                }
                else
                {
                    item.TextNumber = string.Empty;
                }
            }

            if (this.locked)
            {
                return;
            }

            CheckErrors();
        }

        /// <summary>
        /// Records the name on entry so the exit handler can tell whether the alias was still
        /// tracking the name.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// Example: name and alias both "Relation1" on entry, name changed to "Orders" gives alias
        /// "Orders"; an alias of "My relation" stays as it is.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }

            CheckErrors();
        }
        #endregion

        #region ctor
        /// <summary>
        /// The dialog starts with OK enabled and no message, and the first validation happens in
        /// the Loaded handler.
        /// </summary>
        public StiDataRelationEditWindow()
        {
            InitializeComponent();
            // In the XAML designer, stops before window state, help and localization are loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryCreatingRelation;

            this.Name = StiWindowHelper.GetName(this);
            // Restores saved size and position, falling back to 400x400 when nothing is saved.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(400, 400), false);

            this.textBoxNameInSource.Focus();
            Localize();

            // Must be set before Loaded fires, so the first CheckErrors skips the stricter checks.
            this.firstCheckInNewForm = true;
            HideErrorMessage();
        }
        #endregion
    }
}
