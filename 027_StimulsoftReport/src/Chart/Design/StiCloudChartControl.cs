/*
 * Shows chart settings in a tabbed panel and points the owning form's property grid at one part of
 * the chart per tab: common settings, legend, title, table, or the selected constant line or
 * strip. A tab change runs TabControl_SelectedIndexChanged, which picks the grid object and then
 * calls CheckSamplePosition; that method moves the preview sample and calls the tab handler again,
 * with a lock flag so the pair runs only once. The constant-line and strip trees are filled the
 * first time their tab opens. After that, the add, remove and move handlers keep each tree's node
 * order equal to the chart collection's order, index for index. CheckStateTabItem hides tabs that
 * the first series' type does not use.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Chart.Design
{
	#region StiCloudChartControl
	/// <summary>
	/// Represents the control which allows to show chart properties.
	/// </summary>
	[ToolboxItem(false)]
	public class StiCloudChartControl : UserControl, IStiVisualThemeControl
    {
        #region Constructor

        /// <summary>
		/// Creates a new instance of the StiCloudChartControl class.
		/// </summary>
        public StiCloudChartControl(StiCloudChartForm chartWindow)
        {
            // Child controls must exist before anything below touches pages, buttons or trees.
            InitializeComponent();
            
            // When DesignMode reports true, the control keeps no form reference and gets no
            // localization or scaling. Any later call that uses chartWindow would then have no
            // form to work with.
            if (DesignMode) return;
            
            this.chartWindow = chartWindow;
            
            this.Localize();
            this.DoScaling();

            // Calling the handler directly fills the grid with the Common settings even if setting
            // SelectedIndex raises no change event, for example when the index is already 0.
            this.TabControl.SelectedIndex = 0;
            TabControl_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Implements IStiVisualThemeControl with an empty body, so this control does not react to
        /// theme changes unless a subclass overrides it.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
        }

        #endregion

        /// <summary>
        /// Reads each tab caption, button tooltip and button text from StiLocalization, using a
        /// category and a key.
        /// </summary>
        private void Localize()
        {
            pageCommon.Text = StiLocalization.Get("Chart", "Common");
            pageLegend.Text = StiLocalization.Get("Chart", "Legend");
            pageConstantLines.Text = StiLocalization.Get("PropertyMain", "ConstantLines");
            pageStrips.Text = StiLocalization.Get("PropertyMain", "Strips");
            pageTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            pageTable.Text = StiLocalization.Get("PropertyMain", "Table");

            buttonAddConstantLines.Tooltip = StiLocalization.Get("Chart", "AddStrip");
            buttonMoveUpConstantLines.Tooltip = StiLocalization.Get("Chart", "MoveStripUp");
            buttonMoveDownConstantLines.Tooltip = StiLocalization.Get("Chart", "MoveStripDown");

            buttonAddStrips.Tooltip = StiLocalization.Get("Chart", "AddStrip");
            buttonMoveUpStrips.Tooltip = StiLocalization.Get("Chart", "MoveStripUp");
            buttonMoveDownStrips.Tooltip= StiLocalization.Get("Chart", "MoveStripDown");

            // The two Add buttons also get visible text, while the move buttons show only images.
            buttonAddConstantLines.Text = StiLocalization.Get("Chart", "AddConstantLine");
            buttonAddStrips.Text = StiLocalization.Get("Chart", "AddStrip");
        }

        #region Private methods

        /// <summary>
        /// Applies scaled sizes and images after InitializeComponent, replacing the fixed
        /// design-time values.
        /// </summary>
        private void DoScaling()
        {
            // The title column width and the right dock padding get the same scaled value of 110,
            // so the page area leaves room for the title column.
            TabControl.DockPadding.Right = TabControl.TitleWidth = StiScaleUI.XXI(110);
            
            pageCommon.Image = StiReportDesignImages.Tasks.ChartCommon();
            pageConstantLines.Image = StiReportDesignImages.Tasks.ChartConstantLines();
            pageLegend.Image = StiReportDesignImages.Tasks.ChartLegend();
            pageStrips.Image = StiReportDesignImages.Tasks.ChartStrips();
            pageTable.Image = StiReportDesignImages.Tasks.ChartTable();
            pageTitle.Image = StiReportDesignImages.Tasks.ChartTitle();

            buttonMoveUpConstantLines.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small);
            buttonMoveDownConstantLines.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small);
            buttonMoveUpStrips.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small);
            buttonMoveDownStrips.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small);

            // Both trees use the shared default item height so their rows match the other lists.
            tvChartConstantLines.ItemHeight = StiUX.DefaultItemHeight;
            tvChartStrips.ItemHeight = StiUX.DefaultItemHeight;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-entry guard: CheckSamplePosition calls the tab handler, and the tab handler calls
        /// CheckSamplePosition. Trace: a tab change runs the handler, then CheckSamplePosition sets
        /// the flag and calls the handler again; that inner call returns at once, and the flag is
        /// then cleared.
        /// </summary>
        bool LockCheckSamplePosition;

        /// <summary>
        /// Moves the preview sample to suit the current tab, then runs the tab handler once more
        /// with the lock set.
        /// </summary>
        internal void CheckSamplePosition()
        {
            if (LockCheckSamplePosition) return;
            LockCheckSamplePosition = true;

            // The constant-lines and strips tabs put all four positions at Center. Every other tab
            // uses Left, Left, Right, Right. The trailing arguments are the same in both calls.
            if (TabControl.SelectedTab == pageConstantLines || TabControl.SelectedTab == pageStrips)
                chartWindow.UpdateSamplePosition(StiPositionInSample.Center, StiPositionInSample.Center, StiPositionInSample.Center, StiPositionInSample.Center, true, true, false, 0);
			else
                chartWindow.UpdateSamplePosition(StiPositionInSample.Left, StiPositionInSample.Left, StiPositionInSample.Right, StiPositionInSample.Right, true, true, false, 0);

            TabControl_SelectedIndexChanged(null, null);

            LockCheckSamplePosition = false;
        }

        /// <summary>
        /// Decides tab visibility from the type of series[0] only. An empty series collection
        /// leaves every tab as it was.
        /// </summary>
        internal void CheckStateTabItem()
        {
            StiSeriesCollection series = chartWindow.Chart.Series;
            if (series.Count == 0) return;

            // Pictorial, treemap, sunburst, polar, polar stacked and sankey series hide the table,
            // strips and constant-lines tabs.
            if (series[0] is IStiPictorialSeries || series[0] is IStiTreemapSeries || series[0] is IStiSunburstSeries ||
                series[0] is IStiPolarSeries || series[0] is IStiPolarStackedSeries || series[0] is IStiSankeySeries)
            {
                pageTable.Invisible = true;
                pageStrips.Invisible = true;
                pageConstantLines.Invisible = true;
            }
            else if (series[0] is IStiBoxAndWhiskerSeries || series[0].Chart.Area is StiAxisArea3D)
            {
                pageTable.Invisible = true;
            }
            else
            {
                pageTable.Invisible = false;
                pageStrips.Invisible = false;
                pageConstantLines.Invisible = false;
            }

            // The legend tab is hidden only for sankey series. If that hidden tab is the current
            // one, the selection falls back to index 0, which is Common.
            pageLegend.Invisible = series[0] is IStiSankeySeries;
            if (pageLegend.Invisible && TabControl.SelectedTab == pageLegend)
                TabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Sender and e are never read, which is why the constructor and CheckSamplePosition pass
        /// nulls.
        /// </summary>
        internal void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabControl.SelectedTab == pageCommon)
            {
                // A new StiChartCommon wrapper around the chart is created each time this tab is
                // shown.
                chartWindow.PropertyGrid.SelectedObject = new StiChartCommon(chartWindow.Chart); 
            }
            else if (TabControl.SelectedTab == pageLegend)
            {
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Legend; 
            }
            else if (TabControl.SelectedTab == pageConstantLines)
            {
                // On the first visit, the tree is built and its first node is selected, or the
                // grid is cleared when the list is empty. On later visits, the grid shows the Tag
                // of the current node, or null when no node is selected.
                if (!isConstantLinesBuild)
                {
                    isConstantLinesBuild = true;
                    this.BuildConstantLines();
                    this.UpdateStateConstantLines();
                }
                else
                    chartWindow.PropertyGrid.SelectedObject = tvChartConstantLines.SelectedNode != null ? tvChartConstantLines.SelectedNode.Tag : null;
            }
            else if (TabControl.SelectedTab == pageStrips)
            {
                if (!isStripsBuild)
                {
                    isStripsBuild = true;
                    this.BuildStrips();
                    this.UpdateStateStrips();
                }
                else
                    chartWindow.PropertyGrid.SelectedObject = tvChartStrips.SelectedNode != null ? tvChartStrips.SelectedNode.Tag : null;
            }
            else if (TabControl.SelectedTab == pageTitle)
            {
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Title;
            }
            else if (TabControl.SelectedTab == pageTable)
            {
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Table;
            }
            // Runs last so the sample position matches the tab that was just handled.
            this.CheckSamplePosition();
        }

        #endregion

        #region Fields
        /// <summary>
        /// The owning form: it supplies Chart, PropertyGrid, UpdateSample and UpdateSamplePosition.
        /// </summary>
        StiCloudChartForm chartWindow;

        /// <summary>
        /// Set once on the first visit to each tab and never reset, so each tree is filled at most
        /// once per control.
        /// </summary>
        bool isConstantLinesBuild;
        bool isStripsBuild;

        private IContainer components;
        private StiCloudTabulator TabControl;
        private StiCloudTabulatorPage pageCommon;
        private StiCloudTabulatorPage pageLegend;
        private StiCloudTabulatorPage pageTitle;
        private StiCloudTabulatorPage pageConstantLines;
        private StiCloudTabulatorPage pageStrips;
        private StiCloudTabulatorPage pageTable;
        public StiToolBar toolBarConstantLines;
        private StiButtonX buttonAddConstantLines;
        private StiToolButtonX buttonMoveDownConstantLines;
        private StiToolButtonX buttonMoveUpConstantLines;
        private StiToolButton separatorConstantLines;
        private StiChartTreeView tvChartConstantLines;
        private StiChartTreeView tvChartStrips;
        public StiToolBar toolBarStrips;
        private StiToolButtonX buttonMoveDownStrips;
        private StiToolButtonX buttonMoveUpStrips;
        private StiToolButton separatorStrips;
        private StiButtonX buttonAddStrips;
        private ToolTip toolTip1;
        private StiPanelBox stiPanelBoxUX1;
        private StiPanelBox panelContainer;
        #endregion

        #region Constant lines
        /// <summary>
        /// Adds one node per constant line, in collection order, with the line itself as the node's
        /// Tag. The move and remove handlers depend on node index equal to collection index.
        /// </summary>
        private void BuildConstantLines()
        {
            if (chartWindow.Chart.ConstantLines.Count > 0)
            {
                foreach (StiConstantLines constLine in chartWindow.Chart.ConstantLines)
                {
                    TreeNode tNode = new TreeNode() 
					{ 
						Text = constLine.Text,
						Tag = constLine
						};
                    this.tvChartConstantLines.Nodes.Add(tNode);
                }
                // Selecting the first node lets the AfterSelect handler show it in the grid and
                // set the button states.
                this.tvChartConstantLines.SelectedNode = this.tvChartConstantLines.Nodes[0];
            }
            else
            { 
                chartWindow.PropertyGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// Enables the move buttons from the position of the selected node. With three nodes: index
        /// 0 enables only Down, index 2 enables only Up, and index 1 enables both. A single node,
        /// no nodes, or no selection disables both.
        /// </summary>
        private void UpdateStateConstantLines()
        {
            if (this.tvChartConstantLines.Nodes.Count > 0 && this.tvChartConstantLines.SelectedNode != null)
            {
                TreeNode curNode = this.tvChartConstantLines.SelectedNode;
                int index = this.tvChartConstantLines.Nodes.IndexOf(curNode);
                if (index == 0)
                {
                    this.buttonMoveUpConstantLines.Enabled = false;
                }
                else
                {
                    this.buttonMoveUpConstantLines.Enabled = true;
                }
                if (index == (this.tvChartConstantLines.Nodes.Count - 1))
                {
                    this.buttonMoveDownConstantLines.Enabled = false;
                }
                else
                {
                    this.buttonMoveDownConstantLines.Enabled = true;
                }
            }
            else
            {
                this.buttonMoveUpConstantLines.Enabled = false;
                this.buttonMoveDownConstantLines.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the node's Tag in the grid, or clears the grid, and then refreshes the move
        /// buttons.
        /// </summary>
        private void tvChartConstantLines_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                chartWindow.PropertyGrid.SelectedObject = e.Node.Tag;
            }
            else
            {
                chartWindow.PropertyGrid.SelectedObject = null;
            }

            UpdateStateConstantLines();
        }

        /// <summary>
        /// Appends to both the chart collection and the tree so their indices stay equal. Selecting
        /// the new node shows it in the grid, and UpdateSample redraws the preview.
        /// </summary>
        private void buttonAddConstantLines_Click(object sender, EventArgs e)
        {
            StiConstantLines constLine = new StiConstantLines();
            chartWindow.Chart.ConstantLines.Add(constLine);

            TreeNode node = new TreeNode() 
			{ 
				Text = constLine.Text,
				Tag = constLine 
				};

            this.tvChartConstantLines.Nodes.Add(node);
            this.tvChartConstantLines.SelectedNode = node;
            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Acts only when the click lands on a node's close button. The line is removed from the
        /// chart by reference, and a neighbour node is chosen before the clicked node leaves the
        /// tree.
        /// </summary>
        private void tvChartConstantLines_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (tvChartConstantLines.IsCloseButtonClicked(e))
            {
                StiConstantLines constLine = (StiConstantLines)e.Node.Tag;
                chartWindow.Chart.ConstantLines.Remove(constLine);

                TreeNode node = e.Node;
                int index = this.tvChartConstantLines.Nodes.IndexOf(node);
                TreeNode node2 = null;
                // Removing the first node selects the node after it. Any other removal selects the
                // node before it. With A, B, C: removing B selects A, and removing A selects B.
                // Removing the last remaining node selects nothing.
                if (index == 0)
                {
                    if (this.tvChartConstantLines.Nodes.Count > 1)
                    {
                        node2 = this.tvChartConstantLines.Nodes[1];
                    }
                }
                else
                {
                    index--;
                    if (index < this.tvChartConstantLines.Nodes.Count)
                    {
                        node2 = this.tvChartConstantLines.Nodes[index];
                    }
                }

                this.tvChartConstantLines.Nodes.Remove(node);

                if (node2 != null)
                {
                    this.tvChartConstantLines.SelectedNode = node2;
                }

                chartWindow.UpdateSample();

                this.UpdateStateConstantLines();
            }
        }

        /// <summary>
        /// Needs a selected node that is not first, which UpdateStateConstantLines enforces by
        /// disabling the button otherwise. The item is removed at the same index from both lists
        /// and reinserted one place earlier, so with four items, index 2 becomes index 1.
        /// </summary>
        private void buttonMoveUpConstantLines_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChartConstantLines.SelectedNode;
            StiConstantLines constLine = (StiConstantLines)node.Tag;

            int index = this.tvChartConstantLines.Nodes.IndexOf(node);
            this.tvChartConstantLines.Nodes.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index--;
            this.tvChartConstantLines.Nodes.Insert(index, node);
            chartWindow.Chart.ConstantLines.Insert(index, constLine);
            // Reselecting the moved node keeps it shown in the grid and lets AfterSelect refresh
            // the button states for its new index.
            this.tvChartConstantLines.SelectedNode = node;
        }

        /// <summary>
        /// Works like move up, but the item is reinserted one place later. With three items at
        /// index 1: after the removal two items remain, and the insert at 2 appends it at the end.
        /// </summary>
        private void buttonMoveDownConstantLines_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChartConstantLines.SelectedNode;
            StiConstantLines constLine = (StiConstantLines)node.Tag;

            int index = this.tvChartConstantLines.Nodes.IndexOf(node);
            this.tvChartConstantLines.Nodes.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index++;
            this.tvChartConstantLines.Nodes.Insert(index, node);
            chartWindow.Chart.ConstantLines.Insert(index, constLine);
            this.tvChartConstantLines.SelectedNode = node;
        }
        #endregion

        #region Strips

        /// <summary>
        /// Builds the strips tree the same way as the constant lines, with node index equal to
        /// index in the chart's Strips collection.
        /// </summary>
        private void BuildStrips()
        {
            if (chartWindow.Chart.Strips.Count > 0)
            {
                foreach (StiStrips strip in chartWindow.Chart.Strips)
                {
                    TreeNode tNode = new TreeNode() 
					{ 
						Text = strip.Text,
						Tag = strip
						};
                    this.tvChartStrips.Nodes.Add(tNode);
                }
                this.tvChartStrips.SelectedNode = this.tvChartStrips.Nodes[0];
            }
            else
            { 
                chartWindow.PropertyGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// Enables or disables the strip move buttons by the selected position, with the same rules
        /// as the constant-line buttons.
        /// </summary>
        private void UpdateStateStrips()
        {
            if (this.tvChartStrips.Nodes.Count > 0 && this.tvChartStrips.SelectedNode != null)
            {
                TreeNode curNode = this.tvChartStrips.SelectedNode;
                int index = this.tvChartStrips.Nodes.IndexOf(curNode);
                if (index == 0)
                {
                    this.buttonMoveUpStrips.Enabled = false;
                }
                else
                {
                    this.buttonMoveUpStrips.Enabled = true;
                }
                if (index == (this.tvChartStrips.Nodes.Count - 1))
                {
                    this.buttonMoveDownStrips.Enabled = false;
                }
                else
                {
                    this.buttonMoveDownStrips.Enabled = true;
                }
            }
            else
            {
                this.buttonMoveUpStrips.Enabled = false;
                this.buttonMoveDownStrips.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the selected strip in the grid, or clears the grid, and then refreshes the move
        /// buttons.
        /// </summary>
        private void tvChartStrips_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                chartWindow.PropertyGrid.SelectedObject = e.Node.Tag;
            }
            else
            {
                chartWindow.PropertyGrid.SelectedObject = null;
            }

            UpdateStateStrips();
        }

        /// <summary>
        /// Adds the strip to the chart first and then to the tree, so both lists end with it at the
        /// same index.
        /// </summary>
        private void buttonAddStrips_Click(object sender, EventArgs e)
        {
            StiStrips strip = new StiStrips();
            chartWindow.Chart.Strips.Add(strip);

            // A new strip gets a half-transparent vertical gradient: alpha 100 of 255 on both
            // colours, at a 90-degree angle.
            strip.StripBrush = new StiGradientBrush(Color.FromArgb(100, 250, 240, 150), Color.FromArgb(100, 150, 120, 60), 90);

            TreeNode node = new TreeNode() 
			{ 
				Text = strip.Text,
				Tag = strip 
				};

            this.tvChartStrips.Nodes.Add(node);
            this.tvChartStrips.SelectedNode = node;
            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Unlike constant lines, the strip is removed by index from the chart and then from the
        /// tree, before the next node is chosen.
        /// </summary>
        private void tvChartStrips_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (tvChartStrips.IsCloseButtonClicked(e))
            {
                int index = this.tvChartStrips.Nodes.IndexOf(e.Node);
                chartWindow.Chart.Strips.RemoveAt(index);
                this.tvChartStrips.Nodes.RemoveAt(index);

                TreeNode node2 = null;
                // After the removal, Nodes[0] is the node that used to come second. With A, B, C:
                // removing A selects B, and removing C selects B.
                if (index == 0)
                {
                    if (this.tvChartStrips.Nodes.Count > 0)
                    {
                        node2 = this.tvChartStrips.Nodes[0];
                    }
                }
                else
                {
                    index--;
                    if (index < this.tvChartStrips.Nodes.Count)
                    {
                        node2 = this.tvChartStrips.Nodes[index];
                    }
                }
                if (node2 != null)
                {
                    this.tvChartStrips.SelectedNode = node2;
                }
                chartWindow.UpdateSample();
                this.UpdateStateStrips();
            }
        }

        /// <summary>
        /// Same remove-and-reinsert as for constant lines, applied to the strips tree and the
        /// chart's Strips collection. The button is enabled only when the selected strip is not
        /// first.
        /// </summary>
        private void buttonMoveUpStrips_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChartStrips.SelectedNode;
            StiStrips strip = (StiStrips)node.Tag;

            int index = this.tvChartStrips.Nodes.IndexOf(node);
            this.tvChartStrips.Nodes.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index--;
            this.tvChartStrips.Nodes.Insert(index, node);
            chartWindow.Chart.Strips.Insert(index, strip);
            this.tvChartStrips.SelectedNode = node;
        }

        /// <summary>
        /// Moves the selected strip one place later in both lists. The button is enabled only when
        /// the strip is not last.
        /// </summary>
        private void buttonMoveDownStrips_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChartStrips.SelectedNode;
            StiStrips strip = (StiStrips)node.Tag;

            int index = this.tvChartStrips.Nodes.IndexOf(node);
            this.tvChartStrips.Nodes.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index++;
            this.tvChartStrips.Nodes.Insert(index, node);
            chartWindow.Chart.Strips.Insert(index, strip);
            this.tvChartStrips.SelectedNode = node;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposing the components container also disposes the tooltip created with it, then the
        /// base control releases the child controls.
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
        /// Lays out the tabs in this order: Common, Legend, Title, Constant Lines, Strips, Table.
        /// This makes index 0 the Common tab that the constructor selects. It also connects the
        /// tab, tree and button events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.TabControl = new StiCloudTabulator();
            this.pageCommon = new StiCloudTabulatorPage();
            this.pageLegend = new StiCloudTabulatorPage();
            this.pageTitle = new StiCloudTabulatorPage();
            this.pageConstantLines = new StiCloudTabulatorPage();
            this.stiPanelBoxUX1 = new StiPanelBox();
            this.tvChartConstantLines = new StiChartTreeView();
            this.toolBarConstantLines = new StiToolBar();
            this.buttonMoveDownConstantLines = new StiToolButtonX();
            this.buttonMoveUpConstantLines = new StiToolButtonX();
            this.separatorConstantLines = new StiToolButton();
            this.buttonAddConstantLines = new StiButtonX();
            this.pageStrips = new StiCloudTabulatorPage();
            this.panelContainer = new StiPanelBox();
            this.tvChartStrips = new StiChartTreeView();
            this.toolBarStrips = new StiToolBar();
            this.buttonMoveDownStrips = new StiToolButtonX();
            this.buttonMoveUpStrips = new StiToolButtonX();
            this.separatorStrips = new StiToolButton();
            this.buttonAddStrips = new StiButtonX();
            this.pageTable = new StiCloudTabulatorPage();
            this.TabControl.SuspendLayout();
            this.pageConstantLines.SuspendLayout();
            this.stiPanelBoxUX1.SuspendLayout();
            this.toolBarConstantLines.SuspendLayout();
            this.pageStrips.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.toolBarStrips.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.pageCommon);
            this.TabControl.Controls.Add(this.pageLegend);
            this.TabControl.Controls.Add(this.pageTitle);
            this.TabControl.Controls.Add(this.pageConstantLines);
            this.TabControl.Controls.Add(this.pageStrips);
            this.TabControl.Controls.Add(this.pageTable);
            this.TabControl.Dock = DockStyle.Fill;
            this.TabControl.Location = new Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new Padding(0, 0, 113, 0);
            this.TabControl.ScrollHeight = 0;
            this.TabControl.ScrollWidth = 100;
            this.TabControl.Size = new Size(600, 500);
            this.TabControl.TabIndex = 1;
            this.TabControl.TitleBackColor = SystemColors.Control;
            this.TabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // pageCommon
            // 
            this.pageCommon.Dock = DockStyle.Fill;
            this.pageCommon.Image = StiReportDesignImages.Tasks.ChartCommon();
            this.pageCommon.InvisibleVisible = true;
            this.pageCommon.Location = new Point(0, 0);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new Padding(0, 0, 1, 0);
            this.pageCommon.Size = new Size(487, 500);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Common";
            this.pageCommon.Visible = false;
            // 
            // pageLegend
            // 
            this.pageLegend.Dock = DockStyle.Fill;
            this.pageLegend.Image = StiReportDesignImages.Tasks.ChartLegend();
            this.pageLegend.InvisibleVisible = false;
            this.pageLegend.Location = new Point(0, 0);
            this.pageLegend.Name = "pageLegend";
            this.pageLegend.Padding = new Padding(0, 0, 1, 0);
            this.pageLegend.Size = new Size(542, 500);
            this.pageLegend.TabIndex = 1;
            this.pageLegend.Text = "Legend";
            this.pageLegend.Visible = false;
            // 
            // pageTitle
            // 
            this.pageTitle.Dock = DockStyle.Fill;
            this.pageTitle.Image = StiReportDesignImages.Tasks.ChartTitle();
            this.pageTitle.InvisibleVisible = false;
            this.pageTitle.Location = new Point(0, 0);
            this.pageTitle.Name = "pageTitle";
            this.pageTitle.Padding = new Padding(4, 4, 4, 4);
            this.pageTitle.Size = new Size(542, 500);
            this.pageTitle.TabIndex = 2;
            this.pageTitle.Text = "Title";
            this.pageTitle.Visible = false;
            // 
            // pageConstantLines
            // 
            this.pageConstantLines.Controls.Add(this.stiPanelBoxUX1);
            this.pageConstantLines.Controls.Add(this.toolBarConstantLines);
            this.pageConstantLines.Dock = DockStyle.Fill;
            this.pageConstantLines.Image = StiReportDesignImages.Tasks.ChartConstantLines();
            this.pageConstantLines.InvisibleVisible = false;
            this.pageConstantLines.Location = new Point(0, 0);
            this.pageConstantLines.Margin = new Padding(0);
            this.pageConstantLines.Name = "pageConstantLines";
            this.pageConstantLines.Padding = new Padding(0, 0, 1, 0);
            this.pageConstantLines.Size = new Size(542, 500);
            this.pageConstantLines.TabIndex = 3;
            this.pageConstantLines.Text = "Constant Lines";
            this.pageConstantLines.Visible = false;
            // 
            // stiPanelBoxUX1
            // 
            this.stiPanelBoxUX1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.stiPanelBoxUX1.Controls.Add(this.tvChartConstantLines);
            this.stiPanelBoxUX1.Location = new Point(12, 52);
            this.stiPanelBoxUX1.Margin = new Padding(2, 2, 2, 2);
            this.stiPanelBoxUX1.Name = "stiPanelBoxUX1";
            this.stiPanelBoxUX1.Padding = new Padding(6, 6, 6, 6);
            this.stiPanelBoxUX1.Size = new Size(204, 435);
            this.stiPanelBoxUX1.TabIndex = 81;
            // 
            // tvChartConstantLines
            // 
            this.tvChartConstantLines.AllowDrop = true;
            this.tvChartConstantLines.Dock = DockStyle.Fill;
            this.tvChartConstantLines.Location = new Point(6, 6);
            this.tvChartConstantLines.Name = "tvChartConstantLines";
            this.tvChartConstantLines.Size = new Size(192, 423);
            this.tvChartConstantLines.TabIndex = 6;
            this.tvChartConstantLines.AfterSelect += new TreeViewEventHandler(this.tvChartConstantLines_AfterSelect);
            this.tvChartConstantLines.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvChartConstantLines_NodeMouseClick);
            // 
            // toolBarConstantLines
            // 
            this.toolBarConstantLines.BottomMargin = 12;
            this.toolBarConstantLines.Controls.Add(this.buttonMoveDownConstantLines);
            this.toolBarConstantLines.Controls.Add(this.buttonMoveUpConstantLines);
            this.toolBarConstantLines.Controls.Add(this.separatorConstantLines);
            this.toolBarConstantLines.Controls.Add(this.buttonAddConstantLines);
            this.toolBarConstantLines.Dock = DockStyle.Top;
            this.toolBarConstantLines.LeftMargin = 12;
            this.toolBarConstantLines.Location = new Point(0, 0);
            this.toolBarConstantLines.Name = "toolBarConstantLines";
            this.toolBarConstantLines.Size = new Size(541, 50);
            this.toolBarConstantLines.TabIndex = 5;
            this.toolBarConstantLines.Text = "stiToolBar1";
            this.toolBarConstantLines.TopMargin = 12;
            // 
            // buttonMoveDownConstantLines
            // 
            this.buttonMoveDownConstantLines.FixedHeight = true;
            this.buttonMoveDownConstantLines.Dock = DockStyle.Left;
            this.buttonMoveDownConstantLines.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small);
            this.buttonMoveDownConstantLines.Location = new Point(176, 12);
            this.buttonMoveDownConstantLines.Name = "buttonMoveDownConstantLines";
            this.buttonMoveDownConstantLines.Size = new Size(33, 26);
            this.buttonMoveDownConstantLines.DrawBorder = false;
            this.buttonMoveDownConstantLines.TabIndex = 6;
            this.buttonMoveDownConstantLines.Click += new EventHandler(this.buttonMoveDownConstantLines_Click);
            // 
            // buttonMoveUpConstantLines
            // 
            this.buttonMoveUpConstantLines.FixedHeight = true;
            this.buttonMoveUpConstantLines.Dock = DockStyle.Left;
            this.buttonMoveUpConstantLines.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small);
            this.buttonMoveUpConstantLines.Location = new Point(143, 12);
            this.buttonMoveUpConstantLines.Name = "buttonMoveUpConstantLines";
            this.buttonMoveUpConstantLines.Size = new Size(33, 26);
            this.buttonMoveUpConstantLines.DrawBorder = false;
            this.buttonMoveUpConstantLines.TabIndex = 5;
            this.buttonMoveUpConstantLines.Click += new EventHandler(this.buttonMoveUpConstantLines_Click);
            // 
            // separatorConstantLines
            // 
            this.separatorConstantLines.Dock = DockStyle.Left;
            this.separatorConstantLines.Location = new Point(135, 12);
            this.separatorConstantLines.Name = "separatorConstantLines";
            this.separatorConstantLines.Size = new Size(8, 26);
            this.separatorConstantLines.Style = StiToolBarButtonStyle.Separator;
            this.separatorConstantLines.TabIndex = 4;
            // 
            // buttonAddConstantLines
            // 
            this.buttonAddConstantLines.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAddConstantLines.AutoWidth = true;
            this.buttonAddConstantLines.FixedHeight = true;
            this.buttonAddConstantLines.Dock = DockStyle.Left;
            this.buttonAddConstantLines.Location = new Point(12, 12);
            this.buttonAddConstantLines.LockClosePopup = false;
            this.buttonAddConstantLines.MinAutoWidth = 100;
            this.buttonAddConstantLines.Name = "buttonAddConstantLines";
            this.buttonAddConstantLines.Size = new Size(123, 26);
            this.buttonAddConstantLines.TabIndex = 1;
            this.buttonAddConstantLines.Text = "Add Constant Lines";
            this.buttonAddConstantLines.Click += new EventHandler(this.buttonAddConstantLines_Click);
            // 
            // pageStrips
            // 
            this.pageStrips.Controls.Add(this.panelContainer);
            this.pageStrips.Controls.Add(this.toolBarStrips);
            this.pageStrips.Dock = DockStyle.Fill;
            this.pageStrips.Image = StiReportDesignImages.Tasks.ChartStrips();
            this.pageStrips.InvisibleVisible = true;
            this.pageStrips.Location = new Point(0, 0);
            this.pageStrips.Margin = new Padding(0);
            this.pageStrips.Name = "pageStrips";
            this.pageStrips.Padding = new Padding(0, 0, 1, 0);
            this.pageStrips.Size = new Size(487, 500);
            this.pageStrips.TabIndex = 4;
            this.pageStrips.Text = "Strips";
            this.pageStrips.Visible = false;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelContainer.Controls.Add(this.tvChartStrips);
            this.panelContainer.Location = new Point(12, 52);
            this.panelContainer.Margin = new Padding(2, 2, 2, 2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(6, 6, 6, 6);
            this.panelContainer.Size = new Size(204, 435);
            this.panelContainer.TabIndex = 80;
            // 
            // tvChartStrips
            // 
            this.tvChartStrips.AllowDrop = true;
            this.tvChartStrips.Dock = DockStyle.Fill;
            this.tvChartStrips.Location = new Point(6, 6);
            this.tvChartStrips.Name = "tvChartStrips";
            this.tvChartStrips.Size = new Size(192, 423);
            this.tvChartStrips.TabIndex = 8;
            this.tvChartStrips.AfterSelect += new TreeViewEventHandler(this.tvChartStrips_AfterSelect);
            this.tvChartStrips.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvChartStrips_NodeMouseClick);
            // 
            // toolBarStrips
            // 
            this.toolBarStrips.BottomMargin = 12;
            this.toolBarStrips.Controls.Add(this.buttonMoveDownStrips);
            this.toolBarStrips.Controls.Add(this.buttonMoveUpStrips);
            this.toolBarStrips.Controls.Add(this.separatorStrips);
            this.toolBarStrips.Controls.Add(this.buttonAddStrips);
            this.toolBarStrips.Dock = DockStyle.Top;
            this.toolBarStrips.LeftMargin = 12;
            this.toolBarStrips.Location = new Point(0, 0);
            this.toolBarStrips.Name = "toolBarStrips";
            this.toolBarStrips.Size = new Size(486, 50);
            this.toolBarStrips.TabIndex = 7;
            this.toolBarStrips.Text = "stiToolBar1";
            this.toolBarStrips.TopMargin = 12;
            // 
            // buttonMoveDownStrips
            // 
            this.buttonMoveDownStrips.Dock = DockStyle.Left;
            this.buttonMoveDownStrips.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small);
            this.buttonMoveDownStrips.Location = new Point(153, 12);
            this.buttonMoveDownStrips.Name = "buttonMoveDownStrips";
            this.buttonMoveDownStrips.Size = new Size(33, 26);
            this.buttonMoveDownStrips.DrawBorder = false;
            this.buttonMoveDownStrips.TabIndex = 6;
            this.buttonMoveDownStrips.Click += new EventHandler(this.buttonMoveDownStrips_Click);
            // 
            // buttonMoveUpStrips
            // 
            this.buttonMoveUpStrips.Dock = DockStyle.Left;
            this.buttonMoveUpStrips.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small);
            this.buttonMoveUpStrips.Location = new Point(120, 12);
            this.buttonMoveUpStrips.Name = "buttonMoveUpStrips";
            this.buttonMoveUpStrips.DrawBorder = false;
            this.buttonMoveUpStrips.Size = new Size(33, 26);
            this.buttonMoveUpStrips.TabIndex = 5;
            this.buttonMoveUpStrips.Click += new EventHandler(this.buttonMoveUpStrips_Click);
            // 
            // separatorStrips
            // 
            this.separatorStrips.Dock = DockStyle.Left;
            this.separatorStrips.Location = new Point(112, 12);
            this.separatorStrips.Name = "separatorStrips";
            this.separatorStrips.Size = new Size(8, 26);
            this.separatorStrips.Style = StiToolBarButtonStyle.Separator;
            this.separatorStrips.TabIndex = 4;
            // 
            // buttonAddStrips
            // 
            this.buttonAddStrips.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAddStrips.AutoWidth = true;
            this.buttonAddStrips.Dock = DockStyle.Left;
            this.buttonAddStrips.Location = new Point(12, 12);
            this.buttonAddStrips.LockClosePopup = false;
            this.buttonAddStrips.MinAutoWidth = 100;
            this.buttonAddStrips.Name = "buttonAddStrips";
            this.buttonAddStrips.Size = new Size(100, 26);
            this.buttonAddStrips.TabIndex = 1;
            this.buttonAddStrips.Text = "Strips";
            this.buttonAddStrips.Click += new EventHandler(this.buttonAddStrips_Click);
            // 
            // pageTable
            // 
            this.pageTable.Dock = DockStyle.Fill;
            this.pageTable.Image = StiReportDesignImages.Tasks.ChartTable();
            this.pageTable.InvisibleVisible = false;
            this.pageTable.Location = new Point(0, 0);
            this.pageTable.Name = "pageTable";
            this.pageTable.Padding = new Padding(0, 4, 1, 4);
            this.pageTable.Size = new Size(542, 500);
            this.pageTable.TabIndex = 3;
            this.pageTable.Text = "Table";
            this.pageTable.Visible = false;
            // 
            // StiCloudChartControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.TabControl);
            this.Name = "StiCloudChartControl";
            this.Size = new Size(600, 500);
            this.TabControl.ResumeLayout(false);
            this.pageConstantLines.ResumeLayout(false);
            this.stiPanelBoxUX1.ResumeLayout(false);
            this.toolBarConstantLines.ResumeLayout(false);
            this.toolBarConstantLines.PerformLayout();
            this.pageStrips.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.toolBarStrips.ResumeLayout(false);
            this.toolBarStrips.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
    #endregion
}
