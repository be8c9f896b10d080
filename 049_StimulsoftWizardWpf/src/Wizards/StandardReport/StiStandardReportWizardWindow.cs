/*
 * Runs a step-by-step standard report wizard. The pages under rootPanel are shown one at a time by
 * selectedIndex. Back and Next move that index, and WizardSelectedIndexChanged shows the matching
 * page, sets the header check states and calls that step's Update method, which fills the page
 * from the chosen data source and sets which buttons are enabled. The constructor builds a new
 * working report from the base report's dictionary and restores unit and language choices from
 * stored settings, which are written back when the window closes. Two flags carry changes forward
 * so that pages built from an older column set are cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
	public partial class StiStandardReportWizardWindow : StiWindow
	{
        #region Events
        /// <summary>
        /// UpdateSort clears this list and adds only the sort control, so it holds at most one
        /// item; filters is kept the same way by UpdateFilters.
        /// </summary>
        private ArrayList sorts = new ArrayList();
        private ArrayList filters = new ArrayList();
        private List<StiAggregateFunctionService> totals = new List<StiAggregateFunctionService>();
        private ArrayList relations = new ArrayList();
        #endregion

        #region Fields
        /// <summary>
        /// This data source tree sits on the first page. Its selected node decides whether Next is
        /// enabled, and its SelectedDataSource feeds the column, sort and filter pages.
        /// </summary>
        private StiDataSourcePanel pnAvailableDataSources;
        /// <summary>
        /// Taken from the wizard's own report after its dictionary is initialised, not from the
        /// base report.
        /// </summary>
        private StiDataSourcesCollection availableDataSources;
        private StiBusinessObjectsCollection availableBusinessObjects;

        /// <summary>
        /// Set when the data source selection or the column checks change. The next visit to the
        /// columns-order page then clears the sort, filter, group and totals pages and resets the
        /// flag.
        /// </summary>
        private bool UpdateDataSourceOrColumns = false;
        /// <summary>
        /// Set when columns are reordered. Leaving the order page with Back or Next then clears the
        /// group and totals pages.
        /// </summary>
        private bool UpdateColumnsOrder = false;

        private StiReport report;
        /// <summary>
        /// Index into rootPanel.Children of the visible page, where 0 is the data source page.
        /// BackButtonClick and NextButtonClick keep it between 0 and Count - 1.
        /// </summary>
        private int selectedIndex;
        private StiReport createdReport;
        #endregion

        #region Properties
        public StiReport CreatedReport
        {
            get
            {
                return createdReport;
            }
        }
        #endregion

        #region Methods

        public StiStandardReportWizardWindow(StiReport baseReport, object designer)
        {
            this.InitializeComponent();

            // In the XAML designer, the window returns here so that layout can be shown without
            // loading data or settings.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiWizardAppIconHelper.Get();

            this.HelpUrl = Report.Help.StiHelpProvider.Designer.CreatingReportsStandardReportWizard;

            this.pnAvailableDataSources = new StiDataSourcePanel(this, designer);
            this.wpDataSource.Children.Add(this.pnAvailableDataSources);

            // The wizard works on a fresh report; baseReport is used here only as the source for
            // InitDictionary.
            this.report = StiReport.CreateNewReport();

            StiWizardHelper.InitDictionary(report, baseReport);

            availableDataSources = report.DataSources as StiDataSourcesCollection;
            availableBusinessObjects = report.Dictionary.BusinessObjects as StiBusinessObjectsCollection;

            // The panel gets the report before BuildDataSources calls the panel's Build.
            this.pnAvailableDataSources.Report = report;

            this.Localize();
            this.BuildDataSources();
            // Nothing is selected yet at this point, so all three buttons start disabled.
            this.UpdateDataSourceTab();

            #region Styles
            if (report != null)
                this.columnsThemes.AddStyles(report.Styles);
            #endregion

            // A change of data source node re-checks the first page and marks the data as changed.
            // Checking a column re-checks the column page, and moving a column flags the order as
            // changed.
            this.pnAvailableDataSources.treeViewDataSources.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(OnUpdateWizardState);
            this.columnsSelection.AfterChecked += new StiColumnsSelectionChanged(columnsSelection_AfterChecked);
            this.columnsOrder.AfterChangesItemPosition += new RoutedEventHandler(columnsOrder_AfterChangesItemPosition);

            #region Layout
            // If nothing is stored, the defaults follow the current region. For example, in a
            // metric region Centimetres and CSharp start checked and the other four start
            // unchecked, while in a non-metric region Inch is checked instead of Centimetres.
            Report.StiSettings.Load();
            this.reportLayout.rbCentimetres.IsChecked = Report.StiSettings.GetBool("wizard", "Centimetres", RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbMillimeters.IsChecked = Report.StiSettings.GetBool("wizard", "Millimeters", false);
            this.reportLayout.rbInch.IsChecked = Report.StiSettings.GetBool("wizard", "Inch", !RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbHundredthsOfInch.IsChecked = Report.StiSettings.GetBool("wizard", "HundredthsOfInch", false);
            this.reportLayout.rbCSharp.IsChecked = Report.StiSettings.GetBool("wizard", "CSharp", true);
            this.reportLayout.rbVB.IsChecked = Report.StiSettings.GetBool("wizard", "VB", false);
            #endregion
        }

        public void Localize()
		{
            this.Title = StiLocalization.Get("Wizards", "title");
            // Replace strips the '&' access-key markers from the localized button texts.
            this.buttonBack.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel").Replace("&", "");
            this.buttonFinish.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", "");
            this.buttonNext.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", "");

            this.headerDataSource.Title = StiLocalization.Get("Wizards", "DataSource");
            this.headerSelectColumns.Title = StiLocalization.Get("Wizards", "SelectColumns");
            this.headerColumnsOrder.Title = StiLocalization.Get("Wizards", "ColumnsOrder");
            this.headerSort.Title = StiLocalization.Get("Wizards", "Sort");
            this.headerFilters.Title = StiLocalization.Get("Wizards", "Filters");
            this.headerGroups.Title = StiLocalization.Get("Wizards", "Groups");
            this.headerTotals.Title = StiLocalization.Get("Wizards", "Totals");
            this.headerThemes.Title = StiLocalization.Get("Wizards", "Themes");
            this.headerLayout.Title = StiLocalization.Get("Wizards", "Layout");

            this.headerDataSource.Description = StiLocalization.Get("Wizards", "infoDataSource");
            this.headerSelectColumns.Description = StiLocalization.Get("Wizards", "infoSelectColumns");
            this.headerColumnsOrder.Description = StiLocalization.Get("Wizards", "infoColumnsOrder");
            this.headerSort.Description = StiLocalization.Get("Wizards", "infoSort");
            this.headerFilters.Description = StiLocalization.Get("Wizards", "infoFilters");
            this.headerGroups.Description = StiLocalization.Get("Wizards", "infoGroups");
            this.headerTotals.Description = StiLocalization.Get("Wizards", "infoTotals");
            this.headerThemes.Description = StiLocalization.Get("Wizards", "infoThemes");
            this.headerLayout.Description = StiLocalization.Get("Wizards", "infoLayout");
        }

        /// <summary>
        /// Next is enabled only when the selected node's Tag is a data table source or a business
        /// object. Any other node, or no selection, disables all three buttons, and Back is always
        /// off on this first page.
        /// </summary>
        private void UpdateDataSourceTab()
        {
            if (this.pnAvailableDataSources.treeViewDataSources.SelectedItem != null)
            {
                var currentTVI = (StiTreeViewItem)this.pnAvailableDataSources.treeViewDataSources.SelectedItem;

                if ((currentTVI.Tag is StiDataTableSource) || (currentTVI.Tag is StiBusinessObject))
                {
                    this.buttonBack.IsEnabled = false;
                    this.buttonNext.IsEnabled = true;
                    this.buttonFinish.IsEnabled = false;
                }
                else
                {
                    this.buttonBack.IsEnabled = false;
                    this.buttonNext.IsEnabled = false;
                    this.buttonFinish.IsEnabled = false;
                }
            }
            else
            {
                this.buttonBack.IsEnabled = false;
                this.buttonNext.IsEnabled = false;
                this.buttonFinish.IsEnabled = false;
            }
        }

        /// <summary>
        /// Expands top-level nodes until it finds the first one that is checked, either itself or
        /// somewhere below it, so nodes after that one stay as they were. Next is allowed only if
        /// some column is checked.
        /// </summary>
        private void UpdateSelectColumns()
        {
            bool hasCheckedItem = false;

            foreach (object item in this.columnsSelection.treeViewColumns.Items)
            {
                // Items that are not NodeTreeViewItem are skipped.
                var nodeItem = item as TreeViewItem as NodeTreeViewItem;

                if (nodeItem != null)
                {
                    nodeItem.IsExpanded = true;

                    if (nodeItem.IsChecked || GetStateCheckedAtItem(nodeItem.Items))
                    {
                        hasCheckedItem = true;
                        break;
                    }
                }
            }

            if (hasCheckedItem)
            {
                this.buttonBack.IsEnabled = true;
                this.buttonNext.IsEnabled = true;
                this.buttonFinish.IsEnabled = false;
            }
            else
            {
                this.buttonBack.IsEnabled = true;
                this.buttonNext.IsEnabled = false;
                this.buttonFinish.IsEnabled = false;
            }
        }

        private void UpdateColumsOrder()
        {
            // The sort, filter, group and totals pages were built for the old columns, so they are
            // emptied here before columnsOrder is given the current column tree. Resetting the
            // flag keeps later pages intact when the user revisits this page without changing
            // anything.
            if (this.UpdateDataSourceOrColumns)
            {
                this.columnsSort.listBoxSorts.Items.Clear();
                this.filtersControl.listBoxFilters.Items.Clear();
                this.columnsGroup.treeViewColumnsGroup.Items.Clear();

                this.columnsTotals.spColumn.Children.Clear();
                this.columnsTotals.spFunction.Children.Clear();

                this.columnsOrder.SelectedColumns = this.columnsSelection.treeViewColumns;
                this.UpdateDataSourceOrColumns = false;
            }
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            this.buttonFinish.IsEnabled = false;
        }

        private void UpdateSort()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            this.buttonFinish.IsEnabled = false;

            // The sort control is rebound to the selected data source on every visit to this page.
            this.columnsSort.SetDataSource(this.pnAvailableDataSources.SelectedDataSource);
            this.sorts.Clear();
            this.sorts.Add(this.columnsSort);
        }

        private void UpdateFilters()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            this.buttonFinish.IsEnabled = false;

            this.filtersControl.SetDataSource(this.pnAvailableDataSources.SelectedDataSource);
            this.filters.Clear();
            this.filters.Add(this.filtersControl);
        }

        private void UpdateGroup()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            this.buttonFinish.IsEnabled = false;

            // The group tree is built only while it is empty, so groups the user chose survive
            // Back and Next until UpdateColumsOrder or UpdateStateColumnsOrder clears them.
            if (this.columnsGroup.treeViewColumnsGroup.Items.Count == 0)
                this.columnsGroup.Build(report);
        }

        private void UpdateTotals()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            this.buttonFinish.IsEnabled = false;

            // An empty column list means the totals page is new or was cleared, so it is bound to
            // the group tree again. Existing rows are left as the user set them.
            if (this.columnsTotals.spColumn.Children.Count == 0)
            {
                columnsTotals.TvNodes = this.columnsGroup.treeViewColumnsGroup;
            }
        }

        private void UpdateThemes()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = true;
            // Finish becomes available from this page on; the layout page keeps it.
            this.buttonFinish.IsEnabled = true;
        }

        private void UpdateTabLayout()
        {
            this.buttonBack.IsEnabled = true;
            // Layout is the last page, so only Back and Finish remain.
            this.buttonNext.IsEnabled = false;
            this.buttonFinish.IsEnabled = true;
        }

        private void BuildDataSources()
        {
            this.pnAvailableDataSources.Build();
        }

        private double AlignToMaxGrid(StiPage page, double value, bool converted)
        {
            if (converted) value = page.Unit.ConvertFromHInches(value);
            return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        private double AlignToGrid(StiPage page, double value, bool converted)
        {
            if (converted) value = page.Unit.ConvertFromHInches(value);
            return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Searches depth-first and returns true at the first checked node at any level. Items that
        /// are not NodeTreeViewItem are skipped together with their children.
        /// </summary>
        private bool GetStateCheckedAtItem(ItemCollection items)
        {
            foreach (object item in items)
            {
                var nodeItem = item as TreeViewItem as NodeTreeViewItem;

                if (nodeItem != null)
                {
                    if (nodeItem.IsChecked)
                        return true;

                    if (nodeItem.Items.Count > 0 && GetStateCheckedAtItem(nodeItem.Items))
                        return true;
                }
            }
            return false;
        }

        private void SetTabsEnabled(Grid tab)
        {
            // Shows only the given page and collapses every other one. Each child of rootPanel
            // must be a Grid, because the foreach casts each child to Grid.
            foreach (Grid childTab in rootPanel.Children)
            {
                childTab.Visibility = childTab == tab ? Visibility.Visible : Visibility.Collapsed;
            }
        }
                
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return null;

            var stackPanel = item.Header as StackPanel;
            if (stackPanel == null) return null;

            var textBlock = stackPanel.Children[1] as TextBlock;
            if (textBlock == null) return null;

            return textBlock.Text;
        }

        /// <summary>
        /// Back is enabled on every page except the data source page. On the layout page, Finish
        /// replaces Next and takes focus.
        /// </summary>
        public void UpdateWizardState()
        {
            this.buttonBack.IsEnabled = this.wpDataSource.Visibility != Visibility.Visible;

            if (this.wpLayout.Visibility == Visibility.Visible)
            {
                this.buttonNext.IsEnabled = false;
                this.buttonFinish.IsEnabled = true;
                this.buttonFinish.Focus();
            }
            else
            {
                this.buttonNext.IsEnabled = true;
                this.buttonFinish.IsEnabled = false;
            }
        }

        private void UpdateStateColumnsOrder()
        {
            // Acts only when the order page is still visible and columns were moved, so it must
            // run before the index changes. It clears the groups and totals but leaves sort and
            // filters.
            if ((this.wpColumsOrder.Visibility == Visibility.Visible) && this.UpdateColumnsOrder)
            {
                if (this.columnsGroup.treeViewColumnsGroup.Items.Count != 0)
                    this.columnsGroup.treeViewColumnsGroup.Items.Clear();

                if (this.columnsTotals.spColumn.Children.Count != 0)
                {
                    this.columnsTotals.spColumn.Children.Clear();
                    this.columnsTotals.spFunction.Children.Clear();
                }
                UpdateColumnsOrder = false;
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this set-up run only on the first load.
            this.Loaded -= OnWindowLoaded;

            this.buttonBack.IsEnabled = false;
            this.buttonNext.IsEnabled = false;
            this.buttonFinish.IsEnabled = false;

            // selectedIndex is 0 here, so the data source page is shown and its own update sets
            // the buttons again.
            this.WizardSelectedIndexChanged();
            SetTabsEnabled(this.wpDataSource);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Stores the six layout choices read by the constructor, so the next wizard opens with
            // the same unit and language.
            Report.StiSettings.Load();
            Report.StiSettings.Set("wizard", "Centimetres", this.reportLayout.rbCentimetres.IsChecked);
            Report.StiSettings.Set("wizard", "Millimeters", this.reportLayout.rbMillimeters.IsChecked);
            Report.StiSettings.Set("wizard", "Inch", this.reportLayout.rbInch.IsChecked);
            Report.StiSettings.Set("wizard", "HundredthsOfInch", this.reportLayout.rbHundredthsOfInch.IsChecked);
            Report.StiSettings.Set("wizard", "CSharp", this.reportLayout.rbCSharp.IsChecked);
            Report.StiSettings.Set("wizard", "VB", this.reportLayout.rbVB.IsChecked);
            Report.StiSettings.Save();
        }
        #endregion

        #region Handlers.Event
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching other handlers after the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void OnUpdateWizardState(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateDataSourceTab();
            // The flag is set after the buttons are updated, so the next visit to the
            // columns-order page rebuilds from the new source.
            UpdateDataSourceOrColumns = true;
        }

        private void columnsSelection_AfterChecked(TreeViewItem node)
        {
            UpdateSelectColumns();
            UpdateDataSourceOrColumns = true;
        }

        private void WizardSelectedIndexChanged()
        {
            // All pages are collapsed before the page at selectedIndex is made visible, so
            // rootPanel's children must be in the same order as the steps.
            wpDataSource.Visibility = Visibility.Collapsed;
            wpSelectColumns.Visibility = Visibility.Collapsed;
            wpColumsOrder.Visibility = Visibility.Collapsed;
            wpSort.Visibility = Visibility.Collapsed;
            wpFilters.Visibility = Visibility.Collapsed;
            wpGroups.Visibility = Visibility.Collapsed;
            wpTotals.Visibility = Visibility.Collapsed;
            wpThemes.Visibility = Visibility.Collapsed;
            wpLayout.Visibility = Visibility.Collapsed;

            (rootPanel.Children[this.selectedIndex] as Grid).Visibility = Visibility.Visible;

            // Passed steps end up null (indeterminate), the current step true and later steps
            // false. For example, with selectedIndex 2 the loop sets flags[0] true, then flags[1]
            // true and flags[0] null, then flags[2] true and flags[1] null, giving null, null,
            // true, false and so on.
            bool?[] flags = { false, false, false, false, false, false, false, false, false };
            for (int index = 0; index < (this.selectedIndex + 1); index++)
            {
                flags[index] = true;
                if (index > 0) flags[index - 1] = null;
            }

            // panelHeaders must hold at least nine WizardHeaderCheckBox children in step order.
            for (int index = 0; index < 9; index++)
            {
                (panelHeaders.Children[index] as WizardHeaderCheckBox).IsChecked = flags[index];
            }

            // Only the one visible page matches, so exactly one update runs; it fills that page
            // and sets the buttons.
            if (this.wpDataSource.Visibility == Visibility.Visible)
            {
                UpdateDataSourceTab();
                SetTabsEnabled(this.wpDataSource);
            }
            else if (this.wpSelectColumns.Visibility == Visibility.Visible)
            {
                // The column list is rebound to the current data source on every visit, so a new
                // source chosen on the first page shows up here.
                this.columnsSelection.SetDataSource(this.pnAvailableDataSources.SelectedDataSource);
                UpdateSelectColumns();
                SetTabsEnabled(this.wpSelectColumns);
            }
            else if (this.wpColumsOrder.Visibility == Visibility.Visible)
            {
                UpdateColumsOrder();
                SetTabsEnabled(wpColumsOrder);
            }
            else if (this.wpSort.Visibility == Visibility.Visible)
            {
                UpdateSort();
                SetTabsEnabled(this.wpSort);
            }
            else if (this.wpFilters.Visibility == Visibility.Visible)
            {
                UpdateFilters();
                SetTabsEnabled(this.wpFilters);
            }
            else if (this.wpGroups.Visibility == Visibility.Visible)
            {
                UpdateGroup();
                SetTabsEnabled(this.wpGroups);
            }
            else if (this.wpTotals.Visibility == Visibility.Visible)
            {
                UpdateTotals();
                SetTabsEnabled(this.wpTotals);
            }
            else if (this.wpThemes.Visibility == Visibility.Visible)
            {
                UpdateThemes();
                SetTabsEnabled(this.wpThemes);
            }
            else if (this.wpLayout.Visibility == Visibility.Visible)
            {
                UpdateTabLayout();
                SetTabsEnabled(this.wpLayout);
            }
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            // Runs before selectedIndex changes because UpdateStateColumnsOrder tests whether the
            // order page is still the visible one.
            UpdateStateColumnsOrder();

            if (selectedIndex > 0)
            {
                selectedIndex--;
                WizardSelectedIndexChanged();
            }
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            UpdateStateColumnsOrder();

            // The bound stops Next at the last page, where Next is also disabled.
            if (this.selectedIndex < this.rootPanel.Children.Count - 1)
            {
                this.selectedIndex++;
                this.WizardSelectedIndexChanged();
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void columnsOrder_AfterChangesItemPosition(object sender, RoutedEventArgs e)
        {
            // Only sets the flag; the dependent pages are cleared when the user leaves the order
            // page.
            UpdateColumnsOrder = true;
        }
        #endregion
    }
}
