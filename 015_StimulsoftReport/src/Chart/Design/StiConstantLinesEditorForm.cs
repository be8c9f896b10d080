/*
 * Edits a chart's constant lines in a dialog. The left tree is flat, with one node per entry of
 * chart.ConstantLines, and selecting a node shows its object in the property grid. Each node's Tag
 * holds the constant-lines object itself, so the toolbar handlers read the selection from the tree
 * and apply add, remove and reorder changes to both the chart collection and the tree. UpdateState
 * must run after such changes to enable or disable the remove and move buttons from the selection
 * and the node count.
 */
#region using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Forms;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Units;
using System.Resources;
#endregion

namespace Stimulsoft.Report.Chart.Design 
{
	/// <summary>
	/// Summary description for StiConstantLinesEditorForm.
	/// </summary>
	public class StiConstantLinesEditorForm : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// Chart whose ConstantLines collection is edited; every change made here goes straight to
		/// this collection.
		/// </summary>
		private StiChart chart;
		#endregion

		#region Controls
		public Stimulsoft.Report.Design.StiReportPropertyGrid PropertyGrid;
		private Stimulsoft.Controls.StiTreeView tvChart;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Controls.StiToolButton stiToolButton4;
		private Stimulsoft.Controls.StiToolButton tbDown;
		private Stimulsoft.Controls.StiToolButton tbUp;
		private Stimulsoft.Controls.StiToolButton stiToolButton3;
		private Stimulsoft.Controls.StiToolButton tbRemove;
		private System.Windows.Forms.ImageList ilButtons;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton tbAddConstantLine;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors, Destructors
		public StiConstantLinesEditorForm(StiChart chart)
		{
			this.InitializeComponent();
			this.chart = chart;

			if (!this.DesignMode)
				this.Localize();

			this.PropertyGrid.SetStandardPropertyTabs();
			this.PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

			// Build runs after InitializeComponent so the tree exists. UpdateState follows it, so
			// the move buttons start disabled while no node is selected.
			this.Build();
			this.UpdateState();
            
            if (!this.DesignMode && !this.DesignMode)
                this.Icon = StiAppIcons.GetDesignerIcon();

		}

        private void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ConstantLinesEditorForm");

            this.tbClose.Text = StiLocalization.Get("Buttons", "Close");
            this.toolTip1.SetToolTip(this.tbAddConstantLine, StiLocalization.Get("Chart", "AddConstantLine"));
            this.toolTip1.SetToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveConstantLine"));
            this.toolTip1.SetToolTip(this.tbUp, StiLocalization.Get("Chart", "MoveConstantLineUp"));
            this.toolTip1.SetToolTip(this.tbDown, StiLocalization.Get("Chart", "MoveConstantLineDown"));
            this.toolTip1.SetToolTip(this.tbClose, StiLocalization.Get("Buttons", "Close"));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiConstantLinesEditorForm));
            this.PropertyGrid = new Stimulsoft.Report.Design.StiReportPropertyGrid();
            this.tvChart = new Stimulsoft.Controls.StiTreeView();
            this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
            this.tbClose = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
            this.tbDown = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbRemove = new Stimulsoft.Controls.StiToolButton();
            this.tbAddConstantLine = new Stimulsoft.Controls.StiToolButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.stiToolBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid.HelpBackColor = System.Drawing.SystemColors.Info;
            this.PropertyGrid.HelpForeColor = System.Drawing.SystemColors.InfoText;
            this.PropertyGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PropertyGrid.Location = new System.Drawing.Point(264, 28);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.Size = new System.Drawing.Size(272, 442);
            this.PropertyGrid.TabIndex = 31;
            this.PropertyGrid.Text = "stiPropertyGrid1";
            this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // tvChart
            // 
            this.tvChart.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvChart.HideSelection = false;
            this.tvChart.ImageIndex = -1;
            this.tvChart.Location = new System.Drawing.Point(0, 28);
            this.tvChart.Name = "tvChart";
            this.tvChart.SelectedImageIndex = -1;
            this.tvChart.Size = new System.Drawing.Size(264, 442);
            this.tvChart.TabIndex = 30;
            this.tvChart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChart_AfterSelect);
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.tbClose,
                                                                                      this.stiToolButton4,
                                                                                      this.tbDown,
                                                                                      this.tbUp,
                                                                                      this.stiToolButton3,
                                                                                      this.tbRemove,
                                                                                      this.tbAddConstantLine});
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.DockPadding.Bottom = 3;
            this.stiToolBar1.DockPadding.Left = 12;
            this.stiToolBar1.DockPadding.Right = 3;
            this.stiToolBar1.DockPadding.Top = 3;
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Size = new System.Drawing.Size(536, 28);
            this.stiToolBar1.TabIndex = 32;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbClose
            // 
            this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbClose.Draw3DButton = false;
            this.tbClose.DropDownMenu = null;
            this.tbClose.HotDragDrop = false;
            this.tbClose.Location = new System.Drawing.Point(116, 3);
            this.tbClose.Name = "tbClose";
            this.tbClose.Size = new System.Drawing.Size(72, 22);
            this.tbClose.TabIndex = 3;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // stiToolButton4
            // 
            this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton4.Draw3DButton = false;
            this.stiToolButton4.DropDownMenu = null;
            this.stiToolButton4.HotDragDrop = false;
            this.stiToolButton4.Location = new System.Drawing.Point(108, 3);
            this.stiToolButton4.Name = "stiToolButton4";
            this.stiToolButton4.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton4.TabIndex = 11;
            // 
            // tbDown
            // 
            this.tbDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDown.Draw3DButton = false;
            this.tbDown.DropDownMenu = null;
            this.tbDown.HotDragDrop = false;
            this.tbDown.Image = ((System.Drawing.Image)(resources.GetObject("tbDown.Image")));
            this.tbDown.ImageIndex = 3;
            this.tbDown.ImageList = this.ilButtons;
            this.tbDown.Location = new System.Drawing.Point(86, 3);
            this.tbDown.Name = "tbDown";
            this.tbDown.Size = new System.Drawing.Size(22, 22);
            this.tbDown.TabIndex = 6;
            this.tbDown.Click += new System.EventHandler(this.tbDown_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbUp
            // 
            this.tbUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbUp.Draw3DButton = false;
            this.tbUp.DropDownMenu = null;
            this.tbUp.HotDragDrop = false;
            this.tbUp.Image = ((System.Drawing.Image)(resources.GetObject("tbUp.Image")));
            this.tbUp.ImageIndex = 2;
            this.tbUp.ImageList = this.ilButtons;
            this.tbUp.Location = new System.Drawing.Point(64, 3);
            this.tbUp.Name = "tbUp";
            this.tbUp.Size = new System.Drawing.Size(22, 22);
            this.tbUp.TabIndex = 5;
            this.tbUp.Click += new System.EventHandler(this.tbUp_Click);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Draw3DButton = false;
            this.stiToolButton3.DropDownMenu = null;
            this.stiToolButton3.HotDragDrop = false;
            this.stiToolButton3.Location = new System.Drawing.Point(56, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 2;
            // 
            // tbRemove
            // 
            this.tbRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemove.Draw3DButton = false;
            this.tbRemove.DropDownMenu = null;
            this.tbRemove.HotDragDrop = false;
            this.tbRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.ImageIndex = 1;
            this.tbRemove.ImageList = this.ilButtons;
            this.tbRemove.Location = new System.Drawing.Point(34, 3);
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.Size = new System.Drawing.Size(22, 22);
            this.tbRemove.TabIndex = 1;
            this.tbRemove.Click += new System.EventHandler(this.tbRemove_Click);
            // 
            // tbAddConstantLine
            // 
            this.tbAddConstantLine.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddConstantLine.Draw3DButton = false;
            this.tbAddConstantLine.DropDownMenu = null;
            this.tbAddConstantLine.HotDragDrop = false;
            this.tbAddConstantLine.Image = ((System.Drawing.Image)(resources.GetObject("tbAddConstantLine.Image")));
            this.tbAddConstantLine.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbAddConstantLine.ImageIndex = 0;
            this.tbAddConstantLine.ImageList = this.ilButtons;
            this.tbAddConstantLine.Location = new System.Drawing.Point(12, 3);
            this.tbAddConstantLine.Name = "tbAddConstantLine";
            this.tbAddConstantLine.Size = new System.Drawing.Size(22, 22);
            this.tbAddConstantLine.TabIndex = 0;
            this.tbAddConstantLine.Click += new System.EventHandler(this.tbAddConstantLine_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(264, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 442);
            this.splitter1.TabIndex = 33;
            this.splitter1.TabStop = false;
            // 
            // StiConstantLinesEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 470);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.splitter1,
                                                                          this.PropertyGrid,
                                                                          this.tvChart,
                                                                          this.stiToolBar1});
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiConstantLinesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Constant Lines Editor";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiConstantLinesEditorForm_KeyDown);
            this.stiToolBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Methods
		/// <summary>
		/// Adds one top-level node per constant line in collection order, so a node's tree index
		/// matches the line's list index.
		/// </summary>
		private void Build()
		{
			this.tvChart.Nodes.Clear();
			
			foreach (StiConstantLines constantLines in this.chart.ConstantLines)
			{
				TreeNode nodeSeries = new TreeNode(constantLines.Text);
				nodeSeries.Tag = constantLines;

				this.tvChart.Nodes.Add(nodeSeries);
			}

			this.tvChart.ExpandAll();
		}

		/// <summary>
		/// Up is off at the first index and Down at the last. With three nodes, index 0 gives Up
		/// off and Down on, and index 2 gives Up on and Down off. Remove depends only on there
		/// being any node.
		/// </summary>
		private void UpdateState()
		{
			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				TreeNode sNode = this.tvChart.SelectedNode;
				int index = tvChart.Nodes.IndexOf(sNode);

				if (index == 0)
					this.tbUp.Enabled = false;
				else
					this.tbUp.Enabled = true;

				if (index == tvChart.Nodes.Count - 1)
					this.tbDown.Enabled = false;
				else
					this.tbDown.Enabled = true;
			}
			else
			{
				this.tbUp.Enabled = false;
				this.tbDown.Enabled = false;
			}

			this.tbRemove.Enabled = this.tvChart.Nodes.Count > 0;
		}

		/// <summary>
		/// Depth-first search that compares Tag by reference and returns the first match, or null
		/// when nothing matches.
		/// </summary>
		private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == tag)
					return node;
				else
				{
					TreeNode n = GetNodeByTag(node.Nodes, tag);
					if (n != null)
						return n;
				}
			}
			return null;
		}

		public TreeNode GetNodeByTag(object tag)
		{
			return GetNodeByTag(this.tvChart.Nodes, tag);
		}

		/// <summary>
		/// Setting SelectedNode raises AfterSelect, which loads the property grid and refreshes the
		/// buttons. A tag with no node clears the selection.
		/// </summary>
		public void SelectNodeByTag(object tag)
		{
			this.tvChart.SelectedNode = GetNodeByTag(tag);
			if (this.tvChart.SelectedNode != null) this.tvChart.SelectedNode.EnsureVisible();
		}
		#endregion

		#region Handlers
		private void tbClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rebuilds the tree before selecting so the new node exists. The line is then found by
		/// reference, which opens it in the grid.
		/// </summary>
		private void tbAddConstantLine_Click(object sender, System.EventArgs e)
		{
			StiConstantLines constantLines = new StiConstantLines();
			this.chart.ConstantLines.Add(constantLines);
			this.Build();
			this.UpdateState();

			this.SelectNodeByTag(constantLines);
		}

		private void tvChart_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.PropertyGrid.SelectedObject = this.tvChart.SelectedNode.Tag;
			this.UpdateState();
		}

		/// <summary>
		/// The object leaves the chart first, then the selection moves to a neighbour before the
		/// node is dropped. The first node hands over to the next one and any other node to the
		/// previous one, so removing index 2 of 3 selects index 1. Otherwise the tree is rebuilt
		/// from the collection.
		/// </summary>
		private void tbRemove_Click(object sender, System.EventArgs e)
		{
			if (this.tvChart.SelectedNode == null)
				return;

			StiConstantLines constantLines = this.tvChart.SelectedNode.Tag as StiConstantLines;
			this.chart.ConstantLines.Remove(constantLines);

			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				TreeNode sNode = this.tvChart.SelectedNode;
				int index = tvChart.Nodes.IndexOf(sNode);
				TreeNode newNode = null;

				if (index == 0) newNode = sNode.NextNode;
				else			newNode = sNode.PrevNode;

				this.tvChart.Nodes.Remove(sNode);
				this.tvChart.SelectedNode = newNode;
			}
			else 
				this.Build();

			this.UpdateState();			
		}

		/// <summary>
		/// Moves the line one place up in the tree and in the chart collection, each by its own
		/// index; a node at 2 is reinserted at 1. It relies on UpdateState disabling this button
		/// when no node or the first node is selected.
		/// </summary>
		private void tbUp_Click(object sender, System.EventArgs e)
		{
			TreeNode sNode = tvChart.SelectedNode;
			StiConstantLines entry = (this.tvChart.SelectedNode.Tag as StiConstantLines);

			int selected = this.tvChart.Nodes.IndexOf(sNode);
			this.tvChart.Nodes.Remove(sNode);
			this.tvChart.Nodes.Insert(selected - 1, sNode);
			selected = this.chart.ConstantLines.IndexOf(entry);
			this.chart.ConstantLines.Remove(entry);
			this.chart.ConstantLines.Insert(selected - 1, entry);

			this.tvChart.SelectedNode = sNode;
		}

		/// <summary>
		/// Mirror of the up move: a node at 0 of 3 goes to 1, and the button is off at the last
		/// index.
		/// </summary>
		private void tbDown_Click(object sender, System.EventArgs e)
		{
			TreeNode sNode = tvChart.SelectedNode;
			StiConstantLines entry = (this.tvChart.SelectedNode.Tag as StiConstantLines);

			int selected = this.tvChart.Nodes.IndexOf(sNode);
			this.tvChart.Nodes.Remove(sNode);
			this.tvChart.Nodes.Insert(selected + 1, sNode);
			selected = this.chart.ConstantLines.IndexOf(entry);
			this.chart.ConstantLines.Remove(entry);
			this.chart.ConstantLines.Insert(selected + 1, entry);

			this.tvChart.SelectedNode = sNode;
		}

		/// <summary>
		/// KeyPreview, set in InitializeComponent, lets the form see Escape before the focused
		/// control does.
		/// </summary>
		private void StiConstantLinesEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}
		#endregion
	}
}
