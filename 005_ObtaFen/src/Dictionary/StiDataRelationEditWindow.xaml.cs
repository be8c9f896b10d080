/*
 * Dialog for editing a data relation: three text boxes hold the name in source, the name and the
 * alias, two combo boxes pick the parent and child data sources, and two list boxes pick the key
 * columns. Parent and child columns are paired by their position in selection order. ReadRelation
 * fills the controls from an existing relation, WriteRelation copies them back into a relation,
 * and GetRelation builds a new relation from them. Loading, selection changes, leaving the name
 * box and both confirm buttons run CheckErrors, which shows the first failing rule and disables
 * the confirm buttons until every rule passes. The shared locked flag mutes the selection handlers
 * while lists are filled in code, and firstCheckInNewForm holds back the later checks until a
 * confirm button is pressed.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Helpers;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDataRelationEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Set while combo boxes or column lists are filled in code, so the selection handlers skip
        /// their refresh and error check until filling is finished.
        /// </summary>
        private bool locked;
        /// <summary>
        /// Name text captured when the name box gains focus; on losing focus it is compared with
        /// the alias to decide whether the alias follows the new name.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// True from construction until a confirm button is first pressed; while true, CheckErrors
        /// runs only the empty-field, identical-column and column-type checks.
        /// </summary>
        private bool firstCheckInNewForm;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by Save Copy after all checks pass, so a true result tells that path apart from
        /// OK.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Name the relation had when the dialog opened; the duplicate-name check lets this exact
        /// name pass.
        /// </summary>
        public string RelationOriginalName { get; set; }

        public bool RelationIsActive
        {
            get
            {
                return this.checkBoxActiveRelation.IsChecked == true;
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

        public string[] RelationParentColumns
        {
            get
            {
                // Column names in SelectedItems order, which is also the order UpdateNumbers
                // shows; the same index in the parent and child arrays forms one key pair.
                return this.listBoxParentColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => (string)x.Content).ToArray();
            }
            set
            {
                // Every selection is cleared first, so a null value leaves no column selected.
                foreach (StiRelationListBoxItem item in this.listBoxParentColumns.Items)
                {
                    item.IsSelected = false;
                }
                if (value == null) return;

                List<string> list = new List<string>(value);
                // Items are selected in the order of the given names, and names with no matching
                // column are ignored; the list must already be filled by RefreshParentColumns.
                foreach (var column in list)
                foreach (StiRelationListBoxItem item in this.listBoxParentColumns.Items)
                {
                    if ((string)item.Content == column)
                        item.IsSelected = true;
                }
            }
        }

        public string[] RelationChildColumns
        {
            get
            {
                // Same ordering rule as the parent columns; position i here pairs with position i
                // of RelationParentColumns.
                return this.listBoxChildColumns.SelectedItems.Cast<StiRelationListBoxItem>().Where(x => x.IsSelected).Select(x => (string)x.Content).ToArray();
            }
            set
            {
                // Cleared first, so a null value leaves no child column selected.
                foreach (StiRelationListBoxItem item in this.listBoxChildColumns.Items)
                {
                    item.IsSelected = false;
                }
                if (value == null) return;

                List<string> list = new List<string>(value);
                // Matching is exact and case-sensitive, unlike the primary-key preselection.
                foreach (var column in list)
                foreach (StiRelationListBoxItem item in this.listBoxChildColumns.Items)
                {
                    if ((string)item.Content == column)
                        item.IsSelected = true;
                }
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // Colons are stripped from the localized label texts.
            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            this.groupBoxRelationSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxActiveRelation.Content = StiLocalization.Get("Report", "ActiveRelation");

            this.labelParent.Text = StiLocalization.Get("FormDictionaryDesigner", "Parent").Replace(":", "");
            this.labelChild.Text = StiLocalization.Get("FormDictionaryDesigner", "Child").Replace(":", "");

            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            // The ampersand access-key marker is turned into the underscore that WPF uses for
            // access keys.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public void ReadRelation(StiDataRelation relation)
        {
            // Both combo boxes are filled with every data source of the relation's dictionary
            // before the selected items are assigned.
            this.AddRelationDataSources(relation.Dictionary.DataSources.ToList());

            this.RelationOriginalName = relation.Name;
            this.RelationNameInSource = relation.NameInSource;
            this.RelationName = relation.Name;
            this.RelationAlias = relation.Alias;
            this.RelationParentDataSource = relation.ParentSource;
            this.RelationChildDataSource = relation.ChildSource;
            this.RelationIsActive = relation.Active;

            // The combo box Text is set as well, because the data source checks test Text rather
            // than SelectedItem.
            this.comboBoxParentDataSource.Text = relation.ParentSource.Name;
            this.comboBoxChildDataSource.Text = relation.ChildSource.Name;

            // Passing the relation's columns as keys skips the primary-key preselection, so the
            // stored columns are not overwritten by the key guess.
            this.RefreshParentColumns(relation.ParentSource, relation.ParentColumns);
            this.RefreshChildColumns(relation.ChildSource, relation.ChildColumns);

            // Columns are selected only after both lists are rebuilt, since the setters match
            // names against the current list items.
            this.RelationParentColumns = relation.ParentColumns;
            this.RelationChildColumns = relation.ChildColumns;
        }

        /// <summary>
        /// Rebuilds the parent column list for a data source; a null source leaves the list empty.
        /// </summary>
        private void RefreshParentColumns(StiDataSource dataSource, string[] keys = null)
        {
            // Locked first, so clearing and filling the list does not run CheckErrors for each
            // intermediate selection change.
            this.locked = true;
            this.listBoxParentColumns.Items.Clear();

            if (dataSource != null)
            {
                // Calculated columns are excluded, so only the source's own columns can be keys.
                dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
                {
                    this.listBoxParentColumns.Items.Add(new StiRelationListBoxItem() { Content = c.Name });
                });

                // With no keys given, both lists are preselected from the parent source's primary
                // keys.
                if (keys == null)
                {
                    this.SelectPrimaryKeyColumns();
                }
            }
            this.locked = false;
        }

        /// <summary>
        /// Mirrors RefreshParentColumns for the child list; preselection here can also reset the
        /// parent list's selection.
        /// </summary>
        private void RefreshChildColumns(StiDataSource dataSource, string[] keys = null)
        {
            this.locked = true;
            this.listBoxChildColumns.Items.Clear();

            if (dataSource != null)
            {
                dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList().ForEach(c =>
                {
                    this.listBoxChildColumns.Items.Add(new StiRelationListBoxItem() { Content = c.Name });
                });

                if (keys == null)
                {
                    this.SelectPrimaryKeyColumns();
                }
            }
            this.locked = false;
        }

        /// <summary>
        /// Preselects matching key columns in both lists from the parent data source's primary-key
        /// columns; it does nothing if no parent is selected or the parent has no primary key.
        /// </summary>
        private void SelectPrimaryKeyColumns()
        {
            var dataSource = this.comboBoxParentDataSource.SelectedItem as StiDataSource;
            if (dataSource == null) return;

            var keys = dataSource.Columns.ToList().Where(c => c.PrimaryKey).Select(c => c.Name).ToList();
            if (keys.Count == 0) return;

            // Both lists are cleared only once at least one primary key exists, so a parent
            // without keys keeps any current selection.
            this.ClearSelected(this.listBoxParentColumns);
            this.ClearSelected(this.listBoxChildColumns);

            for (int index = 0; index < this.listBoxParentColumns.Items.Count; index++)
            {
                var item = (StiRelationListBoxItem)this.listBoxParentColumns.Items[index];
                if (keys.Contains(item.Content as string))
                {
                    item.IsSelected = true;
                }
            }

            for (int index = 0; index < this.listBoxChildColumns.Items.Count; index++)
            {
                var item = (StiRelationListBoxItem)this.listBoxChildColumns.Items[index];
                // Child matching ignores case: a parent key named "ID" selects a child column
                // named "Id".
                if (keys.Contains(item.Content as string, StringComparer.OrdinalIgnoreCase))
                {
                    item.IsSelected = true;
                }
            }
        }

        public StiDataRelation GetRelation()
        {
            // The join type is always Left; this dialog offers no control for it.
            return new StiDataRelation(this.RelationNameInSource, this.RelationName, this.RelationAlias, this.RelationParentDataSource, this.RelationChildDataSource,
                this.RelationParentColumns, this.RelationChildColumns, this.RelationIsActive, StiDataJoinType.Left);
        }

        /// <summary>
        /// Overwrites every edited field of the given relation in place.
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
        /// Each data source is added to both combo boxes, so parent and child can be the same
        /// source.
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
        /// Runs checks in a fixed order and stops at the first failure, whose message stays shown
        /// and whose buttons stay disabled. Count mismatches are caught only by the later
        /// column-count check, because the identical-column and type checks pass whenever the
        /// counts differ.
        /// </summary>
        private bool CheckErrors()
        {
            if (CheckEmptyNameInSourceError()) return true;
            if (CheckEmptyNameError()) return true;
            if (CheckEmptyAliasError()) return true;
            if (CheckIdenticalColumnsError()) return true;
            if (CheckColumnTypesError()) return true;

            // Selection, duplicate and count checks wait until a confirm button is pressed, so a
            // fresh form does not open full of errors.
            if (!this.firstCheckInNewForm)
            {
                if (CheckDuplicateNamesError()) return true;
                if (CheckColumnCountError()) return true;
                if (CheckParentDataSource()) return true;
                if (CheckChildDataSourceErrors()) return true;
                if (CheckParentColumnsError()) return true;
                if (CheckChildColumnsError()) return true;
            }
            // Reached only when every check ran passed, which re-enables OK and Save Copy.
            HideErrorMessage();
            return false;
        }

        /// <summary>
        /// Returns true, if user create relation with empty NameInSource field.
        /// </summary>
        private bool CheckEmptyNameInSourceError()
        {
            if (this.textBoxNameInSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "NameInSource")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, if user create relation with empty Name field.
        /// </summary>
        private bool CheckEmptyNameError()
        {
            if (this.textBoxName.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Name")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, if user create relation with empty Alias field.
        /// </summary>
        private bool CheckEmptyAliasError()
        {
            if (this.textBoxAlias.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "Alias")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, if a relation with the same name already exists.
        /// </summary>
        private bool CheckDuplicateNamesError()
        {
            // Keeping the original name is always allowed, even though that relation itself is
            // among the existing ones.
            if (this.textBoxName.Text == this.RelationOriginalName) return false;

            // Searches the child source's list of parent relations for the new name; a count of
            // zero means the name is free.
            if (this.RelationChildDataSource?.ParentRelationList(false).Count(r => r.Name == this.textBoxName.Text) == 0) return false;

            ShowErrorMessage(string.Format(Loc.Get("Errors", "NameExists"), this.textBoxName.Text));
            return true;
        }

        /// <summary>
        /// Returns true, if user does not select parent data source.
        /// </summary>
        private bool CheckParentDataSource()
        {
            // Tests the combo box Text, not SelectedItem.
            if (this.comboBoxParentDataSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentSource")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, if user does not select second data source.
        /// </summary>
        private bool CheckChildDataSourceErrors()
        {
            if (this.comboBoxChildDataSource.Text.Length == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildSource")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when ParentColumns select
        /// </summary>
        private bool CheckParentColumnsError()
        {
            // Passes as soon as one or more parent columns are selected.
            if (this.listBoxParentColumns.SelectedItems.Count > 0) return false;

            string text = string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentColumns"));
            ShowErrorMessage(text);
            return true;
        }

        /// <summary>
        /// Returns false when ChildColumns select
        /// </summary>
        private bool CheckChildColumnsError()
        {
            // Passes as soon as one or more child columns are selected.
            if (this.listBoxChildColumns.SelectedItems.Count > 0) return false;

            string text = string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildColumns"));
            ShowErrorMessage(text);
            return true;
        }

        /// <summary>
        /// Returns true, if user create relation with the same parent and child data source.
        /// </summary>
        private bool CheckIdenticalColumnsError()
        {
            // Only applies when both combo boxes show the same data source name.
            if (this.comboBoxParentDataSource.Text != this.comboBoxChildDataSource.Text) return false;

            // Unequal counts are left to the column-count check.
            if (this.RelationParentColumns.Length != this.RelationChildColumns.Length) return false;

            for (int index = 0; index < this.RelationParentColumns.Length; index++)
            {
                // Columns are looked up by name in each source; the same column object at the same
                // pair position means a column would be related to itself. For example, both sides
                // "Orders" with OrderID paired with OrderID fails.
                var parent = this.RelationParentDataSource.Columns[this.RelationParentColumns[index]];
                var child = this.RelationChildDataSource.Columns[this.RelationChildColumns[index]];

                if (parent == child)
                {
                    ShowErrorMessage("ParentKey and ChildKey are identical.");
                    return true;
                }
            }
            return false;
        }

        private bool CheckColumnTypesError()
        {
            // Unequal counts are skipped here and reported by the column-count check; with no
            // columns selected the loop does nothing and the check passes.
            if (this.RelationParentColumns.Length != this.RelationChildColumns.Length) return false;

            for (int index = 0; index < this.RelationParentColumns.Length; index++)
            {
                // Each pair must have exactly the same .NET type; for example, an Int32 parent
                // column paired with an Int64 child column fails.
                var parentType = this.RelationParentDataSource.Columns[this.RelationParentColumns[index]].Type;
                var childType = this.RelationChildDataSource.Columns[this.RelationChildColumns[index]].Type;

                if (parentType != childType)
                {
                    ShowErrorMessage($"The '{GetTypeString(parentType)}' type of the '{this.RelationParentColumns[index]}' column is not equal to '{GetTypeString(childType)}' type of '{this.RelationChildColumns[index]}'.");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true, if the parent and child columns counts differ.
        /// </summary>
        private bool CheckColumnCountError()
        {
            // Equal counts pass, including when both are zero.
            if (this.RelationParentColumns.Length == this.RelationChildColumns.Length) return false;

            ShowErrorMessage("The count of parent columns is not equal to the count of child columns!");
            return true;
        }

        /// <summary>
        /// Show Error Message
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            this.error.Text = message;
            this.error.Visibility = Visibility.Visible;
            // Both confirm buttons are disabled, so the dialog cannot close with a true result
            // while an error is shown.
            this.buttonOk.IsEnabled = false;
            this.buttonSaveCopy.IsEnabled = false;
        }

        /// <summary>
        /// Hide Error Message
        /// </summary>
        private void HideErrorMessage()
        {
            this.error.Visibility = Visibility.Collapsed;
            this.buttonOk.IsEnabled = true;
            this.buttonSaveCopy.IsEnabled = true;
        }

        /// <summary>
        /// Get type string from type.
        /// </summary>
        private string GetTypeString(System.Type type)
        {
            return StiTypeConverter.ToString(type);
        }

        /// <summary>
        /// Update numbers in selected columns.
        /// </summary>
        private void UpdateNumbers(StiListBox listBox)
        {
            // Each selected item shows its 1-based position in SelectedItems: selecting B and then
            // A makes B show 1 and A show 2, so the user sees how the parent and child columns
            // pair.
            var selectedItems = listBox.SelectedItems;
            foreach (StiRelationListBoxItem item in listBox.Items)
            {
                if (item.IsSelected)
                {
                    int index = selectedItems.IndexOf(item);
                    // A selected item missing from SelectedItems gets no number.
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
                    // Unselected items lose any earlier number.
                    item.TextNumber = string.Empty;
                }
            }
        }

        /// <summary>
        /// Clear selected items of specified list box.
        /// </summary>
        private void ClearSelected(StiListBox listBox)
        {
            // Deselects items one by one; the list's selection handlers still run for each change
            // unless locked is set.
            foreach (StiRelationListBoxItem item in listBox.Items)
            {
                item.IsSelected = false;
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The first check runs with firstCheckInNewForm still true, so on an empty form only
            // the missing NameInSource is reported.
            this.CheckErrors();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Stores the window state under the same 400 by 400 default size that the constructor
            // loads with.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(400, 400));
        }

        /// <summary>
        /// This handler runs for LostFocus bubbling up from any child. When the event comes from
        /// textBoxName, the alias follows the name only if it still equaled the name from when
        /// editing began.
        /// </summary>
        private void This_LostFocus(object sender, RoutedEventArgs e)
        {
            // Syncs the alias only when the event started in the name box and the alias still
            // equals the name captured on focus.
            if (e.OriginalSource == this.textBoxName && this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Cleared for good, so this and every later check runs the full rule set.
            this.firstCheckInNewForm = false;

            if (CheckErrors()) return;

            // Setting DialogResult closes the dialog with a true result.
            DialogResult = true;
        }

        /// <summary>
        /// Runs the full set of checks like OK before closing. Callers read CopyModeActivated to
        /// tell this apart from OK.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            // Unlike OK, CopyModeActivated is set, and only after all checks pass.
            this.firstCheckInNewForm = false;

            if (CheckErrors()) return;

            this.CopyModeActivated = true;
            DialogResult = true;
        }

        /// <summary>
        /// Rebuilds the parent columns with primary-key preselection for the new source, then
        /// rechecks. It does nothing while locked.
        /// </summary>
        private void ComboBoxParentDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked) return;
            this.RefreshParentColumns(this.comboBoxParentDataSource.SelectedItem as StiDataSource);

            this.CheckErrors();
        }

        /// <summary>
        /// Rebuilding the child list also re-runs primary-key preselection, which can clear and
        /// reset the parent column selection.
        /// </summary>
        private void ComboBoxChildDataSource_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked) return;
            this.RefreshChildColumns(this.comboBoxChildDataSource.SelectedItem as StiDataSource);

            this.CheckErrors();
        }

        /// <summary>
        /// Numbers are refreshed before the locked test, so they stay right while lists are filled
        /// in code; only the error check is skipped.
        /// </summary>
        private void ListBoxParentColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateNumbers(this.listBoxParentColumns);

            if (this.locked) return;
            this.CheckErrors();
        }

        /// <summary>
        /// Same as the parent handler: renumber always, and check errors only when not locked.
        /// </summary>
        private void ListBoxChildColumns_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateNumbers(this.listBoxChildColumns);

            if (this.locked) return;
            this.CheckErrors();
        }

        /// <summary>
        /// Keeps the name as it was before editing, for the alias comparison on losing focus.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only if it equaled the old name: name and alias "Rel1",
            // name changed to "Orders", alias becomes "Orders"; an alias of "Custom" stays
            // unchanged.
            if (this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
            this.CheckErrors();
        }
        #endregion

        public StiDataRelationEditWindow(bool isEditMode)
        {
            InitializeComponent();
            // In the visual designer only the markup is built, with no window setup.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Designer.DictionaryCreatingRelation;
            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window state, with a 400 by 400 default size.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(400, 400), false);

            this.textBoxNameInSource.Focus();
            this.Localize();

            // Set to true whether editing or creating, so both modes defer the full checks until a
            // confirm button is pressed.
            this.firstCheckInNewForm = true;
            // Save Copy is offered only in edit mode.
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
            // Starts with no error shown and both confirm buttons enabled until the Loaded check
            // runs.
            this.HideErrorMessage();
        }
    }
}
