/*
 * Provides a WPF dialog for editing a relation between a parent and a child data source: its
 * names, its active flag, the two sources and the ordered key columns on each side. A caller fills
 * the controls through ReadRelation or AddRelationDataSources, and after the dialog closes reads
 * the result back with GetRelation or WriteRelation, using CopyModeActivated to tell Save Copy
 * from OK. CheckErrors validates the input on load, on source and column selection changes, when
 * the name box loses focus, and when OK or Save Copy is pressed; a failing check shows a message
 * and disables both buttons. The locked flag silences the selection handlers while the code itself
 * refills lists, and firstCheckInNewForm limits validation to the basic checks until a button is
 * first pressed.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using StiRelationListBoxItem = Stimulsoft.Report.Wpf.ControlsV2.StiRelationListBoxItem;

#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudDataRelationEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudDataRelationEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Set while the code repopulates the combo boxes or column lists, so the selection-changed
        /// handlers skip column refreshing and validation for those programmatic changes.
        /// </summary>
        private bool locked;
        /// <summary>
        /// Name text captured when the name box gains focus; the lost-focus handlers compare the
        /// alias with it to decide whether the alias should follow the new name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// True from construction until OK or Save Copy is clicked; while it is true, CheckErrors
        /// skips the duplicate-name, column-count, source and column-selection checks, so a fresh
        /// form is not flagged for selections the user has not made yet.
        /// </summary>
        private bool firstCheckInNewForm;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the Save Copy handler, just before it closes the dialog with DialogResult
        /// true.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Filled by ReadRelation so that CheckDuplicateNamesError accepts the relation keeping its
        /// own name.
        /// </summary>
        public string RelationOriginalName { get; set; }

        /// <summary>
        /// An unchecked or indeterminate (null) check box reads as false through GetValueOrDefault.
        /// </summary>
        public bool RelationIsActive
        {
            get
            {
                return checkBoxActiveRelation.IsChecked.GetValueOrDefault();
            }
            set
            {
                checkBoxActiveRelation.IsChecked = value;
            }
        }

        public string RelationNameInSource
        {
            get
            {
                return textBoxNameInSource.Text;
            }
            set
            {
                textBoxNameInSource.Text = value;
            }
        }

        public string RelationName
        {
            get
            {
                return textBoxName.Text;
            }
            set
            {
                textBoxName.Text = value;
            }
        }

        public string RelationAlias
        {
            get
            {
                return textBoxAlias.Text;
            }
            set
            {
                textBoxAlias.Text = value;
            }
        }

        /// <summary>
        /// Yields null when nothing is selected or the selection is not a StiDataSource.
        /// </summary>
        public StiDataSource RelationParentDataSource
        {
            get
            {
                return comboBoxParentDataSource.SelectedItem as StiDataSource;
            }
            set
            {
                comboBoxParentDataSource.SelectedItem = value;
            }
        }

        public StiDataSource RelationChildDataSource
        {
            get
            {
                return comboBoxChildDataSource.SelectedItem as StiDataSource;
            }
            set
            {
                comboBoxChildDataSource.SelectedItem = value;
            }
        }

        /// <summary>
        /// The getter returns selected items in the order of the SelectedItems collection, and they
        /// are paired by position with RelationChildColumns. The setter first clears every item,
        /// then marks matching items in the array's order; names with no matching item are ignored,
        /// and null just leaves everything cleared.
        /// </summary>
        public string[] RelationParentColumns
        {
            get
            {
                return listBoxParentColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => x.Content as string).ToArray();
            }
            set
            {
                foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value != null)
                {
                    var values = new List<string>(value);
                    foreach (var column in values)
                    foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
                    {
                        if (item.Content as string == column)
                            item.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RelationParentColumns for the child list; index i here pairs with index i of the
        /// parent columns in the relation and in the validation checks.
        /// </summary>
        public string[] RelationChildColumns
        {
            get
            {
                return listBoxChildColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => x.Content as string).ToArray();
            }
            set
            {
                foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
                {
                    item.IsSelected = false;
                }

                if (value != null)
                {
                    var values = new List<string>(value);
                    foreach (var column in values)
                    foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
                    {
                        if (item.Content as string == column)
                            item.IsSelected = true;
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Strips colons from label captions and turns "&amp;" accelerator markers into the "_"
        /// access-key marker that WPF buttons use.
        /// </summary>
        public void Localize()
        {
            labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
            lbName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            lbAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            groupBoxRelationSettings.Header = StiLocalization.Get("Export", "Settings");
            checkBoxActiveRelation.Content = StiLocalization.Get("Report", "ActiveRelation");
            checkBoxActiveRelation.SetToolTipText(null, StiLocalization.Get("HelpDesigner", "ActiveRelation"));
            labelParent.Text = StiLocalization.Get("FormDictionaryDesigner", "Parent").Replace(":", "");
            labelChild.Text = StiLocalization.Get("FormDictionaryDesigner", "Child").Replace(":", "");

            btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Order matters here: sources are added before they are selected, and both column lists
        /// are rebuilt before the column setters run, because those setters only mark items that
        /// already exist. ParentSource and ChildSource must be non-null, since their names are
        /// read.
        /// </summary>
        public void ReadRelation(StiDataRelation relation)
        {
            AddRelationDataSources(relation.Dictionary.DataSources.ToList());
            RelationOriginalName = relation.Name;
            RelationNameInSource = relation.NameInSource;
            RelationName = relation.Name;
            RelationAlias = relation.Alias;
            RelationParentDataSource = relation.ParentSource;
            RelationChildDataSource = relation.ChildSource;
            RelationIsActive = relation.Active;
            // Setting the combo text matters because the source and identical-column checks
            // compare the Text property, not SelectedItem.
            comboBoxParentDataSource.Text = relation.ParentSource.Name;
            comboBoxChildDataSource.Text = relation.ChildSource.Name;
            RefreshParentColumns(relation.ParentSource);
            RefreshChildColumns(relation.ChildSource);
            RelationParentColumns = relation.ParentColumns;
            RelationChildColumns = relation.ChildColumns;
        }

        /// <summary>
        /// Rebuilds the parent list from the source's columns, leaving out StiCalcDataColumn
        /// entries, under locked so the clearing and refilling do not trigger validation; any
        /// previous selection is lost.
        /// </summary>
        private void RefreshParentColumns(StiDataSource dataSource)
        {
            locked = true;
            listBoxParentColumns.Items.Clear();

            var columns = dataSource.Columns.ToList();
            columns.Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                listBoxParentColumns.Items.Add(new StiRelationListBoxItem { Content = c.Name });
            });

            locked = false;
        }

        /// <summary>
        /// Same as RefreshParentColumns for the child list.
        /// </summary>
        private void RefreshChildColumns(StiDataSource dataSource)
        {
            locked = true;
            listBoxChildColumns.Items.Clear();

            var columns = dataSource.Columns.ToList();
            columns.Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
            {
                listBoxChildColumns.Items.Add(new StiRelationListBoxItem { Content = c.Name });
            });

            locked = false;
        }

        #region Methods.GetRelation
        /// <summary>
        /// Builds a new relation from the current control values; it does no validation of its own,
        /// and in this class CheckErrors runs in the button handlers before DialogResult is set.
        /// </summary>
        public StiDataRelation GetRelation()
        {
            return new StiDataRelation(
                RelationNameInSource,
                RelationName,
                RelationAlias,
                RelationParentDataSource,
                RelationChildDataSource,
                RelationParentColumns,
                RelationChildColumns,
                RelationIsActive);
        }
        #endregion

        /// <summary>
        /// Copies the same eight values that GetRelation uses onto an existing relation in place.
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
        /// Adds each source to both combo boxes so one source can serve as both parent and child;
        /// items are appended without clearing, so calling this twice lists every source twice.
        /// </summary>
        public void AddRelationDataSources(List<StiDataSource> dataSources)
        {
            locked = true;

            dataSources.ForEach(d =>
            {
                comboBoxParentDataSource.Items.Add(d);
                comboBoxChildDataSource.Items.Add(d);
            });

            locked = false;
        }
        #endregion

        #region Properties.Error
        /// <summary>
        /// Returns true at the first failing check after showing its message, so the order decides
        /// which error appears when several apply. The type and identical-column checks run even on
        /// the first pass. Only when every applicable check passes is the message hidden and the
        /// buttons re-enabled.
        /// </summary>
        private bool CheckErrors()
        {
            if (CheckEmptyNameInSourceError()) return true;
            if (CheckEmptyNameError()) return true;
            if (CheckEmptyAliasError()) return true;
            if (CheckIdenticalColumnsError()) return true;
            if (CheckColumnTypesError()) return true;

            if (!firstCheckInNewForm)
            {
                if (CheckDuplicateNamesError()) return true;
                if (CheckColumnCountError()) return true;
                if (CheckParentDataSource()) return true;
                if (CheckChildDataSourceErrors()) return true;
                if (CheckParentColumnsError()) return true;
                if (CheckChildColumnsError()) return true;
            }

            HideErrorMessage();

            return false;
        }

        private bool CheckEmptyNameInSourceError()
        {
            if (textBoxNameInSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "NameInSource")));
                return true;
            }
            return false;
        }

        private bool CheckEmptyNameError()
        {
            if (textBoxName.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Name")));
                return true;
            }
            return false;
        }

        private bool CheckEmptyAliasError()
        {
            if (textBoxAlias.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Alias")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// An unchanged name is always accepted. Otherwise it counts the relations returned by the
        /// child source's ParentRelationList(false) that carry the typed name, and only a count of
        /// zero lets the name through.
        /// </summary>
        private bool CheckDuplicateNamesError()
        {
            if (textBoxName.Text == RelationOriginalName)
                return false;

            if (RelationChildDataSource?.ParentRelationList(false).Count(r => r.Name == textBoxName.Text) == 0)
                return false;

            ShowErrorMessage(string.Format(Loc.Get("Errors", "NameExists"), textBoxName.Text));
            return true;
        }

        /// <summary>
        /// Tests the combo box's text rather than its selection, so it fails whenever the text is
        /// empty.
        /// </summary>
        private bool CheckParentDataSource()
        {
            if (comboBoxParentDataSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentSource")));
                return true;
            }
            return false;
        }

        private bool CheckChildDataSourceErrors()
        {
            if (comboBoxChildDataSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildSource")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts SelectedItems directly, without the IsSelected filter that the column properties
        /// apply.
        /// </summary>
        private bool CheckParentColumnsError()
        {
            if (listBoxParentColumns.SelectedItems.Count <= 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentColumns")));
                return true;
            }
            return false;
        }

        private bool CheckChildColumnsError()
        {
            if (listBoxChildColumns.SelectedItems.Count <= 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildColumns")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies only when both combo boxes show the same source name and the column counts
        /// match. It then looks up each position's parent and child column by name and compares the
        /// objects by reference. For example, parent [Id] with child [Id] on one source fails,
        /// while parent [Id] with child [ParentId] passes.
        /// </summary>
        private bool CheckIdenticalColumnsError()
        {
            if (comboBoxParentDataSource.Text != comboBoxChildDataSource.Text)
                return false;

            if (RelationParentColumns.Length != RelationChildColumns.Length)
                return false;

            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                var parentColumn = RelationParentDataSource.Columns[RelationParentColumns[index]];
                var childColumn = RelationChildDataSource.Columns[RelationChildColumns[index]];

                if (ReferenceEquals(parentColumn, childColumn))
                {
                    ShowErrorMessage($"ParentKey and ChildKey are identical.");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Skipped when the counts differ, which CheckColumnCountError reports later. Otherwise it
        /// compares types position by position. For example, parent [Id:int, Code:string] against
        /// child [OrderId:int, Code:int] fails at index 1 and names both Code columns in the
        /// message. With no columns selected, the loop never runs and the check passes.
        /// </summary>
        private bool CheckColumnTypesError()
        {
            if (RelationParentColumns.Length != RelationChildColumns.Length)
                return false;

            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                var parentColumnType = RelationParentDataSource.Columns[RelationParentColumns[index]].Type;
                var childColumnType = RelationChildDataSource.Columns[RelationChildColumns[index]].Type;

                if (parentColumnType != childColumnType)
                {
                    ShowErrorMessage($"The '{GetTypeString(parentColumnType)}' type of the '{RelationParentColumns[index]}' column is not equal to '{GetTypeString(childColumnType)}' type of '{RelationChildColumns[index]}'.");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports the mismatch that the type and identical-column checks skip; it only runs once a
        /// button has been pressed.
        /// </summary>
        private bool CheckColumnCountError()
        {
            if (RelationParentColumns.Length != RelationChildColumns.Length)
            {
                ShowErrorMessage("The count of parent columns is not equal to the count of child columns!");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Disables OK and Save Copy so the dialog cannot close with a reported error;
        /// HideErrorMessage is the only code that re-enables them.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            error.Text = message;
            error.Visibility = System.Windows.Visibility.Visible;
            btOk.IsEnabled = false;
            btSaveCopy.IsEnabled = false;
        }

        /// <summary>
        /// Called at the end of a passing CheckErrors and from the constructor.
        /// </summary>
        private void HideErrorMessage()
        {
            error.Visibility = System.Windows.Visibility.Collapsed;
            btOk.IsEnabled = true;
            btSaveCopy.IsEnabled = true;
        }

        private string GetTypeString(Type type)
        {
            return StiTypeConverter.ToString(type);
        }
        #endregion

        #region Events
        /// <summary>
        /// Validates the initial state while firstCheckInNewForm is still true, so only the basic
        /// checks can flag an error here.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckErrors();
        }

        /// <summary>
        /// Saves the window state with the same 400x400 default size that the constructor passes to
        /// LoadStateWindow.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(400, 400));
        }

        /// <summary>
        /// A routed LostFocus from the name box bubbles up to the window after
        /// TextBoxName_LostFocus has run, and there the alias follows the name only while it
        /// still equals the name from before editing.
        /// </summary>
        private void This_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (e.OriginalSource == textBoxName && oldValue == textBoxAlias.Text)
                textBoxAlias.Text = textBoxName.Text;
        }

        /// <summary>
        /// Clears the flag before checking so the full set runs; it stays false, so every later
        /// check in this window is also the full set.
        /// </summary>
        private void btOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            firstCheckInNewForm = false;
            if (CheckErrors()) return;
            DialogResult = true;
        }

        /// <summary>
        /// Runs the full set of checks like OK before closing.
        /// </summary>
        private void btSaveCopyClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // CopyModeActivated is set only after all checks pass, so a blocked attempt leaves it
            // false.
            firstCheckInNewForm = false;
            if (CheckErrors()) return;
            CopyModeActivated = true;
            DialogResult = true;
        }

        /// <summary>
        /// Rebuilds the parent column list for the newly chosen source, which drops any earlier
        /// column choices, then revalidates; skipped while locked is set.
        /// </summary>
        private void ComboBoxParentDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (locked) return;
            RefreshParentColumns(comboBoxParentDataSource.SelectedItem as StiDataSource);
            CheckErrors();
        }

        /// <summary>
        /// Child counterpart of the parent source handler, with the same effect on the child
        /// columns.
        /// </summary>
        private void ComboBoxChildDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (locked) return;
            RefreshChildColumns(comboBoxChildDataSource.SelectedItem as StiDataSource);
            CheckErrors();
        }

        private void ListBoxParentColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each selected item gets its 1-based position in SelectedItems as its visible number.
            // For example, if SelectedItems holds Code then Id, Code shows 1 and Id shows 2, and
            // those numbers show the positional pairing with the other side. Renumbering runs even
            // while locked; only validation is skipped.
            var selectedItems = listBoxParentColumns.SelectedItems;

            foreach (StiRelationListBoxItem item in listBoxParentColumns.Items)
            {
                if (item.IsSelected)
                {
                    int index = selectedItems.IndexOf(item);
                    // An item marked selected but not yet present in SelectedItems is left without
                    // a number.
                    if (index == -1)
                        item.TextNumber = string.Empty;
                    else
                        item.TextNumber = (index + 1).ToString();
                }
                else
                    item.TextNumber = string.Empty;
            }

            if (locked) return;
            CheckErrors();
        }

        /// <summary>
        /// Child counterpart of the parent column handler, with the same numbering rule.
        /// </summary>
        private void ListBoxChildColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItems = listBoxChildColumns.SelectedItems;

            foreach (StiRelationListBoxItem item in listBoxChildColumns.Items)
            {
                if (item.IsSelected)
                {
                    int index = selectedItems.IndexOf(item);
                    if (index == -1)
                        item.TextNumber = string.Empty;
                    else
                        item.TextNumber = (index + 1).ToString();
                }
                else
                    item.TextNumber = string.Empty;
            }

            if (locked) return;
            CheckErrors();
        }

        /// <summary>
        /// Snapshot taken before editing, which the lost-focus handlers compare with the alias.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            oldValue = textBoxName.Text;
        }

        /// <summary>
        /// The alias follows the name only if it still equals the name as it was on focus. For
        /// example, if name and alias were both "Rel1" and the name becomes "Orders", the alias
        /// becomes "Orders"; a custom alias such as "My alias" is left alone. The handler then
        /// revalidates.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (oldValue == textBoxAlias.Text)
                textBoxAlias.Text = textBoxName.Text;

            CheckErrors();
        }
        #endregion

        /// <summary>
        /// isEditMode decides whether Save Copy is visible. In design mode everything after
        /// InitializeComponent is skipped. The flag is set to true and the error area hidden, so
        /// the buttons start enabled until the Loaded check runs.
        /// </summary>
        public StiCloudDataRelationEditWindow(bool isEditMode)
        {
            InitializeComponent();

            #region Design Mode
            // Design Mode
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            #endregion

            this.HelpUrl = "user-manual/data_data_dictionary_relation_creating_relation.htm";

            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(400, 400), false);
            this.textBoxNameInSource.Focus();

            Localize();
            firstCheckInNewForm = true;
            btSaveCopy.Visibility = isEditMode ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            HideErrorMessage();
        }
    }
}
