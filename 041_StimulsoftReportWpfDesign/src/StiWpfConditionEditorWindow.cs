/*
 * Shows a modal dialog that edits how a report group is keyed: by picking a data column from a
 * tree, by a free-form expression, or (for group header bands) by a summary type, summary
 * expression and summary sort direction. The constructor copies the group's current values into
 * the controls and picks the opening tab. btOk_Click writes the control values back to the group
 * and refreshes the designer. Expressions pass through StiExpressionPacker in both directions, so
 * the editors show packed text while the group stores unpacked text. The window size and position
 * are loaded on construction and saved on closing, with the same 650x400 default.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiWpfConditionEditorWindow.xaml
    /// </summary>
    public partial class StiWpfConditionEditorWindow
    {
        #region Fields
        /// <summary>
        /// Fills treeViewDataColumn with the report's data sources and reports whether the group's
        /// current condition matched a column there.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();

        /// <summary>
        /// The group being edited. It is assigned in the constructor and read by every property and
        /// handler below, so none of them can run before it is set.
        /// </summary>
        private IStiGroup group;
        /// <summary>
        /// Set the first time tab 0 or tab 2 is shown, so the expression editor's dictionary is
        /// built only once per window.
        /// </summary>
        private bool initPageExpression = false;
        #endregion

        #region Properties
        /// <summary>
        /// Converts between the group's stored condition and the packed text that
        /// codeEditorExpression shows. The getter unpacks whatever the user typed, and btOk_Click
        /// stores that result.
        /// </summary>
        private string CodeEditorText
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.codeEditorExpression.Text, this.group.Report.Designer, false);
            }
            // The setter packs the group's stored Condition.Value into the editor.
            set
            {
                this.codeEditorExpression.Text = StiExpressionPacker.PackExpression(this.group.Condition.Value, this.group.Report.Designer, false);
            }
        }

        /// <summary>
        /// Same packing scheme as CodeEditorText, applied to the summary editor and the header
        /// band's SummaryExpression. It needs the group to be a StiGroupHeaderBand, which the
        /// constructor checks before setting it.
        /// </summary>
        private string CodeEditorSummary
        {
            get
            {
                return StiExpressionPacker.UnPackExpression(this.codeEditorSummary.Text, this.group.Report.Designer, false);
            }
            set
            {
                this.codeEditorSummary.Text = StiExpressionPacker.PackExpression((this.group as StiGroupHeaderBand).SummaryExpression.Value, this.group.Report.Designer, false);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The two sort combo boxes get their items in the fixed order None, Ascending, Descending.
        /// Both the constructor and btOk_Click match those items by their localized text, not by
        /// index.
        /// </summary>
        private void Localize()
        {
            // Replacing "&" with "_" turns the localized mnemonic marker into WPF's access-key
            // marker.
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.Title = StiLocalization.Get("FormTitles", "GroupConditionForm");
            this.tabItemDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.tabItemExpression.Text = StiLocalization.Get("PropertyMain", "Expression");
            this.pageSummaryLabel.Text = StiLocalization.Get("PropertyMain", "Summary");

            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSummarySortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));

            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"));

            this.labelSummarySortDirection.Text = StiLocalization.Get("PropertyMain", "SummarySortDirection") + ":";
            this.labelSortDirection.Text = StiLocalization.Get("PropertyMain", "SortDirection") + ":";
            this.labelSummaryType.Text = StiLocalization.Get("PropertyMain", "SummaryType") + ":";
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupExpression(StiImageSize.Small), this.pageExpressionImage, StiScaleImageMode.Brightness, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupDataColumn(StiImageSize.Small), this.pageDataColumnImage, StiScaleImageMode.Brightness, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.GroupSummary(StiImageSize.Small), this.pageSummaryImage, StiScaleImageMode.Brightness, false);
        }

        /// <summary>
        /// Strips spaces and braces from the stored condition. For example, "{Customers.Name}"
        /// becomes "Customers.Name", which is passed to the tree builder to locate the column. An
        /// empty condition stays empty.
        /// </summary>
        private bool BuildDataColumn()
        {
            string col = this.group.Condition.Value;
            col = col.Replace(" ", string.Empty);
            col = col.Replace("{", string.Empty);
            col = col.Replace("}", string.Empty);
            return dataBuilder.BuildTreeView(group.Report, this.treeViewDataColumn, col);
        }

        /// <summary>
        /// Tabs 0 and 1 show panel2, and tab 2 shows panel1. Tabs 0 and 2 also build the expression
        /// editor's dictionary the first time either one is shown.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.panel1.Visibility = Visibility.Collapsed;
                    this.panel2.Visibility = Visibility.Visible;
                    if (!this.initPageExpression)
                    {
                        this.initPageExpression = true;
                        this.codeEditorExpression.dictionaryControl.Build(this.group.Report, false);
                    }
                    return;
                case 1:
                    this.panel1.Visibility = Visibility.Collapsed;
                    this.panel2.Visibility = Visibility.Visible;
                    return;
                case 2:
                    this.panel1.Visibility = Visibility.Visible;
                    this.panel2.Visibility = Visibility.Collapsed;
                    if (!this.initPageExpression)
                    {
                        this.initPageExpression = true;
                        this.codeEditorExpression.dictionaryControl.Build(this.group.Report, false);
                    }
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Escape closes the window without applying anything. Marking the key as handled stops
        /// further processing of it.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Order matters here. group must be assigned before BuildDataColumn and the CodeEditor
        /// properties, which all read it. In design mode the constructor stops right after
        /// InitializeComponent, leaving group null.
        /// </summary>
        public StiWpfConditionEditorWindow(IStiGroup group)
        {
            InitializeComponent();

            #region For design mode
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            #endregion

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewDataColumn);

            this.HelpUrl = StiHelpProvider.Report.GrouppingConditions;
            this.Name = StiWindowHelper.GetName(this);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            this.group = group;
            this.Localize();
            this.DoScaling();

            this.codeEditorExpression.Report = group.Report;
            this.codeEditorSummary.Report = group.Report;

            // Tab 1 (the column tree) opens when the condition matched a column or is empty. Any
            // other condition opens tab 0. Setting SelectedIndex raises
            // tabControl_SelectionChanged.
            if (this.BuildDataColumn() || this.group.Condition.Value.Length == 0)
                this.tabControl.SelectedIndex = 1;
            else
                this.tabControl.SelectedIndex = 0;

            if (this.group is StiGroupHeaderBand)
            {
                // The summary type combo lists the enum names in the order Enum.GetNames returns
                // them. Its SelectedIndex is cast to and from StiGroupSummaryType, which lines up
                // only while the enum values run from 0 upward without gaps.
                var names = Enum.GetNames(typeof(StiGroupSummaryType));

                foreach (string name in names)
                {
                    this.comboBoxSummaryType.Items.Add(name);
                }
                this.comboBoxSummaryType.SelectedIndex = (int)(this.group as StiGroupHeaderBand).SummaryType;
                this.CodeEditorSummary = (this.group as StiGroupHeaderBand).SummaryExpression.Value;
            }
            this.CodeEditorText = this.group.Condition.Value;

            if (this.group is StiGroupHeaderBand)
            {
                // Shows the current summary sort direction by setting the combo text to the
                // matching localized item.
                switch ((this.group as StiGroupHeaderBand).SummarySortDirection)
                {
                    case StiGroupSortDirection.Ascending:
                        this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending");
                        break;

                    case StiGroupSortDirection.Descending:
                        this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending");
                        break;

                    case StiGroupSortDirection.None:
                        this.comboBoxSummarySortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone");
                        break;
                }
            }

            switch (this.group.SortDirection)
            {
                case StiGroupSortDirection.Ascending:
                    this.comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending");
                    break;

                case StiGroupSortDirection.Descending:
                    this.comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending");
                    break;

                case StiGroupSortDirection.None:
                    this.comboBoxSortDirection.Text = StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone");
                    break;
            }
            // The summary editor's dictionary is built unconditionally here. The expression
            // editor's dictionary is built lazily in tabControl_SelectionChanged.
            this.codeEditorSummary.dictionaryControl.Build(this.group.Report, false);
        }

        /// <summary>
        /// Applies the control values to the group, then refreshes the designer and closes the
        /// dialog with a true result.
        /// </summary>
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            #region GroupSummarySortDirection
            // The sort combos are read back by comparing their text with the same localized
            // strings. If the text matches none of the three, the group's existing direction is
            // left unchanged.
            if (this.group is StiGroupHeaderBand)
            {
                if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"))
                    (this.group as StiGroupHeaderBand).SummarySortDirection = StiGroupSortDirection.Ascending;
                else if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"))
                    (this.group as StiGroupHeaderBand).SummarySortDirection = StiGroupSortDirection.Descending;
                else if (this.comboBoxSummarySortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"))
                    (this.group as StiGroupHeaderBand).SummarySortDirection = StiGroupSortDirection.None;
            }
            #endregion

            #region GroupSortDirection
            if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionAscending"))
                this.group.SortDirection = StiGroupSortDirection.Ascending;
            else if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionDescending"))
                this.group.SortDirection = StiGroupSortDirection.Descending;
            else if (this.comboBoxSortDirection.Text == StiLocalization.Get("PropertyEnum", "StiGroupSortDirectionNone"))
                this.group.SortDirection = StiGroupSortDirection.None;
            #endregion

            // Summary settings exist only on StiGroupHeaderBand, so other IStiGroup
            // implementations skip them.
            if (this.group is StiGroupHeaderBand)
            {
                (this.group as StiGroupHeaderBand).SummaryType = (StiGroupSummaryType)this.comboBoxSummaryType.SelectedIndex;
                (this.group as StiGroupHeaderBand).SummaryExpression.Value = this.CodeEditorSummary;
            }

            // On the column tab, the condition comes from the selected tree node. On any other
            // tab, it comes from the expression editor.
            if (this.tabControl.SelectedIndex == 1)
            {
                #region Text
                string columnPath = string.Empty;

                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    // A node whose text equals the localized "No" entry leaves columnPath empty,
                    // which clears the condition.
                    if (StiTreeViewHelper.GetTextFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem) == StiLocalization.Get("Report", "No"))
                        columnPath = string.Empty;

                    // Only nodes tagged with a StiDataColumn produce a path. Selecting a data
                    // source or relation node therefore also leaves the condition empty.
                    if ((this.treeViewDataColumn.SelectedItem as StiTreeViewItem).Tag is StiDataColumn)
                        columnPath = StiWpfDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, false);
                }

                // A path such as "Customers.Name" is stored as "{Customers.Name}", matching the
                // form BuildDataColumn strips when the dialog reopens.
                if (columnPath.Length == 0)
                    this.group.Condition.Value = string.Empty;
                else
                    this.group.Condition.Value = "{" + columnPath + "}";
                #endregion
            }
            else
                this.group.Condition.Value = this.CodeEditorText;

            // Notifies the WPF designer that the group component changed so it can redraw.
            StiWpfDesignerUpdate.Update(this.group.Report.Designer.DesignerControl as StiWpfDesignerControl, this.group as StiComponent);
            
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        /// <summary>
        /// Saves the window's size and position so LoadStateWindow can restore them the next time
        /// the window opens.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }
        #endregion
    }
}
