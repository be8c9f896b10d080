using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Design.Images;
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    /// <summary>
    /// The series tab of the advanced chart form (written from the form, in the style of its chart tab's constant lines):
    /// the chart's series in a tree kept index-parallel with Chart.Series, a toolbar that adds a series of a type the
    /// chart's area takes (a menu of them), removes and moves the selected one; the selected series is edited in the
    /// form's property grid, its filters and conditions on the tabs beside the tree, which SaveFilters and SaveConditions
    /// write back to it.
    /// </summary>
    public class StiCloudSeriesControl : UserControl
    {
        #region Fields
        private readonly StiCloudChartForm chartWindow;
        private StiSeries editedSeries;

        internal StiTreeView tvChartSeries;
        private StiToolBar toolBarSeries;
        private StiToolButton buttonAddSeries;
        private StiToolButton buttonRemoveSeries;
        private StiToolButton buttonMoveUpSeries;
        private StiToolButton buttonMoveDownSeries;
        private ContextMenuStrip menuSeriesTypes;
        private TabControl tabSeries;
        private TabPage pageFilters;
        private TabPage pageConditions;
        private StiCloudChartFiltersCollectionControl filtersControl;
        private StiCloudChartConditionsCollectionControl conditionsControl;
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.tvChartSeries = new StiTreeView { Dock = DockStyle.Top, Height = StiScaleUI.I(160), HideSelection = false };
            this.buttonAddSeries = new StiToolButton();
            this.buttonRemoveSeries = new StiToolButton();
            this.buttonMoveUpSeries = new StiToolButton();
            this.buttonMoveDownSeries = new StiToolButton();
            this.toolBarSeries = new StiToolBar { Dock = DockStyle.Top };
            this.toolBarSeries.Controls.AddRange(new Control[] { this.buttonMoveDownSeries, this.buttonMoveUpSeries, this.buttonRemoveSeries, this.buttonAddSeries });
            foreach (Control button in this.toolBarSeries.Controls) button.Dock = DockStyle.Left;
            this.menuSeriesTypes = new ContextMenuStrip();

            this.filtersControl = new StiCloudChartFiltersCollectionControl { Dock = DockStyle.Fill };
            this.conditionsControl = new StiCloudChartConditionsCollectionControl { Dock = DockStyle.Fill };
            this.pageFilters = new TabPage();
            this.pageFilters.Controls.Add(this.filtersControl);
            this.pageConditions = new TabPage();
            this.pageConditions.Controls.Add(this.conditionsControl);
            this.tabSeries = new TabControl { Dock = DockStyle.Fill };
            this.tabSeries.TabPages.AddRange(new[] { this.pageFilters, this.pageConditions });

            this.Controls.Add(this.tabSeries);
            this.Controls.Add(this.tvChartSeries);
            this.Controls.Add(this.toolBarSeries);

            this.tvChartSeries.AfterSelect += this.TreeViewSeries_AfterSelect;
            this.buttonAddSeries.Click += (sender, e) => this.menuSeriesTypes.Show(this.buttonAddSeries, 0, this.buttonAddSeries.Height);
            this.buttonRemoveSeries.Click += this.ButtonRemoveSeries_Click;
            this.buttonMoveUpSeries.Click += (sender, e) => this.MoveSeries(-1);
            this.buttonMoveDownSeries.Click += (sender, e) => this.MoveSeries(1);
        }

        private void Localize()
        {
            this.buttonAddSeries.Text = StiLocalization.Get("Chart", "AddSeries");
            this.pageFilters.Text = StiLocalization.Get("PropertyMain", "Filters");
            this.pageConditions.Text = StiLocalization.Get("PropertyMain", "Conditions");
        }

        private void DoScaling()
        {
            this.buttonAddSeries.Image = StiReportDesignImages.Charts.SeriesNew(StiImageSize.Small, true);
            this.buttonRemoveSeries.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
            this.buttonMoveUpSeries.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small, true);
            this.buttonMoveDownSeries.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small, true);
        }

        /// <summary>
        /// The menu of Add: the series types the chart's area takes, each by its localized name.
        /// </summary>
        private void BuildSeriesTypesMenu()
        {
            this.menuSeriesTypes.Items.Clear();
            var area = this.chartWindow.Chart.Area;
            if (area == null) return;

            foreach (var type in area.GetSeriesTypes())
            {
                var series = StiActivator.CreateObject(type) as StiSeries;
                if (series == null) continue;

                var item = new ToolStripMenuItem(series.ServiceName) { Tag = type };
                item.Click += this.MenuItemSeriesType_Click;
                this.menuSeriesTypes.Items.Add(item);
            }
        }

        private void BuildSeries()
        {
            this.tvChartSeries.Nodes.Clear();
            foreach (StiSeries series in this.chartWindow.Chart.Series)
                this.tvChartSeries.Nodes.Add(new TreeNode(series.ToString()) { Tag = series });

            // Selecting the first node raises AfterSelect, which fills the grid, the filters and the conditions.
            if (this.tvChartSeries.Nodes.Count > 0)
                this.tvChartSeries.SelectedNode = this.tvChartSeries.Nodes[0];
            else
                this.SelectSeries(null);

            UpdateStateSeries();
        }

        /// <summary>
        /// Shows the series in the property grid and its filters and conditions on the tabs; the ones of the series
        /// edited before are written back to it first.
        /// </summary>
        private void SelectSeries(StiSeries series)
        {
            SaveFilters();
            SaveConditions();

            this.editedSeries = series;
            this.chartWindow.PropertyGrid.SelectedObject = series;

            this.filtersControl.Clean();
            this.conditionsControl.Clean();
            this.tabSeries.Enabled = series != null;
            if (series == null) return;

            this.filtersControl.Init(series.Filters, series);
            this.conditionsControl.Init(series.Conditions, series);
        }

        /// <summary>
        /// Move up is disabled on the first node and move down on the last one; remove needs a selected node.
        /// </summary>
        private void UpdateStateSeries()
        {
            var index = this.tvChartSeries.SelectedNode != null ? this.tvChartSeries.Nodes.IndexOf(this.tvChartSeries.SelectedNode) : -1;
            this.buttonRemoveSeries.Enabled = index >= 0;
            this.buttonMoveUpSeries.Enabled = index > 0;
            this.buttonMoveDownSeries.Enabled = index >= 0 && index < this.tvChartSeries.Nodes.Count - 1;
        }

        /// <summary>
        /// Moves the selected series by the step in the tree and in Chart.Series alike.
        /// </summary>
        private void MoveSeries(int step)
        {
            var node = this.tvChartSeries.SelectedNode;
            if (node == null) return;

            var index = this.tvChartSeries.Nodes.IndexOf(node);
            var newIndex = index + step;
            if (newIndex < 0 || newIndex >= this.tvChartSeries.Nodes.Count) return;

            var series = (StiSeries)node.Tag;
            this.tvChartSeries.Nodes.RemoveAt(index);
            this.chartWindow.Chart.Series.RemoveAt(index);
            this.tvChartSeries.Nodes.Insert(newIndex, node);
            this.chartWindow.Chart.Series.Insert(newIndex, series);
            this.tvChartSeries.SelectedNode = node;

            this.chartWindow.UpdateSample();
            UpdateStateSeries();
        }

        /// <summary>
        /// Writes the rows of the filters tab to the series they were read from.
        /// </summary>
        internal void SaveFilters()
        {
            if (this.editedSeries != null)
                this.filtersControl.AddFilters();
        }

        /// <summary>
        /// Writes the rows of the conditions tab to the series they were read from.
        /// </summary>
        internal void SaveConditions()
        {
            if (this.editedSeries != null)
                this.conditionsControl.AddConditions();
        }

        /// <summary>
        /// The series tab shows the sample over the whole right part, as the chart tab's first pages do, and the
        /// selected series again in the property grid.
        /// </summary>
        internal void CheckSamplePosition()
        {
            this.chartWindow.UpdateSamplePosition(0, 0, 2, 2, true, true);
            this.chartWindow.PropertyGrid.SelectedObject = this.editedSeries;
        }

        /// <summary>
        /// Releases the menu of series types when the form closes.
        /// </summary>
        internal void Collect()
        {
            this.menuSeriesTypes.Dispose();
        }
        #endregion

        #region Handlers
        private void TreeViewSeries_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectSeries(e.Node?.Tag as StiSeries);
            UpdateStateSeries();
        }

        private void MenuItemSeriesType_Click(object sender, EventArgs e)
        {
            var series = (StiSeries)StiActivator.CreateObject((Type)((ToolStripMenuItem)sender).Tag);
            this.chartWindow.Chart.Series.Add(series);

            var node = new TreeNode(series.ToString()) { Tag = series };
            this.tvChartSeries.Nodes.Add(node);
            this.tvChartSeries.SelectedNode = node;

            this.chartWindow.UpdateSample();
            UpdateStateSeries();
        }

        private void ButtonRemoveSeries_Click(object sender, EventArgs e)
        {
            var node = this.tvChartSeries.SelectedNode;
            if (node == null) return;

            // The removed series' rows are not written back.
            this.editedSeries = null;

            var index = this.tvChartSeries.Nodes.IndexOf(node);
            this.chartWindow.Chart.Series.Remove((StiSeries)node.Tag);
            this.tvChartSeries.Nodes.Remove(node);

            // The node after the removed one is selected, else the one before it.
            if (this.tvChartSeries.Nodes.Count > 0)
                this.tvChartSeries.SelectedNode = this.tvChartSeries.Nodes[Math.Min(index, this.tvChartSeries.Nodes.Count - 1)];
            else
                SelectSeries(null);

            this.chartWindow.UpdateSample();
            UpdateStateSeries();
        }
        #endregion

        #region Constructors
        public StiCloudSeriesControl(StiCloudChartForm chartWindow)
        {
            this.chartWindow = chartWindow;
            InitializeComponent();
            Localize();
            DoScaling();

            BuildSeriesTypesMenu();
            BuildSeries();
        }
        #endregion
    }
}
