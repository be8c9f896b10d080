/*
 * Runs the dialog for creating or editing a relation between a parent and a child data source of a
 * report dictionary. The caller fills the source lists with AddRelationDataSources or
 * ReadRelation, shows the form, and afterwards reads the result through GetRelation or
 * WriteRelation, using CopyModeActivated to tell Save a Copy from OK. All relation state lives in
 * the controls, and the public properties translate between controls and relation values. Each
 * edit reruns CheckErrors, which shows the first failing rule and disables both confirm buttons,
 * while the locked flag silences handlers during list rebuilds. A warning panel offers to switch
 * on the report's CacheAllData when parent and child sit under different dictionary tree nodes,
 * and that switch is undone on close unless the dialog ends with OK.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiDataRelationEditForm : StiForm
	{
		#region Flags

		/// <summary>
		/// Report whose CacheAllData the warning panel can change; it is also the way to reach the
		/// designer's dictionary tree in IsCacheModeRequired.
		/// </summary>
		private StiReport report;
        /// <summary>
        /// CacheAllData as it was in the constructor; This_FormClosed writes it back when the
        /// dialog ends with anything but OK, so enabling cache mode and then cancelling leaves the
        /// report unchanged.
        /// </summary>
        private bool origionalCacheAllData;
		/// <summary>
		/// True while combo or list items are being replaced, so the SelectedIndexChanged handlers
		/// return at once instead of refreshing columns or validating half-built lists.
		/// </summary>
		private bool locked;
		/// <summary>
		/// Name text captured when the Name box gains focus; TextBoxName_Leave compares it with
		/// Alias to see whether the alias still mirrors the name.
		/// </summary>
		private string oldValue;
        /// <summary>
        /// True from the constructor until the first OK or Save a Copy click. While set,
        /// CheckErrors skips the duplicate-name, count, data source and column-selection rules, so
        /// fields the user has not reached are not yet flagged.
        /// </summary>
        private bool firstCheckInNewForm;

        #endregion

        #region Properties

        /// <summary>
        /// Set only by This_SaveCopyClick, and only after every check has passed.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Name the relation had when ReadRelation loaded it; CheckDuplicateNamesError lets an
        /// unchanged name through so an edited relation is not reported as a duplicate of itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RelationOriginalName { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RelationIsActive
        {
            get
            {
                return checkBoxActiveRelation.Checked;
            }
            set
            {
                checkBoxActiveRelation.Checked = value;
            }
        }

        /// <summary>
        /// Maps between the enum and the localized strings the combo holds, so both directions
        /// compare against the same Loc lookups that Localize used to fill the items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataJoinType RelationJoinType
        {
            get
            {
                if (comboBoxJoinType.SelectedItem as string == this.LocJoinTypeInner)
                    return StiDataJoinType.Inner;

                if (comboBoxJoinType.SelectedItem as string == this.LocJoinTypeFull)
                    return StiDataJoinType.Full;

                if (comboBoxJoinType.SelectedItem as string == this.LocJoinTypeRight)
                    return StiDataJoinType.Right;

                // Fallback for Left and for a selection matching none of the other three,
                // including no selection.
                return StiDataJoinType.Left;
            }
            set
            {
                switch (value)
                {
                    case StiDataJoinType.Inner:
                        comboBoxJoinType.SelectedItem = this.LocJoinTypeInner;
                        return;

                    case StiDataJoinType.Full:
                        comboBoxJoinType.SelectedItem = this.LocJoinTypeFull;
                        return;

                    case StiDataJoinType.Right:
                        comboBoxJoinType.SelectedItem = this.LocJoinTypeRight;
                        return;

                    // Any value other than Inner, Full or Right selects Left.
                    default:
                        comboBoxJoinType.SelectedItem = this.LocJoinTypeLeft;
                        return;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource RelationParentDataSource
        {
            get
            {
                // Null when nothing is selected.
                return comboBoxParentDataSource.SelectedItem as StiDataSource;
            }
            set
            {
                comboBoxParentDataSource.SelectedItem = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        /// Selected key columns of the parent list; their positions pair with RelationChildColumns
        /// index by index in the column checks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] RelationParentColumns
        {
            get
            {
                return listBoxParentColumns.GetSelectedItems();
            }
            set
            {
                // Clears first, so an empty or null array leaves nothing selected.
                listBoxParentColumns.ClearSelected();
                if (value == null) return;

                // Names absent from the list give -1 and are skipped; e.g. list {Id, Name, Code}
                // and value {Code, Missing} selects only index 2. Each selection can raise the
                // list's SelectedIndexChanged, which runs CheckErrors unless locked is set.
                value
                    .Select(c => this.listBoxParentColumns.Items.IndexOf(c))
                    .Where(c => c != -1)
                    .ToList().ForEach(i => listBoxParentColumns.SetSelected(i, true));
            }
        }

        /// <summary>
        /// Same rules as RelationParentColumns, applied to the child list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] RelationChildColumns
        {
            get
            {
                return listBoxChildColumns.GetSelectedItems();
            }
            set
            {
                listBoxChildColumns.ClearSelected();
                if (value == null) return;
                
                value
                    .Select(c => this.listBoxChildColumns.Items.IndexOf(c))
                    .Where(c => c != -1)
                    .ToList().ForEach(i => listBoxChildColumns.SetSelected(i, true));
            }
        }

        /// <summary>
        /// These four strings are both the combo items and the values RelationJoinType compares
        /// against, so they must stay the same lookups.
        /// </summary>
        private string LocJoinTypeLeft
        {
            get
            {
                return Loc.GetEnum("StiDataJoinTypeLeft");
            }
        }
        
        private string LocJoinTypeInner
        {
            get
            {
                return Loc.GetEnum("StiDataJoinTypeInner");
            }
        }

        private string LocJoinTypeFull
        {
            get
            {
                return Loc.GetEnum("StiDataJoinTypeFull");
            }
        }

        private string LocJoinTypeRight
        {
            get
            {
                return Loc.GetEnum("StiDataJoinTypeRight");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets control captions and refills the join type combo in the order Left, Inner, Full,
        /// Right, which matches the order of images in CreateJoinTypeImageList.
        /// </summary>
        private void Localize()
        {
            this.labelNameInSource.Text = Loc.GetCleaned("Report", "LabelNameInSource");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.groupBoxDashboardSettings.Text = Loc.GetReport("DashboardOnly");
            this.groupBoxDataSourcesColumns.Text = Loc.GetMain("DataSources");
            this.checkBoxActiveRelation.Text = StiLocalization.Get("Report", "ActiveRelation");
            this.checkBoxActiveRelation.SetToolTip(StiLocalization.Get("HelpDesigner", "ActiveRelation"));
            this.labelParent.Text = Loc.GetCleaned("FormDictionaryDesigner", "Parent");
            this.labelChild.Text = Loc.GetCleaned("FormDictionaryDesigner", "Child");
            this.labelJoinType.Text = Loc.GetMain("JoinType");
            this.buttonSaveCopy.Text = StiLocalization.Get("Buttons", "SaveCopy");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonEnabledCacheAllData.Text = Loc.GetReport("EnableCacheAllDataMode");
            this.checkBoxActiveRelation.SetToolTip(Loc.Get("HelpDesigner", "ActiveRelation"));

            // Lets the Save a Copy button adapt its size to the localized caption.
            StiButtonSizeHelper.CheckSizeOfButton(this.buttonSaveCopy);

            this.comboBoxJoinType.BeginUpdate();
            // Clearing first keeps a repeated call from duplicating the join type items.
            this.comboBoxJoinType.Items.Clear();
            this.comboBoxJoinType.Items.Add(this.LocJoinTypeLeft);
            this.comboBoxJoinType.Items.Add(this.LocJoinTypeInner);
            this.comboBoxJoinType.Items.Add(this.LocJoinTypeFull);
            this.comboBoxJoinType.Items.Add(this.LocJoinTypeRight);
            this.comboBoxJoinType.EndUpdate();
        }

        private void DoScaling()
        {
            // Replaces the icon assigned in InitializeComponent with one from the current image
            // set.
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }

        private void DoTheming()
        {
            this.labelCacheAllData.ForeColor = StiUX.Foreground;
        }

        /// <summary>
        /// Must run after Localize, since selecting LocJoinTypeLeft only works once that string is
        /// among the items.
        /// </summary>
        private void InitComboBoxJoinType()
        {
            this.comboBoxJoinType.SelectedItem = this.LocJoinTypeLeft;
            this.comboBoxJoinType.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxJoinType.OverrideItemHeight = false;
            // Fixed, scaled row height fitting the 32-pixel join images; OverrideItemHeight is
            // turned off just before it.
            this.comboBoxJoinType.ItemHeight = StiScale.I(32);
            this.comboBoxJoinType.ImageList = CreateJoinTypeImageList();
            // Detached again in This_FormClosed, which also disposes the image list created here.
            this.comboBoxJoinType.DrawItem += ComboBoxJoinType_DrawItem;
        }

        /// <summary>
        /// Builds a fresh image list with one double-size image per join type, in item order; the
        /// caller owns it and This_FormClosed disposes it.
        /// </summary>
        private static ImageList CreateJoinTypeImageList()
        {
            var ilist = new ImageList();
            ilist.ImageSize = StiScale.I(new Size(32, 32));
            ilist.ColorDepth = ColorDepth.Depth32Bit;

            ilist.Images.Add(StiReportDesignImages.Actions.DataJoinTypeLeft(StiImageSize.Double, true));
            ilist.Images.Add(StiReportDesignImages.Actions.DataJoinTypeInner(StiImageSize.Double, true));
            ilist.Images.Add(StiReportDesignImages.Actions.DataJoinTypeFull(StiImageSize.Double, true));
            ilist.Images.Add(StiReportDesignImages.Actions.DataJoinTypeRight(StiImageSize.Double, true));

            return ilist;
        }

        /// <summary>
        /// Reads the current parent and child selections and shows or hides the warning panel
        /// accordingly.
        /// </summary>
        private void CheckCacheAllData()
        {
            var parent = this.comboBoxParentDataSource.SelectedItem as StiDataSource;
            var child = this.comboBoxChildDataSource.SelectedItem as StiDataSource;
            if (IsCacheModeRequired(parent, child))
            {
                // Only builds a bold font when the label is not already bold, so repeated calls do
                // not keep creating fonts.
                if (!this.labelCacheAllData.Font.Bold)
                    this.labelCacheAllData.Font = StiFontUtils.ChangeFontStyleBold(this.labelCacheAllData.Font, true);

                this.labelCacheAllData.Text =
                    $"The parent Data Source '{parent.Name}' and the Child Data Source '{child.Name}' is not located in one DataSet " +
                    $"and can't be used in this relation! You can use the CacheAllData property of a report " +
                    $"to cache this Data Source to one DataSet.";
                
                this.panelCacheAllData.Visible = true;
                // The enable button only works with a report to change.
                this.buttonEnabledCacheAllData.Enabled = this.report != null;
            }
            else
            {
                this.panelCacheAllData.Visible = false;
            }
        }

        /// <summary>
        /// Returns false when the report already caches all data, when either side is missing, or
        /// when every page is a dashboard, which includes a report with no pages.
        /// </summary>
        private bool IsCacheModeRequired(StiDataSource parent, StiDataSource child)
        {
            if (this.report.CacheAllData || parent == null || child == null)
                return false;

            if (this.report.Pages.ToList().All(p => p.IsDashboard))
                return false;

            // Through the ?. chain a missing service or dictionary control yields null nodes, and
            // the method then returns false.
            var designer = this.report.Designer as StiDesignerControl;
            var iDictionaryPanelService = StiDictionaryPanelService.GetService(designer);
            var parentTreeNode = iDictionaryPanelService?.DictionaryControl?.GetNodeByTag(parent);
            var childTreeNode = iDictionaryPanelService?.DictionaryControl?.GetNodeByTag(child);

            // True only when both sources are found in the tree and hang under different parent
            // nodes; e.g. two sources under one connection node give false.
            if (parentTreeNode != null && childTreeNode != null && parentTreeNode.Parent != childTreeNode.Parent)
                return true;
            
            return false;
        }

        /// <summary>
        /// Loads an existing relation. Data sources go into both combos first so the source
        /// selections below can resolve.
        /// </summary>
        public void ReadRelation(StiDataRelation relation)
        {
            AddRelationDataSources(relation.Dictionary.DataSources.ToList());

            this.RelationOriginalName = relation.Name;
            this.RelationNameInSource = relation.NameInSource;
            this.RelationName = relation.Name;
            this.RelationAlias = relation.Alias;
            // Locked is already false here, so these selections run the combo handlers, which
            // rebuild the column lists without keys and validate; the rebuild below then replaces
            // those lists.
            this.RelationParentDataSource = relation.ParentSource;
            this.RelationChildDataSource = relation.ChildSource;
            this.RelationIsActive = relation.Active;
            this.RelationJoinType = relation.JoinType;
            // Empty text for a missing source, which CheckParentDataSource and
            // CheckChildDataSourceErrors report as required.
            this.comboBoxParentDataSource.Text = relation.ParentSource != null ? relation.ParentSource.Name : "";
            this.comboBoxChildDataSource.Text = relation.ChildSource != null ? relation.ChildSource.Name : "";

            // Must precede the column setters, since those only select names already in the lists.
            RefreshParentColumns(relation.ParentSource, relation.ParentColumns);
            RefreshChildColumns(relation.ChildSource, relation.ChildColumns);
            
            this.RelationParentColumns = relation.ParentColumns;
            this.RelationChildColumns = relation.ChildColumns;
        }

        /// <summary>
        /// Rebuilds the parent column list, leaving out calculated columns. Given keys go first in
        /// their own order and the remaining names follow; e.g. columns {Id, Name, Total
        /// (calculated)} with keys {Name} give Name, Id. A null source leaves the list empty.
        /// </summary>
        private void RefreshParentColumns(StiDataSource dataSource, string[] keys = null)
        {
            // Keeps the list's selection handler from validating while items are replaced.
            this.locked = true; 
            this.listBoxParentColumns.Items.Clear();
            if (dataSource != null)
            {
                var names = dataSource.Columns.ToList()
                    .Where(c =>  !(c is StiCalcDataColumn))
                    .Select(c => c.Name).ToList();
                
                if (keys != null)
                {
                    this.listBoxParentColumns.Items.AddRange(keys);
                    // Removes one occurrence of each key so it is not listed twice; keys not in
                    // the source stay listed.
                    keys.ToList().ForEach(k => names.Remove(k));
                }
                this.listBoxParentColumns.Items.AddRange(names.ToArray());
            }
            this.locked = false;
        }

        /// <summary>
        /// Same as RefreshParentColumns for the child list.
        /// </summary>
        private void RefreshChildColumns(StiDataSource dataSource, string[] keys = null)
        {
            this.locked = true;
            this.listBoxChildColumns.Items.Clear();
            if (dataSource != null)
            {
                var names = dataSource.Columns.ToList()
                    .Where(c => !(c is StiCalcDataColumn))
                    .Select(c => c.Name).ToList();

                if (keys != null)
                {
                    this.listBoxChildColumns.Items.AddRange(keys);
                    keys.ToList().ForEach(k => names.Remove(k));
                }
                this.listBoxChildColumns.Items.AddRange(names.ToArray());
            }
            this.locked = false;
        }

        /// <summary>
        /// Builds a new relation from the control values and leaves any existing relation
        /// untouched; WriteRelation instead copies the same values onto an existing object.
        /// </summary>
        public StiDataRelation GetRelation()
        {
            return new StiDataRelation(this.RelationNameInSource, this.RelationName, this.RelationAlias, this.RelationParentDataSource, this.RelationChildDataSource,
                this.RelationParentColumns, this.RelationChildColumns, this.RelationIsActive, this.RelationJoinType);
        }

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
            relation.JoinType = this.RelationJoinType;
        }

        /// <summary>
        /// Appends each source to both combos under the lock so no handler fires; items are not
        /// cleared, so a second call adds duplicates.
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
        /// Runs the rules in fixed order and stops at the first one that shows a message; only when
        /// all pass does it hide the message and re-enable OK and Save a Copy. Returns true when an
        /// error is shown. E.g. a new form with an empty Name in Source fails at load and keeps OK
        /// disabled.
        /// </summary>
        private bool CheckErrors()
        {
            if (CheckEmptyNameInSourceError()) return true;
            if (CheckEmptyNameError()) return true;
            if (CheckEmptyAliasError()) return true;
            if (CheckIdenticalColumnsError()) return true;
            if (CheckColumnTypesError()) return true;

            // The rules that need the user's selections wait until the first confirm click.
            if (!this.firstCheckInNewForm)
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
        /// Accepts an unchanged name, and otherwise accepts a name only when none of the child
        /// source's parent relations already uses it.
        /// </summary>
        private bool CheckDuplicateNamesError()
        {
            if (textBoxName.Text == this.RelationOriginalName)
                return false;

            if (RelationChildDataSource?.ParentRelationList(false)?.Count(r => r.Name == textBoxName.Text) == 0)
                return false;

            ShowErrorMessage(string.Format(Loc.Get("Errors", "NameExists"), textBoxName.Text));
            return true;
        }

        /// <summary>
        /// In a drop-down list the text is empty when nothing is selected.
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
        /// An empty selection counts as missing.
        /// </summary>
        private bool CheckParentColumnsError()
        {
            if (listBoxParentColumns.SelectedItems.Count == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ParentColumns")));
                return true;
            }

            return false;
        }

        private bool CheckChildColumnsError()
        {
            if (listBoxChildColumns.SelectedItems.Count == 0)
            {
                ShowErrorMessage(string.Format(Loc.Get("Errors", "FieldRequire"), Loc.Get("PropertyMain", "ChildColumns")));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only when both combos show the same source and both sides have equal key counts.
        /// Columns are paired by position, and a pair resolving to the same column is an error;
        /// e.g. Employees.ManagerId to Employees.Id passes, Employees.Id to Employees.Id fails.
        /// </summary>
        private bool CheckIdenticalColumnsError()
        {
            if (comboBoxParentDataSource.Text != comboBoxChildDataSource.Text)
                return false;
            
            if (RelationParentColumns.Length != RelationChildColumns.Length)
                return false;

            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                var parentColumn = this.RelationParentDataSource.Columns[RelationParentColumns[index]];
                var childColumn = this.RelationChildDataSource.Columns[RelationChildColumns[index]];

                if (parentColumn == childColumn)
                {
                    ShowErrorMessage("ParentKey and ChildKey are identical.");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs parent and child keys by position and reports the first pair whose column types
        /// differ; e.g. an int Id matched with a string CustomerId fails. Unequal counts are left
        /// to CheckColumnCountError, and pairs where a name does not resolve are skipped.
        /// </summary>
        private bool CheckColumnTypesError()
        {
            if (RelationParentColumns.Length != RelationChildColumns.Length)
                return false;

            for (int index = 0; index < RelationParentColumns.Length; index++)
            {
                var parentColumn = this.RelationParentDataSource.Columns[RelationParentColumns[index]];
                var childColumn = this.RelationChildDataSource.Columns[RelationChildColumns[index]];
                if (parentColumn != null && childColumn != null)
                {
                    var parentType = parentColumn.Type;
                    var childType = childColumn.Type;
                    if (parentType != childType)
                    {
                        ShowErrorMessage($"The '{GetTypeString(parentType)}' type of " +
                            $"the '{RelationParentColumns[index]}' column is not equal to '{GetTypeString(childType)}' type " +
                            $"of '{RelationChildColumns[index]}'.");
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only reached after the first confirm click; before that a mismatch in counts passes
        /// silently.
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
        /// Disables both confirm buttons; they stay disabled until a later CheckErrors passes and
        /// calls HideErrorMessage.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            labelErrorMessage.Text = message;
            labelErrorMessage.Visible = true;
            buttonOk.Enabled = false;
            buttonSaveCopy.Enabled = false;
        }

        private void HideErrorMessage()
        {
            labelErrorMessage.Visible = false;
            buttonOk.Enabled = true;
            buttonSaveCopy.Enabled = true;
        }

        /// <summary>
        /// Gives the display name used in the column type message.
        /// </summary>
        private string GetTypeString(Type type)
        {
            return StiTypeConverter.ToString(type);
        }
        #endregion

        #region Handlers of events

        /// <summary>
        /// Pressing Enter triggers this through AcceptButton without moving focus, so the Name
        /// box's Leave handler is run by hand first to update the alias and validate.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (this.textBoxName.Focused)
                this.TextBoxName_Leave(null, null);

            // From here on every later CheckErrors also applies the full rule set.
            this.firstCheckInNewForm = false;
            if (CheckErrors()) return;
            this.DialogResult = DialogResult.OK;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryCreatingRelation);
        }

        /// <summary>
        /// Runs the full set of checks like OK before closing. The caller reads CopyModeActivated to
        /// tell a copy apart from a plain OK.
        /// </summary>
        private void This_SaveCopyClick(object sender, EventArgs e)
        {
            this.firstCheckInNewForm = false;
            if (CheckErrors()) return;
            CopyModeActivated = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Validates and checks the cache condition once the caller has filled the controls through
        /// ReadRelation or AddRelationDataSources, which happens between construction and showing.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            CheckErrors();
            CheckCacheAllData();
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
        }

        /// <summary>
        /// Undoes a CacheAllData change unless the dialog ended with OK, then releases the join
        /// type images and stores form settings.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                this.report.CacheAllData = this.origionalCacheAllData;
            }

            // The combo is detached from the list before disposing it so it no longer refers to a
            // disposed list.
            var ilist = this.comboBoxJoinType.ImageList;
            this.comboBoxJoinType.ImageList = null;
            ilist.Dispose();

            // to remove event handler
            this.comboBoxJoinType.DrawItem -= ComboBoxJoinType_DrawItem;

            StiFormSettings.Save(this);
        }

        /// <summary>
        /// Owner-draws join type items: background by state, the join image for list items, then
        /// the text.
        /// </summary>
        private void ComboBoxJoinType_DrawItem(object sender, DrawItemEventArgs e)
        {
            var rect = e.Bounds;
            // Negative inflation shrinks the rectangle by the scaled margin on every side.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            bool isMouseOver = e.State.HasFlag(DrawItemState.HotLight);
            bool isSelected = e.State.HasFlag(DrawItemState.Selected);
            bool isDisabled = e.State.HasFlag(DrawItemState.Disabled);
            bool isDropDown = e.State.HasFlag(DrawItemState.ComboBoxEdit);

            // Disabled overrides the default background; in the list, hover takes precedence over
            // selection, while the edit face only reacts to hover.
            Color itemColor = StiUX.InputBackground;
            if (isDisabled)
                itemColor = StiUX.InputBackgroundDisabled;

            if (!isDropDown)
            {
                if (isMouseOver)
                    itemColor = StiUX.ItemBackgroundMouseOver;
                else if (isSelected)
                    itemColor = StiUX.ItemBackgroundSelected;
            }
            else if (isMouseOver)
                itemColor = StiUX.InputBackgroundMouseOver;

            StiDrawing.FillRectangle(e.Graphics, itemColor, rect);

            if (!isDropDown)
            {
                // Returns the part of the rectangle left for text after the image.
                rect = comboBoxJoinType.OnDrawItemImage(e, rect);
            }

            // Index is -1 when there is no item to draw, giving empty text.
            string text = e.Index >= 0 ? comboBoxJoinType.Items[e.Index].ToString() : "";

            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis;
            TextRenderer.DrawText(e.Graphics, text, this.Font, rect, comboBoxJoinType.GetForeground(), flags);
        }

        /// <summary>
        /// Rebuilds the parent column list without keys, so any previous column selection is
        /// dropped, then revalidates and rechecks the cache condition.
        /// </summary>
        private void ComboBoxParentDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;
            RefreshParentColumns(this.comboBoxParentDataSource.SelectedItem as StiDataSource);
            CheckErrors();
            CheckCacheAllData();
        }

        private void ComboBoxChildDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;
            RefreshChildColumns(this.comboBoxChildDataSource.SelectedItem as StiDataSource);
            CheckErrors();
            CheckCacheAllData();
        }

        /// <summary>
        /// Shared by both column lists.
        /// </summary>
        private void ListBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.locked) return;
            CheckErrors();
        }

        private void TextBoxName_Enter(object sender, EventArgs e)
        {
            oldValue = this.textBoxName.Text;
        }

        /// <summary>
        /// Alias follows Name only while it still equals the name held on entry; e.g. Name and
        /// Alias both "Rel1", Name changed to "Orders" sets Alias to "Orders", but an alias of
        /// "Custom" is kept.
        /// </summary>
        private void TextBoxName_Leave(object sender, EventArgs e)
        {
            if (oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }

            CheckErrors();
        }

        /// <summary>
        /// Used by the Name in Source and Alias boxes.
        /// </summary>
        private void TextBox_Leave(object sender, EventArgs e)
        {
            CheckErrors();
        }

        /// <summary>
        /// The focus border is drawn on the surrounding panel rather than the list.
        /// </summary>
        private void ListBoxParentColumns_Enter(object sender, EventArgs e)
        {
            panelParentColumns.DrawFocusedBorder = true;
        }

        private void ListBoxParentColumns_Leave(object sender, EventArgs e)
        {
            panelParentColumns.DrawFocusedBorder = false;
        }

        private void ListBoxChildColumns_Enter(object sender, EventArgs e)
        {
            panelChildColumns.DrawFocusedBorder = true;
        }

        private void ListBoxChildColumns_Leave(object sender, EventArgs e)
        {
            panelChildColumns.DrawFocusedBorder = false;
        }

        /// <summary>
        /// Changes the report at once; IsCacheModeRequired then returns false, so CheckCacheAllData
        /// hides the panel. This_FormClosed reverts it unless OK closes the dialog.
        /// </summary>
        private void ButtonEnabledCacheAllData_Click(object sender, EventArgs e)
        {
            this.report.CacheAllData = true;
            CheckCacheAllData();
        }

        /// <summary>
        /// Draws one-pixel separator lines along the top and bottom edges; the -1 keeps them inside
        /// the panel.
        /// </summary>
        private void PanelCacheAllData_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            using (var pen = new Pen(StiUX.Separator))
            {
                g.DrawLine(pen, 0, 0, this.panelCacheAllData.Width - 1, 0);
                g.DrawLine(pen, 0, this.panelCacheAllData.Height - 1, this.panelCacheAllData.Width - 1, this.panelCacheAllData.Height - 1);
            }
        }
        #endregion

        /// <summary>
        /// isEditMode shows Save a Copy. The report must not be null, since its CacheAllData is
        /// read here.
        /// </summary>
        public StiDataRelationEditForm(bool isEditMode, StiReport report)
		{
			Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            InitializeComponent();

            // In the designer only the generated layout is built.
            if (DesignMode)
                return;
            
            if (Stimulsoft.Report.StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            // Must precede InitComboBoxJoinType, which selects one of the items added here.
            Localize();
			this.report = report;
			this.origionalCacheAllData = report.CacheAllData;
            
			this.ShowIcon = false;
            this.firstCheckInNewForm = true;
            // Fixes the width by setting minimum and maximum widths to the current width, and caps
            // the height at twice the primary screen's working area.
            this.MaximumSize = new Size(this.Width, Screen.PrimaryScreen.WorkingArea.Height * 2);
            this.MinimumSize = new Size(this.Width, this.MinimumSize.Height);
            this.buttonSaveCopy.Visible = isEditMode;
            InitComboBoxJoinType();
            // Starts with OK and Save a Copy enabled; This_Load's CheckErrors then decides their
            // real state.
            HideErrorMessage();

            DoScaling();
            DoTheming();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the error provider; Dispose releases it.
        /// </summary>
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiComboBox comboBoxParentDataSource;
        private StiComboBox comboBoxChildDataSource;
        private StiColumnListBox listBoxParentColumns;
        private StiColumnListBox listBoxChildColumns;
        private StiTextBox textBoxAlias;
        private StiTextBox textBoxName;
        private ErrorProvider errorProvider;
        private StiButtonPanel groupLineButtons;
        private StiTextBox textBoxNameInSource;
        private StiLabel labelNameInSource;
        private StiLabel labelAlias;
        private StiLabel labelName;
        private StiButton buttonSaveCopy;
        private StiCheckBoxInfo checkBoxActiveRelation;
        private StiHeaderPanel groupBoxDataSourcesColumns;
        private StiErrorLabel labelErrorMessage;
        private StiPanel panelTop;
        private StiLabel labelChild;
        private StiLabel labelParent;
        private StiToolButton separatorButtons;
        private StiPanelBox panelParentColumns;
        private StiPanelBox panelChildColumns;
        private StiButton buttonEnabledCacheAllData;
        private Panel panelCacheAllData;
        private Label labelCacheAllData;
        private StiLabel labelJoinType;
        private StiHeaderPanel groupBoxDashboardSettings;
        private StiComboBox comboBoxJoinType;

        /// <summary>
        /// Releases the component container when disposing explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events, except the join type DrawItem
        /// handler, which InitComboBoxJoinType attaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxNameInSource = new StiTextBox();
            this.labelNameInSource = new StiLabel();
            this.labelAlias = new StiLabel();
            this.textBoxAlias = new StiTextBox();
            this.labelName = new StiLabel();
            this.textBoxName = new StiTextBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.labelErrorMessage = new StiErrorLabel();
            this.panelTop = new StiPanel();
            this.labelJoinType = new StiLabel();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.groupBoxDataSourcesColumns = new StiHeaderPanel();
            this.panelChildColumns = new StiPanelBox();
            this.listBoxChildColumns = new StiColumnListBox();
            this.panelParentColumns = new StiPanelBox();
            this.listBoxParentColumns = new StiColumnListBox();
            this.labelChild = new StiLabel();
            this.labelParent = new StiLabel();
            this.comboBoxParentDataSource = new StiComboBox();
            this.comboBoxChildDataSource = new StiComboBox();
            this.groupLineButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.buttonSaveCopy = new StiButton();
            this.buttonEnabledCacheAllData = new StiButton();
            this.panelCacheAllData = new Panel();
            this.labelCacheAllData = new Label();
            this.groupBoxDashboardSettings = new StiHeaderPanel();
            this.comboBoxJoinType = new StiComboBox();
            this.checkBoxActiveRelation = new StiCheckBoxInfo();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.panelTop.SuspendLayout();
            this.groupBoxDataSourcesColumns.SuspendLayout();
            this.panelChildColumns.SuspendLayout();
            this.panelParentColumns.SuspendLayout();
            this.groupLineButtons.SuspendLayout();
            this.panelCacheAllData.SuspendLayout();
            this.groupBoxDashboardSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNameInSource
            // 
            this.textBoxNameInSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxNameInSource.Location = new Point(168, 12);
            this.textBoxNameInSource.Name = "textBoxNameInSource";
            this.textBoxNameInSource.Size = new Size(220, 24);
            this.textBoxNameInSource.TabIndex = 0;
            this.textBoxNameInSource.Leave += new EventHandler(this.TextBox_Leave);
            // 
            // labelNameInSource
            // 
            this.labelNameInSource.Location = new Point(12, 12);
            this.labelNameInSource.Name = "labelNameInSource";
            this.labelNameInSource.Size = new Size(150, 25);
            this.labelNameInSource.TabIndex = 12;
            this.labelNameInSource.Text = "Name in Source";
            this.labelNameInSource.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new Point(12, 79);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(153, 25);
            this.labelAlias.TabIndex = 15;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxAlias
            // 
            this.textBoxAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxAlias.Location = new Point(168, 79);
            this.textBoxAlias.Name = "textBoxAlias";
            this.textBoxAlias.Size = new Size(220, 24);
            this.textBoxAlias.TabIndex = 2;
            this.textBoxAlias.Leave += new EventHandler(this.TextBox_Leave);
            // 
            // labelName
            // 
            this.labelName.Location = new Point(12, 46);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(150, 25);
            this.labelName.TabIndex = 13;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new Point(168, 46);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(220, 24);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.textBoxName.Leave += new EventHandler(this.TextBoxName_Leave);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.Dock = DockStyle.Bottom;
            this.labelErrorMessage.Font = new Font("Arial", 7.875f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            this.labelErrorMessage.Location = new Point(0, 462);
            this.labelErrorMessage.Margin = new Padding(2, 0, 2, 0);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Padding = new Padding(12, 2, 12, 2);
            this.labelErrorMessage.Size = new Size(400, 39);
            this.labelErrorMessage.TabIndex = 4;
            this.labelErrorMessage.Text = "Error message";
            this.labelErrorMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.labelErrorMessage.Visible = false;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelName);
            this.panelTop.Controls.Add(this.textBoxName);
            this.panelTop.Controls.Add(this.labelAlias);
            this.panelTop.Controls.Add(this.textBoxAlias);
            this.panelTop.Controls.Add(this.labelNameInSource);
            this.panelTop.Controls.Add(this.textBoxNameInSource);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Margin = new Padding(2, 2, 2, 2);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(400, 117);
            this.panelTop.TabIndex = 0;
            // 
            // labelJoinType
            // 
            this.labelJoinType.Location = new Point(12, 37);
            this.labelJoinType.Name = "labelJoinType";
            this.labelJoinType.Size = new Size(150, 25);
            this.labelJoinType.TabIndex = 19;
            this.labelJoinType.Text = "Join Type";
            this.labelJoinType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(230, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(313, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxDataSourcesColumns
            // 
            this.groupBoxDataSourcesColumns.Controls.Add(this.panelChildColumns);
            this.groupBoxDataSourcesColumns.Controls.Add(this.panelParentColumns);
            this.groupBoxDataSourcesColumns.Controls.Add(this.labelChild);
            this.groupBoxDataSourcesColumns.Controls.Add(this.labelParent);
            this.groupBoxDataSourcesColumns.Controls.Add(this.comboBoxParentDataSource);
            this.groupBoxDataSourcesColumns.Controls.Add(this.comboBoxChildDataSource);
            this.groupBoxDataSourcesColumns.Dock = DockStyle.Fill;
            this.groupBoxDataSourcesColumns.Location = new Point(0, 218);
            this.groupBoxDataSourcesColumns.Name = "groupBoxDataSourcesColumns";
            this.groupBoxDataSourcesColumns.Size = new Size(400, 139);
            this.groupBoxDataSourcesColumns.TabIndex = 2;
            this.groupBoxDataSourcesColumns.TabStop = false;
            this.groupBoxDataSourcesColumns.Text = "DataSources";
            // 
            // panelChildColumns
            // 
            this.panelChildColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelChildColumns.Controls.Add(this.listBoxChildColumns);
            this.panelChildColumns.Location = new Point(206, 90);
            this.panelChildColumns.Margin = new Padding(2, 2, 2, 2);
            this.panelChildColumns.Name = "panelChildColumns";
            this.panelChildColumns.Padding = new Padding(6, 6, 6, 6);
            this.panelChildColumns.Size = new Size(183, 39);
            this.panelChildColumns.TabIndex = 3;
            // 
            // listBoxChildColumns
            // 
            this.listBoxChildColumns.Dock = DockStyle.Fill;
            this.listBoxChildColumns.DrawSelectedNumber = true;
            this.listBoxChildColumns.Location = new Point(6, 6);
            this.listBoxChildColumns.Name = "listBoxChildColumns";
            this.listBoxChildColumns.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxChildColumns.Size = new Size(171, 27);
            this.listBoxChildColumns.TabIndex = 0;
            this.listBoxChildColumns.SelectedIndexChanged += new EventHandler(this.ListBoxColumns_SelectedIndexChanged);
            this.listBoxChildColumns.Enter += new EventHandler(this.ListBoxChildColumns_Enter);
            this.listBoxChildColumns.Leave += new EventHandler(this.ListBoxChildColumns_Leave);
            // 
            // panelParentColumns
            // 
            this.panelParentColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelParentColumns.Controls.Add(this.listBoxParentColumns);
            this.panelParentColumns.Location = new Point(12, 90);
            this.panelParentColumns.Margin = new Padding(2, 2, 2, 2);
            this.panelParentColumns.Name = "panelParentColumns";
            this.panelParentColumns.Padding = new Padding(6, 6, 6, 6);
            this.panelParentColumns.Size = new Size(183, 39);
            this.panelParentColumns.TabIndex = 1;
            // 
            // listBoxParentColumns
            // 
            this.listBoxParentColumns.Dock = DockStyle.Fill;
            this.listBoxParentColumns.DrawSelectedNumber = true;
            this.listBoxParentColumns.Location = new Point(6, 6);
            this.listBoxParentColumns.Margin = new Padding(2, 2, 2, 2);
            this.listBoxParentColumns.Name = "listBoxParentColumns";
            this.listBoxParentColumns.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxParentColumns.Size = new Size(171, 27);
            this.listBoxParentColumns.TabIndex = 0;
            this.listBoxParentColumns.SelectedIndexChanged += new EventHandler(this.ListBoxColumns_SelectedIndexChanged);
            this.listBoxParentColumns.Enter += new EventHandler(this.ListBoxParentColumns_Enter);
            this.listBoxParentColumns.Leave += new EventHandler(this.ListBoxParentColumns_Leave);
            // 
            // labelChild
            // 
            this.labelChild.Location = new Point(206, 35);
            this.labelChild.Name = "labelChild";
            this.labelChild.Size = new Size(174, 16);
            this.labelChild.TabIndex = 17;
            this.labelChild.Text = "Child";
            this.labelChild.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelParent
            // 
            this.labelParent.Location = new Point(12, 35);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new Size(174, 16);
            this.labelParent.TabIndex = 16;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxParentDataSource
            // 
            this.comboBoxParentDataSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxParentDataSource.Location = new Point(12, 56);
            this.comboBoxParentDataSource.MaxDropDownItems = 15;
            this.comboBoxParentDataSource.Name = "comboBoxParentDataSource";
            this.comboBoxParentDataSource.Size = new Size(183, 24);
            this.comboBoxParentDataSource.TabIndex = 0;
            this.comboBoxParentDataSource.SelectedIndexChanged += new EventHandler(this.ComboBoxParentDataSource_SelectedIndexChanged);
            // 
            // comboBoxChildDataSource
            // 
            this.comboBoxChildDataSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxChildDataSource.Location = new Point(206, 56);
            this.comboBoxChildDataSource.MaxDropDownItems = 15;
            this.comboBoxChildDataSource.Name = "comboBoxChildDataSource";
            this.comboBoxChildDataSource.Size = new Size(183, 24);
            this.comboBoxChildDataSource.TabIndex = 2;
            this.comboBoxChildDataSource.SelectedIndexChanged += new EventHandler(this.ComboBoxChildDataSource_SelectedIndexChanged);
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonSaveCopy);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = DockStyle.Bottom;
            this.groupLineButtons.Location = new Point(0, 501);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new Size(400, 50);
            this.groupLineButtons.TabIndex = 5;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(305, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonSaveCopy
            // 
            this.buttonSaveCopy.Dock = DockStyle.Left;
            this.buttonSaveCopy.Location = new Point(12, 12);
            this.buttonSaveCopy.Name = "buttonSaveCopy";
            this.buttonSaveCopy.Size = new Size(93, 26);
            this.buttonSaveCopy.TabIndex = 0;
            this.buttonSaveCopy.Text = "Save a Copy";
            this.buttonSaveCopy.UseVisualStyleBackColor = true;
            this.buttonSaveCopy.Visible = false;
            this.buttonSaveCopy.Click += new EventHandler(this.This_SaveCopyClick);
            // 
            // buttonEnabledCacheAllData
            // 
            this.buttonEnabledCacheAllData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonEnabledCacheAllData.FixedHeight = true;
            this.buttonEnabledCacheAllData.Location = new Point(230, 70);
            this.buttonEnabledCacheAllData.Name = "buttonEnabledCacheAllData";
            this.buttonEnabledCacheAllData.Size = new Size(158, 26);
            this.buttonEnabledCacheAllData.TabIndex = 1;
            this.buttonEnabledCacheAllData.Text = "Enable 'Cache All Data' mode";
            this.buttonEnabledCacheAllData.UseVisualStyleBackColor = true;
            this.buttonEnabledCacheAllData.Click += new EventHandler(this.ButtonEnabledCacheAllData_Click);
            // 
            // panelCacheAllData
            // 
            this.panelCacheAllData.Controls.Add(this.labelCacheAllData);
            this.panelCacheAllData.Controls.Add(this.buttonEnabledCacheAllData);
            this.panelCacheAllData.Dock = DockStyle.Bottom;
            this.panelCacheAllData.Location = new Point(0, 357);
            this.panelCacheAllData.Margin = new Padding(2, 0, 2, 0);
            this.panelCacheAllData.Name = "panelCacheAllData";
            this.panelCacheAllData.Padding = new Padding(12, 2, 12, 2);
            this.panelCacheAllData.Size = new Size(400, 105);
            this.panelCacheAllData.TabIndex = 3;
            this.panelCacheAllData.Visible = false;
            this.panelCacheAllData.Paint += new PaintEventHandler(this.PanelCacheAllData_Paint);
            // 
            // labelCacheAllData
            // 
            this.labelCacheAllData.Location = new Point(12, 8);
            this.labelCacheAllData.Margin = new Padding(2, 0, 2, 0);
            this.labelCacheAllData.Name = "labelCacheAllData";
            this.labelCacheAllData.Padding = new Padding(12, 2, 12, 2);
            this.labelCacheAllData.Size = new Size(382, 60);
            this.labelCacheAllData.TabIndex = 0;
            // 
            // groupBoxDashboardSettings
            // 
            this.groupBoxDashboardSettings.Controls.Add(this.comboBoxJoinType);
            this.groupBoxDashboardSettings.Controls.Add(this.checkBoxActiveRelation);
            this.groupBoxDashboardSettings.Controls.Add(this.labelJoinType);
            this.groupBoxDashboardSettings.Dock = DockStyle.Top;
            this.groupBoxDashboardSettings.Location = new Point(0, 117);
            this.groupBoxDashboardSettings.Margin = new Padding(2, 2, 2, 2);
            this.groupBoxDashboardSettings.Name = "groupBoxDashboardSettings";
            this.groupBoxDashboardSettings.Size = new Size(400, 101);
            this.groupBoxDashboardSettings.TabIndex = 1;
            this.groupBoxDashboardSettings.TabStop = false;
            this.groupBoxDashboardSettings.Text = "Dashboard and DataTransformation Only";
            // 
            // comboBoxJoinType
            // 
            this.comboBoxJoinType.AccessibleRole = AccessibleRole.PushButton;
            this.comboBoxJoinType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxJoinType.Location = new Point(168, 37);
            this.comboBoxJoinType.Name = "comboBoxJoinType";
            this.comboBoxJoinType.Size = new Size(136, 24);
            this.comboBoxJoinType.TabIndex = 0;
            // 
            // checkBoxActiveRelation
            // 
            this.checkBoxActiveRelation.AutoWidth = true;
            this.checkBoxActiveRelation.BackFill = StiFill.None;
            this.checkBoxActiveRelation.Location = new Point(168, 68);
            this.checkBoxActiveRelation.Name = "checkBoxActiveRelation";
            this.checkBoxActiveRelation.Padding = new Padding(0, 0, 12, 0);
            this.checkBoxActiveRelation.Size = new Size(114, 24);
            this.checkBoxActiveRelation.TabIndex = 1;
            this.checkBoxActiveRelation.Text = "Active Relation";
            // 
            // StiDataRelationEditForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(400, 551);
            this.Controls.Add(this.groupBoxDataSourcesColumns);
            this.Controls.Add(this.panelCacheAllData);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.groupLineButtons);
            this.Controls.Add(this.groupBoxDashboardSettings);
            this.Controls.Add(this.panelTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(412, 497);
            this.Name = "StiDataRelationEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Relation";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.Load += new EventHandler(this.This_Load);
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.panelTop.ResumeLayout(false);
            this.groupBoxDataSourcesColumns.ResumeLayout(false);
            this.panelChildColumns.ResumeLayout(false);
            this.panelParentColumns.ResumeLayout(false);
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            this.panelCacheAllData.ResumeLayout(false);
            this.groupBoxDashboardSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
	}
}
