/*
 * Hosts the page-based chart editor inside a StiCloudChartForm. Each of the six tabulator pages
 * puts a different chart object into the form's property grid, and the form moves its sample
 * preview whenever the page changes. TabControl_SelectedIndexChanged and CheckSamplePosition call
 * each other, and LockCheckSamplePosition stops that loop after one nested pass. The constant
 * lines and strips pages fill their tree views from the chart on first visit only. After that, the
 * add, remove and move buttons edit the chart collection and the tree together, so each node keeps
 * the same position as the item in its Tag. CheckStateTabItem hides the pages that do not apply to
 * the first series' type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    /// <summary>
    /// ToolboxItem(false) keeps the control out of the designer toolbox, because it cannot work
    /// without the owning StiCloudChartForm passed to its constructor.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCloudChartControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Owning form; supplies the Chart being edited, the PropertyGrid every page writes into,
        /// and the UpdateSample/UpdateSamplePosition calls that redraw the preview.
        /// </summary>
        private StiCloudChartForm chartWindow;
        /// <summary>
        /// Set the first time the constant lines page is shown and never reset. This means
        /// BuildConstantLines runs once per control, and the button handlers keep the tree current
        /// afterwards.
        /// </summary>
        private bool isConstantLinesBuild;
        /// <summary>
        /// Strips counterpart of isConstantLinesBuild: guards BuildStrips so the tree is filled
        /// from Chart.Strips only once.
        /// </summary>
        private bool isStripsBuild;
        /// <summary>
        /// Re-entrancy guard for CheckSamplePosition. It stays true only while that method runs the
        /// tab handler, so the handler's own call back into CheckSamplePosition returns at once.
        /// </summary>
        private bool LockCheckSamplePosition = false;

        #region Components
        private StiCloudTabulator TabControl;
        private StiCloudTabulatorPage pageCommon;
        private StiCloudTabulatorPage pageLegend;
        private StiCloudTabulatorPage pageTitle;
        private StiCloudTabulatorPage pageConstantLines;
        private StiCloudTabulatorPage pageStrips;
        private StiCloudTabulatorPage pageTable;
        public StiToolBar toolBarConstantLines;
        private StiToolButton buttonRemoveConstantLines;
        private StiToolButton buttonAddConstantLines;
        private StiToolButton buttonMoveDownConstantLines;
        private StiToolButton buttonMoveUpConstantLines;
        private StiToolButton separatorConstantLines;
        private StiTreeView tvChartConstantLines;
        private StiTreeView tvChartStrips;
        public StiToolBar toolBarStrips;
        private StiToolButton buttonMoveDownStrips;
        private StiToolButton buttonMoveUpStrips;
        private StiToolButton separatorStrips;
        private StiToolButton buttonRemoveStrips;
        private StiToolButton buttonAddStrips;
        /// <summary>
        /// White host panels for the two tree views. Both raise Paint into
        /// tvChartConstantLinesPanel_Paint to draw a dotted divider.
        /// </summary>
        private Panel tvChartConstantLinesPanel;
        private Panel panel1;
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the English texts set by InitializeComponent with localized ones, so it must
        /// run after InitializeComponent, as the constructor does.
        /// </summary>
        private void Localize()
        {
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");
            this.pageLegend.Text = StiLocalization.Get("Chart", "Legend");
            this.pageConstantLines.Text = StiLocalization.Get("PropertyMain", "ConstantLines");
            this.pageStrips.Text = StiLocalization.Get("PropertyMain", "Strips");
            this.pageTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            this.pageTable.Text = StiLocalization.Get("PropertyMain", "Table");
            this.buttonAddConstantLines.Text = StiLocalization.Get("Chart", "AddConstantLine");
            this.buttonAddStrips.Text = StiLocalization.Get("Chart", "AddStrip");
        }

        internal void CheckSamplePosition()
        {
            // A nested call from TabControl_SelectedIndexChanged lands here while the flag is set;
            // returning ends the recursion.
            if (LockCheckSamplePosition) return;
            LockCheckSamplePosition = true;

            // The constant lines and strips pages pass one fixed argument set to
            // UpdateSamplePosition, and every other page passes another.
            if (TabControl.SelectedTab == pageConstantLines || TabControl.SelectedTab == pageStrips)
                chartWindow.UpdateSamplePosition(1, 1, 1, 1, true, true);

            else
                chartWindow.UpdateSamplePosition(0, 0, 2, 2, true, true);
            
            // Reruns the tab handler once the sample has moved, so the property grid is set again
            // for the current page. Its inner CheckSamplePosition call returns at once because the
            // lock is held. A tab change therefore runs the handler twice and UpdateSamplePosition
            // once.
            this.TabControl_SelectedIndexChanged(null, null);
            LockCheckSamplePosition = false;
        }


        /// <summary>
        /// Pictorial, treemap, sunburst and Sankey series have no table, strips or constant lines pages; box-and-whisker
        /// series and 3D areas no table; Sankey series no legend. Only the first series decides this, and with no series
        /// the page states are left unchanged.
        /// </summary>
        internal void CheckStateTabItem()
        {
            StiSeriesCollection series = this.chartWindow.Chart.Series;

            if (series.Count == 0)
                return;

            if (series[0] is IStiPictorialSeries || series[0] is IStiTreemapSeries || series[0] is IStiSunburstSeries || series[0] is IStiSankeySeries)
            {
                this.pageTable.Invisible = true;
                this.pageStrips.Invisible = true;
                this.pageConstantLines.Invisible = true;
            }
            else if (series[0] is IStiBoxAndWhiskerSeries || this.chartWindow.Chart.Area is StiAxisArea3D)
            {
                this.pageTable.Invisible = true;
                this.pageStrips.Invisible = false;
                this.pageConstantLines.Invisible = false;
            }
            else
            {
                this.pageTable.Invisible = false;
                this.pageStrips.Invisible = false;
                this.pageConstantLines.Invisible = false;
            }

            this.pageLegend.Invisible = series[0] is IStiSankeySeries;
            // A hidden page cannot stay selected, so selection falls back to index 0, the Common
            // page in the order InitializeComponent adds the pages.
            if (this.pageLegend.Invisible && this.TabControl.SelectedTab == this.pageLegend)
                this.TabControl.SelectedIndex = 0;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Chooses the object shown in the property grid from the selected page, then calls
        /// CheckSamplePosition. It is also called directly with null arguments by the constructor
        /// and by CheckSamplePosition.
        /// </summary>
        internal void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Common gets a fresh StiChartCommon wrapper around the chart on every visit; Legend,
            // Title and Table hand the chart's own objects to the grid.
            if (TabControl.SelectedTab == this.pageCommon) 
                chartWindow.PropertyGrid.SelectedObject = new StiChartCommon(this.chartWindow.Chart);
            
            else if (TabControl.SelectedTab == pageLegend) 
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Legend;
            
            else if (TabControl.SelectedTab == pageConstantLines)
            {
                // The build branch does not set the grid itself. BuildConstantLines either clears
                // it or selects the first node, and the nested pass from CheckSamplePosition then
                // takes the else branch and loads SelectedNode.Tag.
                if (!isConstantLinesBuild)
                {
                    isConstantLinesBuild = true;
                    BuildConstantLines();
                    UpdateStateConstantLines();
                }
                else
                    chartWindow.PropertyGrid.SelectedObject = this.tvChartConstantLines.SelectedNode != null ? this.tvChartConstantLines.SelectedNode.Tag : null;
            }
            else if (TabControl.SelectedTab == pageStrips)
            {
                if (!isStripsBuild)
                {
                    isStripsBuild = true;
                    BuildStrips();
                    UpdateStateStrips();
                }
                else
                    chartWindow.PropertyGrid.SelectedObject = this.tvChartStrips.SelectedNode != null ? this.tvChartStrips.SelectedNode.Tag : null;
            }
            else if (TabControl.SelectedTab == pageTitle) 
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Title;
            
            else if (TabControl.SelectedTab == pageTable) 
                chartWindow.PropertyGrid.SelectedObject = chartWindow.Chart.Table;

            // Must stay last so the grid is set before the sample position is updated and the
            // handler is rerun.
            CheckSamplePosition();
        }
        #endregion
        #region Fields
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            // Chained assignment: TitleWidth and the right dock padding both get
            // StiScale.XXI(110d). The titles sit on the right (TitlePosition.Right), and this
            // replaces the designer's 119-pixel right padding with the scaled width.
            this.TabControl.DockPadding.Right = this.TabControl.TitleWidth = Stimulsoft.Base.StiScale.XXI(110d);

            // Page images loaded from resources in InitializeComponent are swapped for versions
            // returned by StiImageResizer.GetImage.
            this.pageCommon.Image = StiImageResizer.GetImage(this.pageCommon.Image, true, default);
            this.pageConstantLines.Image = StiImageResizer.GetImage(this.pageConstantLines.Image, true, default);
            this.pageLegend.Image = StiImageResizer.GetImage(this.pageLegend.Image, true, default);
            this.pageStrips.Image = StiImageResizer.GetImage(this.pageStrips.Image, true, default);
            this.pageTable.Image = StiImageResizer.GetImage(this.pageTable.Image, true, default);
            this.pageTitle.Image = StiImageResizer.GetImage(this.pageTitle.Image, true, default);

            // Button images from the resource file are replaced with small images from
            // StiReportDesignImages. The add-strip button uses the NewSeries image.
            this.buttonAddConstantLines.Image = StiReportDesignImages.Actions.NewConstantLine(StiImageSize.Small, true);
            this.buttonAddStrips.Image = StiReportDesignImages.Actions.NewSeries(StiImageSize.Small, true);
            this.buttonRemoveConstantLines.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
            this.buttonRemoveStrips.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
            this.buttonMoveUpConstantLines.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small, true);
            this.buttonMoveDownConstantLines.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small, true);
            this.buttonMoveUpStrips.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Small, true);
            this.buttonMoveDownStrips.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Small, true);
        }

        #endregion
        #region ConstantLines
        /// <summary>
        /// Both tree panels' Paint events use this handler, and the line length is taken from
        /// tvChartConstantLinesPanel either way.
        /// </summary>
        private void tvChartConstantLinesPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(255, 170, 170, 170)))
            {
                // Pattern {1, 2} draws one unit of line and leaves two units of gap, giving a
                // dotted gray rule.
                pen.DashPattern = new float[] { 1, 2 };
                // x = StiScale.I(204) puts the rule just past the tree view's right edge (1 + 200
                // = 201 in designer units) and inside the 210-wide panel.
                var point1 = new Point(Stimulsoft.Base.StiScale.I(204), 0);
                var point2 = new Point(Stimulsoft.Base.StiScale.I(204), this.tvChartConstantLinesPanel.Height);
                e.Graphics.DrawLine(pen, point1, point2);
            }
        }

        /// <summary>
        /// One node per chart constant line, with the line object in Tag; every later handler
        /// reaches the chart item through that Tag. The tree is not cleared first, so this depends
        /// on the isConstantLinesBuild guard.
        /// </summary>
        private void BuildConstantLines()
        {
            if (this.chartWindow.Chart.ConstantLines.Count > 0)
            {
                foreach (StiConstantLines cl in this.chartWindow.Chart.ConstantLines)
                {
                    TreeNode node = new TreeNode();
                    node.Text = cl.Text;
                    node.Tag = cl;
                    this.tvChartConstantLines.Nodes.Add(node);
                }

                // Selecting the first node makes it the SelectedNode, which the tab handler's
                // nested pass then shows in the grid.
                this.tvChartConstantLines.SelectedNode = this.tvChartConstantLines.Nodes[0];
            }
            else
                this.chartWindow.PropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Enables each move button only where the move stays in range. Example with three nodes:
        /// index 0 disables Up, index 2 disables Down, and index 1 enables both. A single node
        /// disables both, and with no selection both are off.
        /// </summary>
        private void UpdateStateConstantLines()
        {
            if (this.tvChartConstantLines.Nodes.Count > 0 && this.tvChartConstantLines.SelectedNode != null)
            {
                TreeNode selectedNode = this.tvChartConstantLines.SelectedNode;
                int index = this.tvChartConstantLines.Nodes.IndexOf(selectedNode);
                if (index == 0)
                    this.buttonMoveUpConstantLines.Enabled = false;
                else
                    this.buttonMoveUpConstantLines.Enabled = true;

                if (index == this.tvChartConstantLines.Nodes.Count - 1)
                    this.buttonMoveDownConstantLines.Enabled = false;
                else
                    this.buttonMoveDownConstantLines.Enabled = true;
            }
            else
            {
                this.buttonMoveUpConstantLines.Enabled = false;
                this.buttonMoveDownConstantLines.Enabled = false;
            }

            // Remove depends only on whether any node exists, not on the selection.
            this.buttonRemoveConstantLines.Enabled = this.tvChartConstantLines.Nodes.Count > 0;
        }

        #region Handlers
        /// <summary>
        /// Puts the selected line into the grid and refreshes the buttons. Programmatic
        /// SelectedNode changes in the add, remove and move handlers pass through here too.
        /// </summary>
        private void tvChartConstantLines_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
                this.chartWindow.PropertyGrid.SelectedObject = e.Node.Tag;
            else
                this.chartWindow.PropertyGrid.SelectedObject = null;

            UpdateStateConstantLines();
        }

        /// <summary>
        /// Appends the new line to the chart and its node to the end of the tree, which keeps both
        /// lists aligned. Selecting the node lets AfterSelect show it and update the buttons.
        /// </summary>
        private void buttonAddConstantLines_Click(object sender, EventArgs e)
        {
            StiConstantLines constantLines = new StiConstantLines();
            this.chartWindow.Chart.ConstantLines.Add(constantLines);
            TreeNode newLinesNode = new TreeNode();
            newLinesNode.Text = constantLines.Text;
            newLinesNode.Tag = constantLines;
            this.tvChartConstantLines.Nodes.Add(newLinesNode);
            this.tvChartConstantLines.SelectedNode = newLinesNode;
            this.chartWindow.UpdateSample();
        }

        private void buttonRemoveConstantLines_Click(object sender, EventArgs e)
        {
            // The chart item is removed by reference here, while the strips handler removes by
            // index; either works while tree and collection are aligned.
            StiConstantLines constantLines = (StiConstantLines)this.tvChartConstantLines.SelectedNode.Tag;

            this.chartWindow.Chart.ConstantLines.Remove(constantLines);
            TreeNode selectedNode = this.tvChartConstantLines.SelectedNode;
            int index = this.tvChartConstantLines.Nodes.IndexOf(selectedNode);
            TreeNode newNode = null;

            // The next selection is picked before the node is removed. Removing index 0 of [A, B,
            // C] picks Nodes[1] = B, which becomes first. Removing B at index 1 picks Nodes[0] =
            // A. Removing the only node picks nothing, and UpdateStateConstantLines then disables
            // every button.
            if (index == 0)
            {
                if (this.tvChartConstantLines.Nodes.Count > 1)
                    newNode = this.tvChartConstantLines.Nodes[1];
            }
            else
            {
                index--;
                if (index < this.tvChartConstantLines.Nodes.Count)
                    newNode = this.tvChartConstantLines.Nodes[index];
            }

            this.tvChartConstantLines.Nodes.Remove(selectedNode);

            if (newNode != null)
                this.tvChartConstantLines.SelectedNode = newNode;

            this.chartWindow.UpdateSample();
            UpdateStateConstantLines();
        }

        /// <summary>
        /// The node and the chart item are both removed at the old index and inserted one place
        /// earlier. Example: moving C in [A, B, C] removes index 2, giving [A, B], then inserts at
        /// 1, giving [A, C, B]. The index must be above 0, and UpdateStateConstantLines disables
        /// this button at 0.
        /// </summary>
        private void buttonMoveUpConstantLines_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvChartConstantLines.SelectedNode;

            StiConstantLines constantLines = (StiConstantLines)selectedNode.Tag;

            int index = this.tvChartConstantLines.Nodes.IndexOf(selectedNode);
            this.tvChartConstantLines.Nodes.RemoveAt(index);
            this.chartWindow.Chart.ConstantLines.RemoveAt(index);
            index--;

            this.tvChartConstantLines.Nodes.Insert(index, selectedNode);
            this.chartWindow.Chart.ConstantLines.Insert(index, constantLines);
            // Removing the node drops the selection, so it is selected again; AfterSelect then
            // refreshes the grid and the button states.
            this.tvChartConstantLines.SelectedNode = selectedNode;
        }

        /// <summary>
        /// After removal, the item is reinserted at old index + 1. Example: moving A in [A, B, C]
        /// removes index 0, giving [B, C], then inserts at 1, giving [B, A, C]. The last node
        /// cannot move down, and its Down button is disabled.
        /// </summary>
        private void buttonMoveDownConstantLines_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvChartConstantLines.SelectedNode;

            StiConstantLines constantLines = (StiConstantLines)selectedNode.Tag;

            int index = this.tvChartConstantLines.Nodes.IndexOf(selectedNode);
            this.tvChartConstantLines.Nodes.RemoveAt(index);
            this.chartWindow.Chart.ConstantLines.RemoveAt(index);
            index++;

            this.tvChartConstantLines.Nodes.Insert(index, selectedNode);
            this.chartWindow.Chart.ConstantLines.Insert(index, constantLines);
            this.tvChartConstantLines.SelectedNode = selectedNode;
        }
        #endregion
        #endregion

        #region Strips
        /// <summary>
        /// Same as BuildConstantLines, but for Chart.Strips into tvChartStrips: built once, under
        /// the isStripsBuild guard.
        /// </summary>
        private void BuildStrips()
        {
            if (this.chartWindow.Chart.Strips.Count > 0)
            {
                foreach (StiStrips str in this.chartWindow.Chart.Strips)
                {
                    TreeNode node = new TreeNode();
                    node.Text = str.Text;
                    node.Tag = str;
                    this.tvChartStrips.Nodes.Add(node);
                }

                this.tvChartStrips.SelectedNode = this.tvChartStrips.Nodes[0];
            }
            else
                this.chartWindow.PropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Same enabling rules as UpdateStateConstantLines, applied to the strip buttons.
        /// </summary>
        private void UpdateStateStrips()
        {
            if (this.tvChartStrips.Nodes.Count > 0 && this.tvChartStrips.SelectedNode != null)
            {
                TreeNode selectedNode = this.tvChartStrips.SelectedNode;
                int index = this.tvChartStrips.Nodes.IndexOf(selectedNode);
                if (index == 0)
                    this.buttonMoveUpStrips.Enabled = false;
                else
                    this.buttonMoveUpStrips.Enabled = true;

                if (index == this.tvChartStrips.Nodes.Count - 1)
                    this.buttonMoveDownStrips.Enabled = false;
                else
                    this.buttonMoveDownStrips.Enabled = true;
            }
            else
            {
                this.buttonMoveUpStrips.Enabled = false;
                this.buttonMoveDownStrips.Enabled = false;
            }

            this.buttonRemoveStrips.Enabled = this.tvChartStrips.Nodes.Count > 0;
        }

        #region Handlers
        private void tvChartStrips_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
                this.chartWindow.PropertyGrid.SelectedObject = e.Node.Tag;
            else
                this.chartWindow.PropertyGrid.SelectedObject = null;

            this.UpdateStateStrips();
        }

        private void buttonAddStrips_Click(object sender, EventArgs e)
        {
            // A new strip gets a default gradient brush: two colours, both at alpha 100 of 255,
            // with a 90-degree angle.
            StiStrips strips = new StiStrips();
            this.chartWindow.Chart.Strips.Add(strips);
            StiGradientBrush gb = new StiGradientBrush(Color.FromArgb(100, 250, 240, 150), Color.FromArgb(100, 150, 120, 60), 90.0f);
            strips.StripBrush = gb;
            TreeNode newNode = new TreeNode();
            newNode.Text = strips.Text;
            newNode.Tag = strips;
            this.tvChartStrips.Nodes.Add(newNode);
            this.tvChartStrips.SelectedNode = newNode;
            this.chartWindow.UpdateSample();
        }

        private void buttonRemoveStrips_Click(object sender, EventArgs e)
        {
            int index = this.tvChartStrips.Nodes.IndexOf(this.tvChartStrips.SelectedNode);
            // Chart item and node are removed first, so the next choice indexes the shortened
            // list. Removing index 0 of [A, B, C] selects the new Nodes[0] = B. Removing index 2
            // selects Nodes[1] = B.
            this.chartWindow.Chart.Strips.RemoveAt(index);
            this.tvChartStrips.Nodes.RemoveAt(index);
            TreeNode newNode = null;

            if (index == 0)
            {
                if (this.tvChartStrips.Nodes.Count > 0)
                    newNode = this.tvChartStrips.Nodes[0];
            }
            else
            {
                index--;
                if (index < this.tvChartStrips.Nodes.Count)
                    newNode = this.tvChartStrips.Nodes[index];
            }

            if (newNode != null)
                this.tvChartStrips.SelectedNode = newNode;

            this.chartWindow.UpdateSample();
            this.UpdateStateStrips();
        }

        /// <summary>
        /// Same remove-and-reinsert-one-place-earlier step as buttonMoveUpConstantLines_Click,
        /// applied to both tvChartStrips and Chart.Strips.
        /// </summary>
        private void buttonMoveUpStrips_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvChartStrips.SelectedNode;

            StiStrips strips = (StiStrips)selectedNode.Tag;

            int index = this.tvChartStrips.Nodes.IndexOf(selectedNode);
            this.tvChartStrips.Nodes.RemoveAt(index);
            this.chartWindow.Chart.Strips.RemoveAt(index);
            index--;

            this.tvChartStrips.Nodes.Insert(index, selectedNode);
            this.chartWindow.Chart.Strips.Insert(index, strips);
            this.tvChartStrips.SelectedNode = selectedNode;
        }

        /// <summary>
        /// Same step as buttonMoveDownConstantLines_Click: the strip is reinserted at old index + 1
        /// in the shortened lists.
        /// </summary>
        private void buttonMoveDownStrips_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvChartStrips.SelectedNode;

            StiStrips strips = (StiStrips)selectedNode.Tag;

            int index = this.tvChartStrips.Nodes.IndexOf(selectedNode);
            this.tvChartStrips.Nodes.RemoveAt(index);
            this.chartWindow.Chart.Strips.RemoveAt(index);
            index++;

            this.tvChartStrips.Nodes.Insert(index, selectedNode);
            this.chartWindow.Chart.Strips.Insert(index, strips);
            this.tvChartStrips.SelectedNode = selectedNode;
        }
        #endregion
        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Stimulsoft.Report.Design.Chart.Editor.StiCloudChartControl));
            this.TabControl = new Stimulsoft.Controls.Win.StiCloudTabulator();
            this.pageCommon = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageLegend = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageTitle = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageConstantLines = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.tvChartConstantLinesPanel = new System.Windows.Forms.Panel();
            this.tvChartConstantLines = new Stimulsoft.Controls.StiTreeView();
            this.toolBarConstantLines = new Stimulsoft.Controls.StiToolBar();
            this.buttonMoveDownConstantLines = new Stimulsoft.Controls.StiToolButton();
            this.buttonMoveUpConstantLines = new Stimulsoft.Controls.StiToolButton();
            this.separatorConstantLines = new Stimulsoft.Controls.StiToolButton();
            this.buttonRemoveConstantLines = new Stimulsoft.Controls.StiToolButton();
            this.buttonAddConstantLines = new Stimulsoft.Controls.StiToolButton();
            this.pageStrips = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvChartStrips = new Stimulsoft.Controls.StiTreeView();
            this.toolBarStrips = new Stimulsoft.Controls.StiToolBar();
            this.buttonMoveDownStrips = new Stimulsoft.Controls.StiToolButton();
            this.buttonMoveUpStrips = new Stimulsoft.Controls.StiToolButton();
            this.separatorStrips = new Stimulsoft.Controls.StiToolButton();
            this.buttonRemoveStrips = new Stimulsoft.Controls.StiToolButton();
            this.buttonAddStrips = new Stimulsoft.Controls.StiToolButton();
            this.pageTable = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.TabControl.SuspendLayout();
            this.pageConstantLines.SuspendLayout();
            this.tvChartConstantLinesPanel.SuspendLayout();
            this.toolBarConstantLines.SuspendLayout();
            this.pageStrips.SuspendLayout();
            this.panel1.SuspendLayout();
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
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new System.Windows.Forms.Padding(0, 0, 119, 0);
            this.TabControl.ScrollHeight = 0;
            this.TabControl.ScrollWidth = 100;
            this.TabControl.Size = new System.Drawing.Size(600, 500);
            this.TabControl.TabIndex = 1;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleInLine = false;
            this.TabControl.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Right;
            this.TabControl.TitleWidth = 110;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // pageCommon
            // 
            this.pageCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCommon.Image = ((System.Drawing.Image)(resources.GetObject("pageCommon.Image")));
            this.pageCommon.InvisibleVisible = false;
            this.pageCommon.Location = new System.Drawing.Point(0, 0);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageCommon.Size = new System.Drawing.Size(481, 500);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Common";
            this.pageCommon.Visible = false;
            // 
            // pageLegend
            // 
            this.pageLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageLegend.Image = ((System.Drawing.Image)(resources.GetObject("pageLegend.Image")));
            this.pageLegend.InvisibleVisible = false;
            this.pageLegend.Location = new System.Drawing.Point(0, 0);
            this.pageLegend.Name = "pageLegend";
            this.pageLegend.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageLegend.Size = new System.Drawing.Size(481, 500);
            this.pageLegend.TabIndex = 1;
            this.pageLegend.Text = "Legend";
            this.pageLegend.Visible = false;
            // 
            // pageTitle
            // 
            this.pageTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageTitle.Image = ((System.Drawing.Image)(resources.GetObject("pageTitle.Image")));
            this.pageTitle.InvisibleVisible = false;
            this.pageTitle.Location = new System.Drawing.Point(0, 0);
            this.pageTitle.Name = "pageTitle";
            this.pageTitle.Padding = new System.Windows.Forms.Padding(4);
            this.pageTitle.Size = new System.Drawing.Size(481, 500);
            this.pageTitle.TabIndex = 2;
            this.pageTitle.Text = "Title";
            this.pageTitle.Visible = false;
            // 
            // pageConstantLines
            // 
            this.pageConstantLines.Controls.Add(this.tvChartConstantLinesPanel);
            this.pageConstantLines.Controls.Add(this.toolBarConstantLines);
            this.pageConstantLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageConstantLines.Image = ((System.Drawing.Image)(resources.GetObject("pageConstantLines.Image")));
            this.pageConstantLines.InvisibleVisible = true;
            this.pageConstantLines.Location = new System.Drawing.Point(0, 0);
            this.pageConstantLines.Margin = new System.Windows.Forms.Padding(0);
            this.pageConstantLines.Name = "pageConstantLines";
            this.pageConstantLines.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageConstantLines.Size = new System.Drawing.Size(481, 500);
            this.pageConstantLines.TabIndex = 3;
            this.pageConstantLines.Text = "Constant Lines";
            this.pageConstantLines.Visible = false;
            // 
            // tvChartConstantLinesPanel
            // 
            this.tvChartConstantLinesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvChartConstantLinesPanel.BackColor = System.Drawing.Color.White;
            this.tvChartConstantLinesPanel.Controls.Add(this.tvChartConstantLines);
            this.tvChartConstantLinesPanel.Location = new System.Drawing.Point(3, 31);
            this.tvChartConstantLinesPanel.Name = "tvChartConstantLinesPanel";
            this.tvChartConstantLinesPanel.Size = new System.Drawing.Size(210, 466);
            this.tvChartConstantLinesPanel.TabIndex = 7;
            this.tvChartConstantLinesPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tvChartConstantLinesPanel_Paint);
            // 
            // tvChartConstantLines
            // 
            this.tvChartConstantLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvChartConstantLines.BackColor = System.Drawing.Color.White;
            this.tvChartConstantLines.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvChartConstantLines.Location = new System.Drawing.Point(1, 1);
            this.tvChartConstantLines.Name = "tvChartConstantLines";
            this.tvChartConstantLines.Size = new System.Drawing.Size(200, 464);
            this.tvChartConstantLines.TabIndex = 6;
            this.tvChartConstantLines.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChartConstantLines_AfterSelect);
            // 
            // toolBarConstantLines
            // 
            this.toolBarConstantLines.Controls.Add(this.buttonMoveDownConstantLines);
            this.toolBarConstantLines.Controls.Add(this.buttonMoveUpConstantLines);
            this.toolBarConstantLines.Controls.Add(this.separatorConstantLines);
            this.toolBarConstantLines.Controls.Add(this.buttonRemoveConstantLines);
            this.toolBarConstantLines.Controls.Add(this.buttonAddConstantLines);
            this.toolBarConstantLines.ControlStyle = Stimulsoft.Controls.StiControlStyle.Reset;
            this.toolBarConstantLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBarConstantLines.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Solid;
            this.toolBarConstantLines.Location = new System.Drawing.Point(0, 0);
            this.toolBarConstantLines.Name = "toolBarConstantLines";
            this.toolBarConstantLines.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.toolBarConstantLines.Size = new System.Drawing.Size(480, 28);
            this.toolBarConstantLines.TabIndex = 5;
            this.toolBarConstantLines.Text = "stiToolBar1";
            // 
            // buttonMoveDownConstantLines
            // 
            this.buttonMoveDownConstantLines.AutoSize = true;
            this.buttonMoveDownConstantLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonMoveDownConstantLines.Draw3DButton = false;
            this.buttonMoveDownConstantLines.DropDownMenu = null;
            this.buttonMoveDownConstantLines.HotDragDrop = false;
            this.buttonMoveDownConstantLines.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveDownConstantLines.Image")));
            this.buttonMoveDownConstantLines.Location = new System.Drawing.Point(200, 3);
            this.buttonMoveDownConstantLines.Name = "buttonMoveDownConstantLines";
            this.buttonMoveDownConstantLines.Size = new System.Drawing.Size(26, 22);
            this.buttonMoveDownConstantLines.TabIndex = 6;
            this.buttonMoveDownConstantLines.UseVisualStyleBackColor = false;
            this.buttonMoveDownConstantLines.Click += new System.EventHandler(this.buttonMoveDownConstantLines_Click);
            // 
            // buttonMoveUpConstantLines
            // 
            this.buttonMoveUpConstantLines.AutoSize = true;
            this.buttonMoveUpConstantLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonMoveUpConstantLines.Draw3DButton = false;
            this.buttonMoveUpConstantLines.DropDownMenu = null;
            this.buttonMoveUpConstantLines.HotDragDrop = false;
            this.buttonMoveUpConstantLines.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveUpConstantLines.Image")));
            this.buttonMoveUpConstantLines.Location = new System.Drawing.Point(174, 3);
            this.buttonMoveUpConstantLines.Name = "buttonMoveUpConstantLines";
            this.buttonMoveUpConstantLines.Size = new System.Drawing.Size(26, 22);
            this.buttonMoveUpConstantLines.TabIndex = 5;
            this.buttonMoveUpConstantLines.UseVisualStyleBackColor = false;
            this.buttonMoveUpConstantLines.Click += new System.EventHandler(this.buttonMoveUpConstantLines_Click);
            // 
            // separatorConstantLines
            // 
            this.separatorConstantLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorConstantLines.Draw3DButton = false;
            this.separatorConstantLines.DropDownMenu = null;
            this.separatorConstantLines.HotDragDrop = false;
            this.separatorConstantLines.Location = new System.Drawing.Point(166, 3);
            this.separatorConstantLines.Margin = new System.Windows.Forms.Padding(0);
            this.separatorConstantLines.Name = "separatorConstantLines";
            this.separatorConstantLines.Size = new System.Drawing.Size(8, 22);
            this.separatorConstantLines.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorConstantLines.TabIndex = 4;
            this.separatorConstantLines.UseVisualStyleBackColor = false;
            // 
            // buttonRemoveConstantLines
            // 
            this.buttonRemoveConstantLines.AutoSize = true;
            this.buttonRemoveConstantLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemoveConstantLines.Draw3DButton = false;
            this.buttonRemoveConstantLines.DropDownMenu = null;
            this.buttonRemoveConstantLines.HotDragDrop = false;
            this.buttonRemoveConstantLines.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveConstantLines.Image")));
            this.buttonRemoveConstantLines.Location = new System.Drawing.Point(140, 3);
            this.buttonRemoveConstantLines.Name = "buttonRemoveConstantLines";
            this.buttonRemoveConstantLines.Size = new System.Drawing.Size(26, 22);
            this.buttonRemoveConstantLines.TabIndex = 2;
            this.buttonRemoveConstantLines.UseVisualStyleBackColor = false;
            this.buttonRemoveConstantLines.Click += new System.EventHandler(this.buttonRemoveConstantLines_Click);
            // 
            // buttonAddConstantLines
            // 
            this.buttonAddConstantLines.AutoSize = true;
            this.buttonAddConstantLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddConstantLines.Draw3DButton = false;
            this.buttonAddConstantLines.DropDownMenu = null;
            this.buttonAddConstantLines.HotDragDrop = false;
            this.buttonAddConstantLines.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddConstantLines.Image")));
            this.buttonAddConstantLines.Location = new System.Drawing.Point(12, 3);
            this.buttonAddConstantLines.Name = "buttonAddConstantLines";
            this.buttonAddConstantLines.Size = new System.Drawing.Size(128, 22);
            this.buttonAddConstantLines.TabIndex = 1;
            this.buttonAddConstantLines.Text = "Add Constant Lines";
            this.buttonAddConstantLines.UseVisualStyleBackColor = false;
            this.buttonAddConstantLines.Click += new System.EventHandler(this.buttonAddConstantLines_Click);
            // 
            // pageStrips
            // 
            this.pageStrips.Controls.Add(this.panel1);
            this.pageStrips.Controls.Add(this.toolBarStrips);
            this.pageStrips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageStrips.Image = ((System.Drawing.Image)(resources.GetObject("pageStrips.Image")));
            this.pageStrips.InvisibleVisible = false;
            this.pageStrips.Location = new System.Drawing.Point(0, 0);
            this.pageStrips.Margin = new System.Windows.Forms.Padding(0);
            this.pageStrips.Name = "pageStrips";
            this.pageStrips.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageStrips.Size = new System.Drawing.Size(481, 500);
            this.pageStrips.TabIndex = 4;
            this.pageStrips.Text = "Strips";
            this.pageStrips.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tvChartStrips);
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(210, 466);
            this.panel1.TabIndex = 9;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tvChartConstantLinesPanel_Paint);
            // 
            // tvChartStrips
            // 
            this.tvChartStrips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvChartStrips.BackColor = System.Drawing.Color.White;
            this.tvChartStrips.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvChartStrips.Location = new System.Drawing.Point(1, 1);
            this.tvChartStrips.Name = "tvChartStrips";
            this.tvChartStrips.Size = new System.Drawing.Size(200, 464);
            this.tvChartStrips.TabIndex = 8;
            this.tvChartStrips.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChartStrips_AfterSelect);
            // 
            // toolBarStrips
            // 
            this.toolBarStrips.Controls.Add(this.buttonMoveDownStrips);
            this.toolBarStrips.Controls.Add(this.buttonMoveUpStrips);
            this.toolBarStrips.Controls.Add(this.separatorStrips);
            this.toolBarStrips.Controls.Add(this.buttonRemoveStrips);
            this.toolBarStrips.Controls.Add(this.buttonAddStrips);
            this.toolBarStrips.ControlStyle = Stimulsoft.Controls.StiControlStyle.Reset;
            this.toolBarStrips.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBarStrips.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Solid;
            this.toolBarStrips.Location = new System.Drawing.Point(0, 0);
            this.toolBarStrips.Name = "toolBarStrips";
            this.toolBarStrips.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.toolBarStrips.Size = new System.Drawing.Size(480, 28);
            this.toolBarStrips.TabIndex = 7;
            this.toolBarStrips.Text = "stiToolBar1";
            // 
            // buttonMoveDownStrips
            // 
            this.buttonMoveDownStrips.AutoSize = true;
            this.buttonMoveDownStrips.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonMoveDownStrips.Draw3DButton = false;
            this.buttonMoveDownStrips.DropDownMenu = null;
            this.buttonMoveDownStrips.HotDragDrop = false;
            this.buttonMoveDownStrips.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveDownStrips.Image")));
            this.buttonMoveDownStrips.Location = new System.Drawing.Point(130, 3);
            this.buttonMoveDownStrips.Name = "buttonMoveDownStrips";
            this.buttonMoveDownStrips.Size = new System.Drawing.Size(26, 22);
            this.buttonMoveDownStrips.TabIndex = 6;
            this.buttonMoveDownStrips.UseVisualStyleBackColor = false;
            this.buttonMoveDownStrips.Click += new System.EventHandler(this.buttonMoveDownStrips_Click);
            // 
            // buttonMoveUpStrips
            // 
            this.buttonMoveUpStrips.AutoSize = true;
            this.buttonMoveUpStrips.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonMoveUpStrips.Draw3DButton = false;
            this.buttonMoveUpStrips.DropDownMenu = null;
            this.buttonMoveUpStrips.HotDragDrop = false;
            this.buttonMoveUpStrips.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveUpStrips.Image")));
            this.buttonMoveUpStrips.Location = new System.Drawing.Point(104, 3);
            this.buttonMoveUpStrips.Name = "buttonMoveUpStrips";
            this.buttonMoveUpStrips.Size = new System.Drawing.Size(26, 22);
            this.buttonMoveUpStrips.TabIndex = 5;
            this.buttonMoveUpStrips.UseVisualStyleBackColor = false;
            this.buttonMoveUpStrips.Click += new System.EventHandler(this.buttonMoveUpStrips_Click);
            // 
            // separatorStrips
            // 
            this.separatorStrips.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorStrips.Draw3DButton = false;
            this.separatorStrips.DropDownMenu = null;
            this.separatorStrips.HotDragDrop = false;
            this.separatorStrips.Location = new System.Drawing.Point(96, 3);
            this.separatorStrips.Margin = new System.Windows.Forms.Padding(0);
            this.separatorStrips.Name = "separatorStrips";
            this.separatorStrips.Size = new System.Drawing.Size(8, 22);
            this.separatorStrips.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorStrips.TabIndex = 4;
            this.separatorStrips.UseVisualStyleBackColor = false;
            // 
            // buttonRemoveStrips
            // 
            this.buttonRemoveStrips.AutoSize = true;
            this.buttonRemoveStrips.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemoveStrips.Draw3DButton = false;
            this.buttonRemoveStrips.DropDownMenu = null;
            this.buttonRemoveStrips.HotDragDrop = false;
            this.buttonRemoveStrips.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveStrips.Image")));
            this.buttonRemoveStrips.Location = new System.Drawing.Point(70, 3);
            this.buttonRemoveStrips.Name = "buttonRemoveStrips";
            this.buttonRemoveStrips.Size = new System.Drawing.Size(26, 22);
            this.buttonRemoveStrips.TabIndex = 2;
            this.buttonRemoveStrips.UseVisualStyleBackColor = false;
            this.buttonRemoveStrips.Click += new System.EventHandler(this.buttonRemoveStrips_Click);
            // 
            // buttonAddStrips
            // 
            this.buttonAddStrips.AutoSize = true;
            this.buttonAddStrips.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddStrips.Draw3DButton = false;
            this.buttonAddStrips.DropDownMenu = null;
            this.buttonAddStrips.HotDragDrop = false;
            this.buttonAddStrips.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddStrips.Image")));
            this.buttonAddStrips.Location = new System.Drawing.Point(12, 3);
            this.buttonAddStrips.Name = "buttonAddStrips";
            this.buttonAddStrips.Size = new System.Drawing.Size(58, 22);
            this.buttonAddStrips.TabIndex = 1;
            this.buttonAddStrips.Text = "Strips";
            this.buttonAddStrips.UseVisualStyleBackColor = false;
            this.buttonAddStrips.Click += new System.EventHandler(this.buttonAddStrips_Click);
            // 
            // pageTable
            // 
            this.pageTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageTable.Image = ((System.Drawing.Image)(resources.GetObject("pageTable.Image")));
            this.pageTable.InvisibleVisible = false;
            this.pageTable.Location = new System.Drawing.Point(0, 0);
            this.pageTable.Name = "pageTable";
            this.pageTable.Padding = new System.Windows.Forms.Padding(0, 4, 1, 4);
            this.pageTable.Size = new System.Drawing.Size(481, 500);
            this.pageTable.TabIndex = 3;
            this.pageTable.Text = "Table";
            this.pageTable.Visible = false;
            // 
            // StiCloudChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TabControl);
            this.Name = "StiCloudChartControl";
            this.Size = new System.Drawing.Size(600, 500);
            this.TabControl.ResumeLayout(false);
            this.pageConstantLines.ResumeLayout(false);
            this.tvChartConstantLinesPanel.ResumeLayout(false);
            this.toolBarConstantLines.ResumeLayout(false);
            this.toolBarConstantLines.PerformLayout();
            this.pageStrips.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.toolBarStrips.ResumeLayout(false);
            this.toolBarStrips.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Requires the owning form, whose Chart and PropertyGrid the handlers use from the first
        /// call on.
        /// </summary>
        public StiCloudChartControl(StiCloudChartForm chartWindow)
        {
            InitializeComponent();

            // In design mode only the layout is built; the form reference, texts, scaling and
            // first page setup are skipped.
            if (DesignMode) return;

            this.chartWindow = chartWindow;

            Localize();
            DoScaling();

            this.TabControl.SelectedIndex = 0;
            // The explicit call fills the grid and positions the sample for page 0, whether or not
            // assigning SelectedIndex raised SelectedIndexChanged.
            this.TabControl_SelectedIndexChanged(null, null);
        }
    }
}
