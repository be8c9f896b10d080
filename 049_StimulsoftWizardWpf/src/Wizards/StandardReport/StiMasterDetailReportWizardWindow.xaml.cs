/*
 * Runs a ten-step WPF wizard that builds a master-detail report. Each step is a Grid in
 * Wizard.Children, and selectedIndex chooses which one is shown. OnNextClick and OnBackClick move
 * selectedIndex, set lockState and call Wizard_SelectedIndexChanged, which shows the page and
 * calls that step's Update method. Those methods rebuild per-data-source tabs from the data
 * sources checked on the first step, reusing existing pages so earlier settings are kept. The
 * Relations step appears only when more than one source is checked, and the unit and language
 * choices are kept in StiSettings from one session to the next.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report.Maps;
using Stimulsoft.Wizard.Wpf.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.CrossTab.Design;
#endregion
namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    public partial class StiMasterDetailReportWizardWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Shared filter collection passed to StiColumnsFilters.BuildFilters whenever UpdateFilters
        /// creates a new filters page.
        /// </summary>
        Stimulsoft.Report.Components.StiFiltersCollection Filters = new StiFiltersCollection();

        /// <summary>
        /// Step indexes in the same order as the Grids in Wizard.Children;
        /// Wizard_SelectedIndexChanged compares selectedIndex against these to choose the Update
        /// method.
        /// </summary>
        private int TabIndexDataSource = 0;
        private int TabIndexColumns = 1;
        private int TabIndexOrder = 2;
        private int TabIndexSort = 3;
        private int TabIndexFilters = 4;
        private int TabIndexGroup = 5;
        /// <summary>
        /// Step 6 is skipped by OnNextClick and OnBackClick whenever headerRelations is collapsed,
        /// which happens when fewer than two data sources are checked.
        /// </summary>
        private int TabIndexRelation = 6;
        private int TabIndexTotals = 7;
        private int TabIndexThemes = 8;
        private int TabIndexLayout = 9;
        private StiDataSourcePanel pnAvailableDataSources;

        private StiDataSourcesCollection availableDataSources;
        private StiBusinessObjectsCollection availableBusinessObjects;
        /// <summary>
        /// Holds totals pages between rebuilds, keyed by data source, so a source that stays
        /// grouped keeps its totals settings.
        /// </summary>
        private Dictionary<StiDataSource, StiColumnsTotals> cacheTotals =
			new Dictionary<StiDataSource, StiColumnsTotals>();
        private List<StiColumnsSort> sorts = new List<StiColumnsSort>();
        private List<StiColumnsFilters> filters = new List<StiColumnsFilters>();
        private List<StiAggregateFunctionService> totals = new List<StiAggregateFunctionService>();
        private List<StiColumnsRelation> relations = new List<StiColumnsRelation>();

        /// <summary>
        /// Starts true so the first visit to the Sort step builds its tabs;
        /// pnAvailableDataSources_AfterChecked sets it again, and UpdateSort clears it after a
        /// rebuild.
        /// </summary>
        private bool isDataSourceChanged = true;
        /// <summary>
        /// Set when the checked sources or columns change; UpdateColumsOrder then rebinds the order
        /// list and clears it.
        /// </summary>
        private bool UpdateDataSourceOrColumns = false;
        private bool UpdateColumnsOrder = false;

        /// <summary>
        /// Gate for Wizard_SelectedIndexChanged: that method acts only when this is true and resets
        /// it, so each caller must set it first.
        /// </summary>
        private bool lockState = false;
        private StiReport report = null;
        /// <summary>
        /// Index of the step now shown, from 0 (data sources) to 9 (layout).
        /// </summary>
        private int selectedIndex = 0;
        #endregion

        #region Properties
        private StiReport createdReport;
        /// <summary>
        /// Returns the createdReport field; nothing shown here assigns it, so it stays null unless
        /// it is set elsewhere.
        /// </summary>
        public StiReport CreatedReport 
        {
            get
            {
				return this.createdReport;
            }
        }
        #endregion

        public StiMasterDetailReportWizardWindow(StiReport baseReport, Object designer)
        {
            this.InitializeComponent();

            // In the XAML designer the constructor stops here, so no report, panels or settings
            // are created.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiWizardAppIconHelper.Get();
            HelpUrl = StiHelpProvider.Designer.CreatingReportsMasterDetailWizard;

            pnAvailableDataSources = new StiDataSourcePanel(this, designer);
            wpDataSource.Children.Add(pnAvailableDataSources);

            // The wizard works on a new report whose dictionary InitDictionary fills from
            // baseReport, so choices made here are not applied to baseReport.
            report = StiReport.CreateNewReport();

            StiWizardHelper.InitDictionary(report, baseReport);
            
            availableDataSources = report.DataSources;
            availableBusinessObjects = report.Dictionary.BusinessObjects;

            pnAvailableDataSources.Report = report;

            Localize();
            // Checkboxes must be on before BuildDataSources builds the tree, because the tree's
            // checked nodes decide whether Next is enabled.
            pnAvailableDataSources.CheckBoxes = true;
            BuildDataSources();
            UpdateDataSourceTab();

            #region Cache

            if (report != null)
            {
                columnsThemes.AddStyles(report.Styles);
            }
            #endregion
           
            pnAvailableDataSources.AfterChecked += this.pnAvailableDataSources_AfterChecked;
            columnsSelection.AfterChecked += this.columnsSelection_AfterChecked;
            columnsOrder.AfterChangesItemPosition += this.columnsOrder_AfterChangesItemPosition;

            StiSettings.Load();

            // Default units follow the current region: a metric region starts on centimetres, and
            // any other region starts on inches. A value saved by OnWindowClosed replaces these
            // defaults.
            this.reportLayout.rbCentimetres.IsChecked = StiSettings.GetBool("Wizard", "Centimetres", RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbMillimeters.IsChecked = StiSettings.GetBool("Wizard", "Millimeters", false);
            this.reportLayout.rbInch.IsChecked = StiSettings.GetBool("Wizard", "Inch", !RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbHundredthsOfInch.IsChecked = StiSettings.GetBool("Wizard", "HundredthsOfInch", false);
            this.reportLayout.rbCSharp.IsChecked = StiSettings.GetBool("Wizard", "CSharp", true);
            this.reportLayout.rbVB.IsChecked = StiSettings.GetBool("Wizard", "VB", false);
        }

        #region Localize

        public void Localize()
        {

            this.Title = StiLocalization.Get("Wizards", "title");
            // Replace removes the '&' access-key markers from the localized button captions before
            // they are shown.
            this.buttonBack.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", "");
            this.btCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel").Replace("&", "");
            this.buttonFinish.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", "");
            this.buttonNext.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", "");

            this.headerDataSource.Title = StiLocalization.Get("Wizards", "DataSources");
            this.headerSelectColumns.Title = StiLocalization.Get("Wizards", "SelectColumns");
            this.headerColumnsOrder.Title = StiLocalization.Get("Wizards", "ColumnsOrder"); 
            this.headerSort.Title = StiLocalization.Get("Wizards", "Sort");
            this.headerFilters.Title = StiLocalization.Get("Wizards", "Filters");
            this.headerGroups.Title = StiLocalization.Get("Wizards", "Groups");
            this.headerTotals.Title = StiLocalization.Get("Wizards", "Totals");
            this.headerThemes.Title = StiLocalization.Get("Wizards", "Themes");
            this.headerLayout.Title = StiLocalization.Get("Wizards", "Layout");
            this.headerRelations.Title = StiLocalization.Get("PropertyMain", "Relations");

            this.headerDataSource.Description = StiLocalization.Get("Wizards", "infoDataSources");
            this.headerSelectColumns.Description = StiLocalization.Get("Wizards", "infoSelectColumns");
            this.headerColumnsOrder.Description = StiLocalization.Get("Wizards", "infoColumnsOrder");
            this.headerSort.Description = StiLocalization.Get("Wizards", "infoSort");
            this.headerFilters.Description = StiLocalization.Get("Wizards", "infoFilters");
            this.headerGroups.Description = StiLocalization.Get("Wizards", "infoGroups");
            this.headerTotals.Description = StiLocalization.Get("Wizards", "infoTotals");
            this.headerThemes.Description = StiLocalization.Get("Wizards", "infoThemes");
            this.headerLayout.Description = StiLocalization.Get("Wizards", "infoLayout");
        }
        #endregion

		#region UpdateTabs

		/// <summary>
		/// Enables only Next, and only when some node in the data-source tree is checked. Top-level
		/// nodes are tested here and deeper levels through CheckDataSource. Back and Finish stay
		/// disabled because this is the first step.
		/// </summary>
		private void UpdateDataSourceTab()
        {
            bool checkedAtDataSource = false;
            foreach (TreeViewItem anod in this.pnAvailableDataSources.treeViewDataSources.Items)
            {
                NodeTreeViewItem node = anod as NodeTreeViewItem;
                if (node != null && node.IsChecked)
                {
                    checkedAtDataSource = true;
                    break;
                }
                else if (anod.Items.Count > 0 && CheckDataSource(anod))
                {
                    checkedAtDataSource = true;
                    break;
                }
            }

            if (checkedAtDataSource)
            {
                buttonBack.IsEnabled = false;
                buttonNext.IsEnabled = true;
                buttonFinish.IsEnabled = false;
            }
            else
            {
                buttonBack.IsEnabled = false;
                buttonNext.IsEnabled = false;
                buttonFinish.IsEnabled = false;
            }
        }

        /// <summary>
        /// Depth-first search that returns true at the first checked NodeTreeViewItem found
        /// anywhere below parentNode.
        /// </summary>
        private bool CheckDataSource(TreeViewItem parentNode)
        {
            foreach (TreeViewItem item in parentNode.Items)
            {
                NodeTreeViewItem node = item as NodeTreeViewItem;
                if (node != null && node.IsChecked)
                {
                    return true;
                }
                else if (item.Items.Count > 0 && CheckDataSource(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables Next only when at least one column node, or one of its descendants found by
        /// GetStateCheckedAtItem, is checked; Back is always enabled on this step.
        /// </summary>
        private void UpdateSelectColumns()
        {
            bool itemAtSelectColumns = false;
            foreach (TreeViewItem anod in this.columnsSelection.treeViewColumns.Items)
            {
                NodeTreeViewItem node = anod as NodeTreeViewItem;
                if (node != null && node.IsChecked)
                {
                    itemAtSelectColumns = true;
                    break;
                }
                else if (GetStateCheckedAtItem(node.Items))
                {
                    itemAtSelectColumns = true;
                    break;
                }
            }

            if (itemAtSelectColumns)
            {
                buttonBack.IsEnabled = true;
                buttonNext.IsEnabled = true;
                buttonFinish.IsEnabled = false;
            }
            else
            {
                buttonBack.IsEnabled = true;
                buttonNext.IsEnabled = false;
                buttonFinish.IsEnabled = false;
            }
        }

        /// <summary>
        /// Rebinds the order list to the column tree only after the sources or columns changed, so
        /// a reordering made on an earlier visit is kept otherwise.
        /// </summary>
        private void UpdateColumsOrder()
        {
            if (UpdateDataSourceOrColumns)
            {
                this.columnsOrder.SelectedColumns = this.columnsSelection.treeViewColumns;
                UpdateDataSourceOrColumns = false;
            }
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;
        }

        /// <summary>
        /// Rebuilds the sort tabs only when the checked data sources changed since the last build,
        /// so repeat visits keep the sort pages as they are.
        /// </summary>
        private void UpdateSort()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;

            #region Cache

            if (!isDataSourceChanged) 
                return;
            
            #region Has the datasource been changed since the last opening tab?
            
            isDataSourceChanged = false;

            #endregion
            
            #region If you have changed the data source, update the state tab
            
            System.Windows.Controls.TabControl tControl;
            // Reuses the TabControl already in wpSort; otherwise the panel is cleared and a new
            // StiTabControl is added.
            if (wpSort.Children.Count != 0 && wpSort.Children[0] is System.Windows.Controls.TabControl)
            {
                tControl = wpSort.Children[0] as System.Windows.Controls.TabControl;
            }
            else
            {
                wpSort.Children.Clear();
                tControl = new StiTabControl();
                wpSort.Children.Add(tControl);
            }

            #endregion

            this.sorts.Clear();

            // Existing tabs are indexed by header, which is the data source name, so a source that
            // is still checked gets its old page back. Tabs for sources that are no longer checked
            // are dropped when the control is cleared.
            Hashtable settingsTap = new Hashtable();
            foreach (TabItem page in tControl.Items)
            {
                settingsTap[page.Header] = page;
            }
            tControl.Items.Clear();


            #region Gathering checked data sources
            StiDataSourcesCollection coll = this.pnAvailableDataSources.CheckedDataSources;
            if (coll != null)
            {
                foreach (StiDataSource dataSource in coll)
                {
                    // A Hashtable returns null for a missing key, so a newly checked source falls
                    // through to a new StiColumnsSort page.
                    TabItem dsTab = settingsTap[dataSource.Name] as TabItem;
                    if (dsTab == null)
                    {
                        StiColumnsSort StiColumnsSort = new StiColumnsSort();
                        StiColumnsSort.Margin = new Thickness(12, 0, 0, 0);
                        StiColumnsSort.DataSource = dataSource;
                        dsTab = new StiTabItem();
                        dsTab.Header = dataSource.Name;
                        dsTab.Content = StiColumnsSort;
                        this.sorts.Add(StiColumnsSort);
                    }
                    else
                    {
                        // A reused tab keeps its sort page, which is added to sorts again because
                        // sorts was cleared above.
                        this.sorts.Add((StiColumnsSort)dsTab.Content);
                    }

                    tControl.Items.Add(dsTab);
                }
            }
            #endregion

            settingsTap.Clear();

            #endregion


        }

        /// <summary>
        /// Rebuilds the filter tabs on every visit, with one tab per checked data source in check
        /// order. Pages are reused by source name, and new pages are seeded from the shared Filters
        /// collection.
        /// </summary>
        private void UpdateFilters()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;

            
           #region Cache

            this.filters.Clear();
            Hashtable settingsTap = new Hashtable();
            foreach (TabItem page in this.tabControlFilters.Items)
            {
                settingsTap[page.Header] = page;
            }

            this.tabControlFilters.Items.Clear();

            var coll = this.pnAvailableDataSources.CheckedDataSources;
            if (coll != null)
            {
                foreach (StiDataSource dataSource in coll)
                {
                    TabItem dsTab = settingsTap[dataSource.Name] as TabItem;
                    if (dsTab == null)
                    {
                        StiColumnsFilters StiColumnsFilters = new StiColumnsFilters();
                        StiColumnsFilters.Margin = new Thickness(12, 0, 0, 0);
                        StiColumnsFilters.DataSource = dataSource;
                        StiColumnsFilters.BuildFilters(this.Filters);

                        dsTab = new StiTabItem();
                        dsTab.Header = dataSource.Name;
                        dsTab.Content = StiColumnsFilters;
                    }
                    // Both new and reused pages go into the filters list, so it always matches the
                    // tabs in tabControlFilters.
                    this.filters.Add((StiColumnsFilters)dsTab.Content);

                    this.tabControlFilters.Items.Add(dsTab);
                }
            }
            if (this.tabControlFilters.Items.Count > 0)
            {
				this.tabControlFilters.SelectedIndex = 0; // Reset to the first tab
            }
            settingsTap.Clear();
            #endregion

          
        }

        /// <summary>
        /// Rebuilds the group tabs on every visit, with one tab per checked source, reusing
        /// existing pages by source name. A new page is built from the wizard's report rather than
        /// from a single source.
        /// </summary>
        private void UpdateGroup()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;

           #region Cache

            Hashtable settingsTap = new Hashtable();
            foreach (TabItem page in tabControlGroups.Items)
            {
                settingsTap[page.Header] = page;
            }


            tabControlGroups.Items.Clear();

            #region Receive checked data sources

            StiDataSourcesCollection coll = this.pnAvailableDataSources.CheckedDataSources;
            if (coll != null)
            {

                foreach (StiDataSource dataSource in coll)
                {
                    TabItem dsTab = settingsTap[dataSource.Name] as TabItem;
                    if (dsTab == null)
                    {
                        StiColumnsGroup StiColumnsGroup = new StiColumnsGroup();
                        StiColumnsGroup.Margin = new Thickness(12, 0, 0, 0);
                        StiColumnsGroup.Build(this.report);

                        dsTab = new StiTabItem();
                        dsTab.Header = dataSource.Name;
                        dsTab.Content = StiColumnsGroup;
                    }

                    tabControlGroups.Items.Add(dsTab);
                }
            }
            #endregion

            settingsTap.Clear();

            if (tabControlGroups.Items.Count > 0)
            {
                this.tabControlGroups.SelectedIndex = 0; // Reset to the first tab
            }

            #endregion
             

        }
                
        /// <summary>
        /// With two or more checked sources, each source after the first gets a tab relating it to
        /// the source checked just before it. For A, B and C this gives tab B with parent A and tab
        /// C with parent B.
        /// </summary>
        private void UpdateRelation()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;

            if (this.pnAvailableDataSources.CheckedDataSources != null && this.pnAvailableDataSources.CheckedDataSources.Count > 1)
            {
                #region Cache
                this.relations.Clear();
                Hashtable settingsTap = new Hashtable();
                foreach (TabItem page in this.tabControlRelation.Items)
                {
                    settingsTap[page.Header] = page;
                }

                this.tabControlRelation.Items.Clear();

                StiDataSource parentDataSource = null;
                int index = 0;
                foreach (StiDataSource dataSource in this.pnAvailableDataSources.CheckedDataSources)
                {
                    if (index != 0)
                    {
                        TabItem dsTab = settingsTap[dataSource.Name] as TabItem;
                        // A cached tab is reused only if its stored parent is still the previous
                        // source. If the order becomes A, C, B, the cached C tab had parent B but
                        // now needs parent A, so it is rebuilt.
                        if (dsTab != null && dsTab.Tag != (object)parentDataSource)
                        {
                            dsTab = null;
                        }
                        if (dsTab == null)
                        {
                            dsTab = new StiTabItem();
                            dsTab.Header = dataSource.Name;
                            dsTab.Tag = parentDataSource;
                            StiColumnsRelation StiColumnsRelation = new StiColumnsRelation(this, this.report, dataSource, parentDataSource);
                            StiColumnsRelation.Margin = new Thickness(12, 0, 0, 0);
                            dsTab.Content = StiColumnsRelation;
                        }
                        this.relations.Add((StiColumnsRelation)dsTab.Content);

                        this.tabControlRelation.Items.Add(dsTab);
                    }
                    // The current source becomes the parent for the next one in the loop.
                    parentDataSource = dataSource;
                    index++;
                }

                settingsTap.Clear();

                #endregion

                if (this.tabControlRelation.Items.Count > 0)
                {
                    this.tabControlRelation.SelectedIndex = 0;
                }
            }
            else
            {
                // With fewer than two sources there is nothing to relate, so the step is skipped
                // in the direction of travel, chosen by which button has focus. The Back branch
                // re-enters Wizard_SelectedIndexChanged to show Groups; the Next branch only moves
                // selectedIndex to Totals and sets lockState.
                if (this.buttonNext.IsFocused)
                {
                    lockState = true;
                    selectedIndex = TabIndexTotals;
                }
                else if (this.buttonBack.IsFocused)
                {
                    lockState = true;
                    selectedIndex = TabIndexGroup;
                    this.Wizard_SelectedIndexChanged();
                }
            }
        }

        /// <summary>
        /// Builds one totals tab for each grouped data source. A source counts as grouped when its
        /// node in a group tree is checked or partly checked, and the node's Tag supplies the
        /// source. Pages for sources still grouped come back from cacheTotals, and pages for
        /// sources no longer grouped are discarded.
        /// </summary>
        private void UpdateTotals()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = false;

            #region Cache

            // The current totals pages are cached by source before the tabs are cleared, so
            // settings survive the rebuild. Each cached page is detached from its old tab and is
            // given to one new tab only.
            if (this.tabControlTotals.Items.Count > 0)
            {
                foreach (TabItem item in this.tabControlTotals.Items)
                {
                    StiColumnsTotals StiColumnsTotals = (StiColumnsTotals)item.Content;
                    this.cacheTotals[StiColumnsTotals.DataSource] = StiColumnsTotals;
                    // Clearing Content detaches the page from its old tab, which lets a new tab
                    // take it as content below.
                    item.Content = null;

                }
            }

            this.totals.Clear();

            this.tabControlTotals.Items.Clear();

            foreach (TabItem page in this.tabControlGroups.Items)
                
            {
                StiColumnsGroup tt = (StiColumnsGroup)page.Content;
                int index = 0;
                foreach (NodeTreeViewItem node in tt.treeViewColumnsGroup.Items)
                {
                    // IsChecked != false also accepts null, so a partly checked node still gets a
                    // totals tab.
                    if (node.GetCheckBox().IsChecked != false)
                    {
                        StiColumnsTotals StiColumnsTotals = null;
                        StiDataSource dataSource = (StiDataSource)node.Tag;
                        if (this.cacheTotals.ContainsKey(dataSource))
                        {
                            StiColumnsTotals = this.cacheTotals[dataSource];
                            // Removing the entry means each cached page goes to one new tab only,
                            // even if the same source appears again.
                            this.cacheTotals.Remove(dataSource);
                        }
                        else
                        {
                            StiColumnsTotals = new StiColumnsTotals();
                            StiColumnsTotals.DataSource = dataSource;
                            StiColumnsTotals.TvNodes = tt.treeViewColumnsGroup;
                        }
                        StiTabItem newpage = new StiTabItem();
                        newpage.Header = dataSource.Name;
                        newpage.Content = StiColumnsTotals;
                        this.tabControlTotals.Items.Add(newpage);
                        index++;
                    }
                }
            }
            // Anything left in the cache belongs to sources no longer grouped, and it is dropped
            // here.
            this.cacheTotals.Clear(); 

            if (this.tabControlTotals.Items.Count > 0)
            {
                this.tabControlTotals.SelectedIndex = 0; // Reset to the first tab

            }
            #endregion

        }

        /// <summary>
        /// Themes is the first step where Finish is enabled; Next stays on so Layout can still be
        /// reached.
        /// </summary>
        private void UpdateThemes()
        {
            buttonBack.IsEnabled = true;
            buttonNext.IsEnabled = true;
            buttonFinish.IsEnabled = true;
        }

        /// <summary>
        /// Layout is the last step, so Next is disabled and only Back and Finish remain.
        /// </summary>
        private void UpdateTabLayout()
        {
            this.buttonBack.IsEnabled = true;
            this.buttonNext.IsEnabled = false;
            this.buttonFinish.IsEnabled = true;
        }
        #endregion

        #region Builder methods

        private void BuildDataSources()
        {
            pnAvailableDataSources.Build();
        }
        
        /// <summary>
        /// When converted is true, value is first converted from hundredths of an inch into the
        /// page unit. It is then passed with the page grid size and the report's align-to-grid
        /// setting to StiAlignValue.AlignToMaxGrid.
        /// </summary>
        private double AlignToMaxGrid(StiPage page, double value, bool converted)
        {
            if (converted)
            {
                value = page.Unit.ConvertFromHInches(value);
            }

            return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Works the same way as AlignToMaxGrid, but ends with StiAlignValue.AlignToGrid.
        /// </summary>
        private double AlignToGrid(StiPage page, double value, bool converted)
        {
            if (converted)
            {
                value = page.Unit.ConvertFromHInches(value);
            }

            return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Recursive search over a node collection that returns true at the first checked
        /// NodeTreeViewItem at any depth. Items that are not NodeTreeViewItem are skipped along
        /// with their children.
        /// </summary>
        private bool GetStateCheckedAtItem(ItemCollection item)
        {
            foreach (TreeViewItem anod in item)
            {
                NodeTreeViewItem node = anod as NodeTreeViewItem;
                if (node != null)
                {
                    if (node.IsChecked)
                    {
                        return true;
                    }
                    else if (node.Items.Count > 0 && GetStateCheckedAtItem(node.Items))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion 

        #region Methods
        /// <summary>
        /// Shows only the given step Grid and collapses every other child of Wizard. Each child is
        /// cast to Grid in the loop.
        /// </summary>
        private void SetTabsEnabled(Grid tab)
        {
            foreach (Grid existTab in this.Wizard.Children)
            {
                if (existTab == tab)
                {
                    existTab.Visibility = Visibility.Visible;
                }
                else
                {
                    existTab.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Reads the caption from a header built as a StackPanel whose second child is the
        /// TextBlock. It returns null if the item, the panel or that TextBlock is missing, and it
        /// expects the panel to hold at least two children.
        /// </summary>
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return null;
            StackPanel stack = item.Header as StackPanel;
            if (stack == null) return null;
            TextBlock tb = stack.Children[1] as TextBlock;
            if (tb == null) return null;
            return tb.Text;
        }

        /// <summary>
        /// Updates state tab control
        /// </summary>
        public void UpdateWizardState()
        {
            // Uses the full count of Wizard.Children for the last-step test, so the optional
            // Relations step is still counted.
            if (selectedIndex == 0)
                buttonBack.IsEnabled = false;
            else
                buttonBack.IsEnabled = true;

            if (selectedIndex == (this.Wizard.Children.Count - 1))
            {
                buttonNext.IsEnabled = false;
                buttonFinish.IsEnabled = true;
                buttonFinish.Focus();
            }
            else
            {
                buttonNext.IsEnabled = true;
                buttonFinish.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clears the UpdateColumnsOrder flag as the user leaves the Columns Order step with Back
        /// or Next.
        /// </summary>
        private void UpdateStateColumnsOrder()
        {
            if (this.selectedIndex == TabIndexOrder && this.UpdateColumnsOrder)
            {
                this.UpdateColumnsOrder = false;
            }
        }
        #endregion

        #region Events
        private void Wizard_SelectedIndexChanged()
        {
            // Any call that is not preceded by setting lockState returns here without changing the
            // view.
            if (this.lockState)
            {
              this.lockState = false;  
            }
            else
            {
                return;
            }

            this.wpDataSource.Visibility = Visibility.Collapsed;
            this.wpSelectColumns.Visibility = Visibility.Collapsed;
            this.wpColumsOrder.Visibility = Visibility.Collapsed;
            this.wpSort.Visibility = Visibility.Collapsed;
            this.wpFilters.Visibility = Visibility.Collapsed;
            this.wpGroups.Visibility = Visibility.Collapsed;
            this.wpRelation.Visibility = Visibility.Collapsed;
            this.wpTotals.Visibility = Visibility.Collapsed;
            this.wpThemes.Visibility = Visibility.Collapsed;
            this.wpLayout.Visibility = Visibility.Collapsed;

            (this.Wizard.Children[selectedIndex] as Grid).Visibility = Visibility.Visible;

            // Marks the header boxes as done (null), current (true) or not reached (false). For
            // selectedIndex 2 the loop gives null, null, true, and the rest false. panelHeaders is
            // expected to hold at least ten WizardHeaderCheckBox children.
            bool?[] checkeds = new bool?[] { false, false, false, false, false, false, false, false, false, false };
            for (int index = 0; index < selectedIndex + 1; index++)
            {
                checkeds[index] = true;
                if (index > 0)
                    checkeds[index - 1] = null;
            }

            for (int index = 0; index < 10; index++)
            {   
                ((WizardHeaderCheckBox)this.panelHeaders.Children[index]).IsChecked = checkeds[index];
            }

            if (selectedIndex == TabIndexDataSource)
            {
               UpdateDataSourceTab();
               SetTabsEnabled(wpDataSource);
            }
            else if (selectedIndex == TabIndexColumns)
            {
                // The column tree is refilled from the checked sources on each visit, before
                // UpdateSelectColumns reads its check state.
                this.columnsSelection.SetCheckedDataSources(this.pnAvailableDataSources.CheckedDataSources);
                UpdateSelectColumns();
                SetTabsEnabled(wpSelectColumns);
            }
            else if (selectedIndex == TabIndexOrder)
            {
                UpdateColumsOrder();
                SetTabsEnabled(wpColumsOrder);
            }
            else if (selectedIndex == TabIndexSort)
            {
                UpdateSort();
                SetTabsEnabled(wpSort);
            }
            else if (selectedIndex == TabIndexFilters)
            {
                UpdateFilters();
                SetTabsEnabled(wpFilters);
            }
            else if (selectedIndex == TabIndexGroup)
            {
                UpdateGroup();
                SetTabsEnabled(wpGroups);
            }
            else if (selectedIndex == TabIndexRelation)
            {
                UpdateRelation();
                SetTabsEnabled(wpRelation);
            }
            else if (selectedIndex == TabIndexTotals)
            {
                UpdateTotals();
                SetTabsEnabled(wpTotals);
            }
            else if (selectedIndex == TabIndexThemes)
            {
                UpdateThemes();
                SetTabsEnabled(wpThemes);
            }
            else if (selectedIndex == TabIndexLayout)
            {
                UpdateTabLayout();
                SetTabsEnabled(wpLayout);
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so this setup runs once even if Loaded is raised again.
            this.Loaded -= OnWindowLoaded;            

            this.buttonBack.IsEnabled = false;
            this.buttonNext.IsEnabled = false;
            this.buttonFinish.IsEnabled = false;

            // The call changes nothing unless lockState was set, so the next line shows the
            // data-source page directly.
            this.Wizard_SelectedIndexChanged();
            SetTabsEnabled(this.wpDataSource);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Writes the six unit and language choices under the same "Wizard" keys the
            // constructor reads, so the next wizard opens with them.
            StiSettings.Load();
            StiSettings.Set("Wizard", "Centimetres", this.reportLayout.rbCentimetres.IsChecked);
            StiSettings.Set("Wizard", "Millimeters", this.reportLayout.rbMillimeters.IsChecked);
            StiSettings.Set("Wizard", "Inch", this.reportLayout.rbInch.IsChecked);
            StiSettings.Set("Wizard", "HundredthsOfInch", this.reportLayout.rbHundredthsOfInch.IsChecked);
            StiSettings.Set("Wizard", "CSharp", this.reportLayout.rbCSharp.IsChecked);
            StiSettings.Set("Wizard", "VB", this.reportLayout.rbVB.IsChecked);
            StiSettings.Save();
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// A change in the source selection updates the first step's buttons and marks both the
        /// column order and the sort tabs for rebuilding.
        /// </summary>
        private void pnAvailableDataSources_AfterChecked(object sender, RoutedEventArgs e)
        {
            this.UpdateDataSourceTab();
            this.UpdateDataSourceOrColumns = true;
            this.isDataSourceChanged = true;
        }

        private void columnsSelection_AfterChecked(TreeViewItem nodee)
        {
            this.UpdateSelectColumns();
            this.UpdateDataSourceOrColumns = true;
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            this.UpdateStateColumnsOrder();
            if (selectedIndex > 0)
            {
                this.lockState = true;
                selectedIndex--;

                // Moving back onto Relations while its header is collapsed steps back one more, to
                // Groups.
                if (this.selectedIndex == this.TabIndexRelation)
                {
                    if (this.headerRelations.Visibility == System.Windows.Visibility.Collapsed)
                    {
                        selectedIndex--;
                    }
                }
                this.Wizard_SelectedIndexChanged();
            }
        }

        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            this.UpdateStateColumnsOrder();

            if (selectedIndex < (this.Wizard.Children.Count - 1))
            {
                this.lockState = true;

                // The data-source step decides whether the Relations step is used. When it is
                // hidden, the Totals, Themes and Layout headers are numbered 7 to 9 instead of 8
                // to 10 so the numbering has no gap.
                if (this.selectedIndex == this.TabIndexDataSource)
                {
                    if (this.pnAvailableDataSources != null && this.pnAvailableDataSources.CheckedDataSources != null && this.pnAvailableDataSources.CheckedDataSources.Count > 1)
                    {
                        this.headerRelations.Visibility = Visibility.Visible;
                        this.headerTotals.Number = "8";
                        this.headerThemes.Number = "9";
                        this.headerLayout.Number = "10";
                    }
                    else
                    {
                        this.headerRelations.Visibility = Visibility.Collapsed;
                        this.headerTotals.Number = "7";
                        this.headerThemes.Number = "8";
                        this.headerLayout.Number = "9";
                    }
                }

                selectedIndex++;

                // Moving forward onto Relations while its header is collapsed steps on one more.
                // For example, with one source checked, Next on Groups (5) goes to 6 and then to
                // Totals (7).
                if (this.selectedIndex == this.TabIndexRelation)
                {
                    if (this.headerRelations.Visibility == System.Windows.Visibility.Collapsed)
                    {
                        selectedIndex++;
                    }
                }
                this.Wizard_SelectedIndexChanged();                
            }
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void StiStandardReportWizardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Only marks that the order changed; UpdateStateColumnsOrder clears the flag when the user
        /// leaves that step.
        /// </summary>
        private void columnsOrder_AfterChangesItemPosition(object sender, RoutedEventArgs e)
        {
            this.UpdateColumnsOrder = true;
        }
        #endregion
    }
}
