/*
 * Edits a chart's constant lines: a flat tree view lists them, one root node per line with the
 * line object in the node's Tag, and a property grid edits whichever line is selected. The
 * constructor restores form settings and the tree width, localizes the toolbar, then calls Build
 * to fill the tree and UpdateState to set which buttons are enabled. The add, remove and move
 * handlers change chart.ConstantLines and the tree together, so node order always matches list
 * order. Selecting a node points the property grid at its Tag, and closing the form saves its
 * settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Win;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// Summary description for StiConstantLinesEditorForm.
    /// </summary>
    public class StiConstantLinesEditorForm : Form
    {
        #region Fields
        /// <summary>
        /// Chart whose ConstantLines collection is read and changed directly by every toolbar
        /// action; it is only assigned outside design mode.
        /// </summary>
        private StiChart chart;
        #endregion

        #region Components
        public Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid PropertyGrid;
        private Stimulsoft.Controls.StiTreeView tvChart;
        private Stimulsoft.Controls.Win.DotNetBar.Bar stiToolBar1;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem tbClose;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem tbDown;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem tbUp;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem tbRemove;
        private System.Windows.Forms.ImageList ilButtons;
        private Stimulsoft.Controls.Win.DotNetBar.ExpandableSplitter splitter1;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem tbAddConstantLine;
        private System.ComponentModel.IContainer components;
        #endregion        

        #region Methods
        public StiConstantLinesEditorForm(StiChart chart)
        {            
            this.InitializeComponent();
            if (!this.DesignMode)
            {
                StiSettings.Load();
                StiFormSettings.Load(this);

                // The tree width is read from the "StiSeriesEditorForm" section under "Spl1",
                // falling back to the designer width of 264 when nothing is stored.
                this.tvChart.Width = StiSettings.GetInt("StiSeriesEditorForm", "Spl1", this.tvChart.Width);

                // Must be set before Build, which enumerates chart.ConstantLines.
                this.chart = chart;

                this.InitImageOffice2013();
                this.Localize();
                
                this.PropertyGrid.SetStandardPropertyTabs();
                this.PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

                // Build runs before UpdateState because UpdateState reads the node count; no node
                // is selected yet, so Up and Down start disabled while Remove is enabled if any
                // line exists.
                this.Build();
                this.UpdateState();

                this.Icon = StiAppIcons.GetDesignerIcon();
            }
            // The style is applied even in design mode, unlike the setup above.
            StiGuiHelper.ApplyStyle(this);
        }
        #endregion
        
        #region Methods.override
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Methods.InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(StiConstantLinesEditorForm));
            this.PropertyGrid = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.tvChart = new Stimulsoft.Controls.StiTreeView();
            this.stiToolBar1 = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.tbAddConstantLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbRemove = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbUp = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbDown = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbClose = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new Stimulsoft.Controls.Win.DotNetBar.ExpandableSplitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid.HelpBackColor = System.Drawing.SystemColors.Info;
            this.PropertyGrid.HelpForeColor = System.Drawing.SystemColors.InfoText;
            this.PropertyGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PropertyGrid.Location = new System.Drawing.Point(268, 25);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.Size = new System.Drawing.Size(268, 445);
            this.PropertyGrid.TabIndex = 31;
            // 
            // tvChart
            // 
            this.tvChart.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvChart.HideSelection = false;
            this.tvChart.Location = new System.Drawing.Point(0, 25);
            this.tvChart.Name = "tvChart";
            this.tvChart.Size = new System.Drawing.Size(264, 445);
            this.tvChart.TabIndex = 30;
            this.tvChart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChart_AfterSelect);
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.AccessibleDescription = "DotNetBar Bar (stiToolBar1)";
            this.stiToolBar1.AccessibleName = "DotNetBar Bar";
            this.stiToolBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.GrabHandleStyle = Stimulsoft.Controls.Win.DotNetBar.eGrabHandleStyle.Office2003;
            this.stiToolBar1.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbAddConstantLine,
            this.tbRemove,
            this.tbUp,
            this.tbDown,
            this.tbClose});
            this.stiToolBar1.Location = new System.Drawing.Point(0, 0);
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.RoundCorners = false;
            this.stiToolBar1.Size = new System.Drawing.Size(536, 25);
            this.stiToolBar1.Stretch = true;
            this.stiToolBar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.stiToolBar1.TabIndex = 32;
            this.stiToolBar1.TabStop = false;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbAddConstantLine
            // 
            this.tbAddConstantLine.Image = ((System.Drawing.Image)(resources.GetObject("tbAddConstantLine.Image")));
            this.tbAddConstantLine.Name = "tbAddConstantLine";
            this.tbAddConstantLine.PopupPositionAdjusted = false;
            this.tbAddConstantLine.Click += new System.EventHandler(this.tbAddConstantLine_Click);
            // 
            // tbRemove
            // 
            this.tbRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.PopupPositionAdjusted = false;
            this.tbRemove.Click += new System.EventHandler(this.tbRemove_Click);
            // 
            // tbUp
            // 
            this.tbUp.BeginGroup = true;
            this.tbUp.Image = ((System.Drawing.Image)(resources.GetObject("tbUp.Image")));
            this.tbUp.Name = "tbUp";
            this.tbUp.PopupPositionAdjusted = false;
            this.tbUp.Click += new System.EventHandler(this.tbUp_Click);
            // 
            // tbDown
            // 
            this.tbDown.Image = ((System.Drawing.Image)(resources.GetObject("tbDown.Image")));
            this.tbDown.Name = "tbDown";
            this.tbDown.PopupPositionAdjusted = false;
            this.tbDown.Click += new System.EventHandler(this.tbDown_Click);
            // 
            // tbClose
            // 
            this.tbClose.BeginGroup = true;
            this.tbClose.FixedSize = new System.Drawing.Size(60, 1);
            this.tbClose.Name = "tbClose";
            this.tbClose.PopupPositionAdjusted = false;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            this.ilButtons.Images.SetKeyName(0, "");
            this.ilButtons.Images.SetKeyName(1, "");
            this.ilButtons.Images.SetKeyName(2, "");
            this.ilButtons.Images.SetKeyName(3, "");
            // 
            // splitter1
            // 
            this.splitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.splitter1.BackColor2SchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.BackColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBackground;
            this.splitter1.Expandable = false;
            this.splitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.splitter1.ExpandFillColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.splitter1.ExpandLineColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.splitter1.GripDarkColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.splitter1.GripLightColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.BarBackground;
            this.splitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.splitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.splitter1.HotBackColor2SchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.splitter1.HotBackColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.splitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.splitter1.HotExpandFillColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.splitter1.HotExpandLineColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.splitter1.HotGripDarkColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.splitter1.HotGripLightColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.BarBackground;
            this.splitter1.Location = new System.Drawing.Point(264, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 445);
            this.splitter1.Style = Stimulsoft.Controls.Win.DotNetBar.eSplitterStyle.Office2003;
            this.splitter1.TabIndex = 33;
            this.splitter1.TabStop = false;
            // 
            // StiConstantLinesEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 470);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvChart);
            this.Controls.Add(this.stiToolBar1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiConstantLinesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Constant Lines Editor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StiConstantLinesEditorForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiConstantLinesEditorForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void InitImageOffice2013()
        {
            // Only with the Office 2013 look enabled; otherwise the images loaded from the form's
            // resources in InitializeComponent stay in place.
            if (StiOptions.Windows.IsOffice2013Enabled())
            {
                StiResourcesHelper.SetImage(tbAddConstantLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SeriesNew.png");
                StiResourcesHelper.SetImage(tbRemove, "Stimulsoft.Report.Design.Resources.Office2013.Dictionary.Delete.png");
                StiResourcesHelper.SetImage(tbUp, "Stimulsoft.Report.Design.Resources.Office2013.StyleDesigner.StyleUp.png");
                StiResourcesHelper.SetImage(tbDown, "Stimulsoft.Report.Design.Resources.Office2013.StyleDesigner.StyleDown.png");
            }
        }

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.tbClose.Text = StiLocalization.Get("Buttons", "Close");

            this.tbAddConstantLine.Tooltip = StiLocalization.Get("Chart", "AddConstantLine");
            this.tbRemove.Tooltip = StiLocalization.Get("Chart", "RemoveConstantLine");
            this.tbUp.Tooltip = StiLocalization.Get("Chart", "MoveConstantLineUp");
            this.tbDown.Tooltip = StiLocalization.Get("Chart", "MoveConstantLineDown");

            this.tbClose.Tooltip = StiLocalization.Get("Buttons", "Close");
        }

        private void Build()
        {
            this.tvChart.Nodes.Clear();

            // Each node label is the line's Text at the moment Build runs, so a Text edited in the
            // grid is shown only after the next rebuild, such as the one after adding a line.
            foreach (StiConstantLines item in chart.ConstantLines)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item;
                tvChart.Nodes.Add(node);
            }
            this.tvChart.ExpandAll();
        }

        private void UpdateState()
        {
            // Up and Down depend on the selected node's position in the flat root collection. With
            // three lines, index 0 disables Up, index 2 disables Down and index 1 enables both.
            // With a single line both are disabled, because index 0 is also Count - 1.
            if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
            {
                TreeNode node = this.tvChart.SelectedNode;

                int rowIndex = tvChart.Nodes.IndexOf(node);

                if (rowIndex == 0)
                {
                    tbUp.Enabled = false;
                }
                else
                {
                    tbUp.Enabled = true;
                }

                if (rowIndex == tvChart.Nodes.Count - 1)
                {
                    tbDown.Enabled = false;
                }
                else
                {
                    tbDown.Enabled = true;
                }
            }
            else
            {
                tbUp.Enabled = false;
                tbDown.Enabled = false;
            }

            // Remove is enabled whenever a node exists, even with nothing selected; the click
            // handler then returns early.
            tbRemove.Enabled = tvChart.Nodes.Count > 0;
        }

        /// <summary>
        /// Depth-first search comparing Tag by reference, descending into child nodes; it returns
        /// the first match, or null when nothing matches.
        /// </summary>
        private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag) return node;

                TreeNode node2 = GetNodeByTag(node.Nodes, tag);
                if (node2 != null) return node2;
            }
            return null;
        }

        public TreeNode GetNodeByTag(object tag)
        {
            return GetNodeByTag(tvChart.Nodes, tag);
        }

        public void SelectNodeByTag(object tag)
        {
            // An unknown tag yields null and clears the selection; a found node is scrolled into
            // view.
            tvChart.SelectedNode = GetNodeByTag(tag);
            if (tvChart.SelectedNode != null) tvChart.SelectedNode.EnsureVisible();
        }

        #endregion

        #region EventHandlers.Add
        private void tbClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void tbAddConstantLine_Click(object sender, System.EventArgs e)
        {
            // The new line is appended to the end of the chart's list, the whole tree is rebuilt,
            // and the new node is found by object reference and selected. Selecting it raises
            // AfterSelect, which loads the line into the grid and updates the button states again.
            StiConstantLines lc = new StiConstantLines();
            chart.ConstantLines.Add(lc);

            this.Build();
            this.UpdateState();
            this.SelectNodeByTag(lc);
        }
        #endregion

        #region EventHandlers.Select
        private void tvChart_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Assumes a node is selected; the grid edits the chart's own line object, so property
            // changes apply to the chart immediately.
            PropertyGrid.SelectedObject = tvChart.SelectedNode.Tag;
            this.UpdateState();
        }
        #endregion

        #region EventHandlers.Remove
        private void tbRemove_Click(object sender, System.EventArgs e)
        {
            if (tvChart.SelectedNode == null) return;

            // The line is removed from the chart first, then a neighbour is chosen: the next node
            // when the first node is removed, otherwise the previous node. Removing index 2 of
            // four selects index 1, and removing index 0 selects the former index 1. Removing the
            // only node leaves NextNode null, so nothing is selected.
            StiConstantLines item = tvChart.SelectedNode.Tag as StiConstantLines;
            chart.ConstantLines.Remove(item);

            if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
            {
                TreeNode node = this.tvChart.SelectedNode;

                int rowIndex = tvChart.Nodes.IndexOf(node);

                TreeNode newSelectedNode = null;

                if (rowIndex == 0)
                {
                    newSelectedNode = node.NextNode;
                }
                else
                {
                    newSelectedNode = node.PrevNode;
                }

                tvChart.Nodes.Remove(node);
                tvChart.SelectedNode = newSelectedNode;
            }
            else Build();

            // Refreshes the buttons for the new selection, or for an empty tree.
            this.UpdateState();
        }
        #endregion

        #region EventHandlers.Move
        /// <summary>
        /// Relies on UpdateState disabling Up for the first node and when nothing is selected. The
        /// node and the list item each move up one place; with the selection at index 2 both go to
        /// index 1. The list index is looked up separately from the tree index, but the two match
        /// as long as the order stays in step.
        /// </summary>
        private void tbUp_Click(object sender, EventArgs e)
        {
            TreeNode node1 = tvChart.SelectedNode;
            StiConstantLines item = tvChart.SelectedNode.Tag as StiConstantLines;

            int rowIndex = tvChart.Nodes.IndexOf(node1);

            tvChart.Nodes.Remove(node1);
            tvChart.Nodes.Insert(rowIndex - 1, node1);

            rowIndex = chart.ConstantLines.IndexOf(item);
            chart.ConstantLines.Remove(item);
            chart.ConstantLines.Insert(rowIndex - 1, item);

            // Reselects the moved node after its removal from the tree; this handler refreshes the
            // button states only through the AfterSelect event that the assignment may raise.
            tvChart.SelectedNode = node1;
        }

        /// <summary>
        /// Mirror of tbUp_Click; Down is disabled for the last node, so rowIndex + 1 stays within
        /// the collection.
        /// </summary>
        private void tbDown_Click(object sender, EventArgs e)
        {
            TreeNode node1 = tvChart.SelectedNode;
            StiConstantLines item = tvChart.SelectedNode.Tag as StiConstantLines;

            int rowIndex = tvChart.Nodes.IndexOf(node1);

            tvChart.Nodes.Remove(node1);
            tvChart.Nodes.Insert(rowIndex + 1, node1);

            rowIndex = chart.ConstantLines.IndexOf(item);
            chart.ConstantLines.Remove(item);
            chart.ConstantLines.Insert(rowIndex + 1, item);

            tvChart.SelectedNode = node1;
        }
        #endregion


        #region EventHandlers.KeyEvent
        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Escape closes the form even when the tree
        /// or the grid has focus.
        /// </summary>
        private void StiConstantLinesEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        #endregion

        private void StiConstantLinesEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are loaded before this form's settings are written, and then the whole
            // store is saved.
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }
    }
}
