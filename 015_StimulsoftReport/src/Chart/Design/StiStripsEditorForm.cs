/*
 * Shows a chart's strips in a flat tree, one node per strip with the strip object stored in the
 * node's Tag, and shows the selected strip in a property grid. Toolbar buttons add, remove and
 * reorder strips. Each edit changes both the chart's Strips collection and the tree nodes, so a
 * node's index matches its strip's index. Build rebuilds the tree from the collection. UpdateState
 * enables the move and remove buttons from the selected node's position, and the handlers call it
 * after edits. Close or Escape shuts the form.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Design.PropertyGrid;

#endregion

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Summary description for StiStripsEditorForm.
	/// </summary>
	public class StiStripsEditorForm : System.Windows.Forms.Form
	{
		#region Stimulsoft.Report.Designer
		/// <summary>
		/// The chart whose Strips collection this form edits directly, so every add, remove and
		/// move takes effect on the chart at once.
		/// </summary>
		private StiChart chart;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Controls.StiToolButton stiToolButton4;
		private Stimulsoft.Controls.StiToolButton tbDown;
		private Stimulsoft.Controls.StiToolButton tbUp;
		private Stimulsoft.Controls.StiToolButton stiToolButton3;
		private Stimulsoft.Controls.StiToolButton tbRemove;
		private Stimulsoft.Controls.StiTreeView tvChart;
		public Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid PropertyGrid;
		private System.Windows.Forms.ImageList ilButtons;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton tbAddStrip;
		
		#endregion Stimulsoft.Report.Designer

		#region Methods
		private void Localize()
		{
			this.Text = StiLocalization.Get("Chart", "StripsEditorForm");
			this.tbClose.Text = StiLocalization.Get("Buttons", "Close");
			toolTip1.SetToolTip(this.tbAddStrip, StiLocalization.Get("Chart", "AddStrip"));
			toolTip1.SetToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveStrip"));
			toolTip1.SetToolTip(this.tbUp, StiLocalization.Get("Chart", "MoveStripUp"));
			toolTip1.SetToolTip(this.tbDown, StiLocalization.Get("Chart", "MoveStripDown"));
			toolTip1.SetToolTip(this.tbClose, StiLocalization.Get("Buttons", "Close"));
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run first because Localize and the property grid setup use the
		/// controls it creates. UpdateState runs after Build, and with no node selected yet it
		/// leaves up and down disabled.
		/// </summary>
		public StiStripsEditorForm(StiChart chart)
		{
			InitializeComponent();

            this.chart = chart;
			if (!this.DesignMode)Localize();

            PropertyGrid.SetStandardPropertyTabs();
			#region Properties
			this.PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;
			#endregion Properties
			

			this.Build();
			this.UpdateState();
			if (!this.DesignMode)this.Icon = StiAppIcons.GetDesignerIcon();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiStripsEditorForm));
			this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
			this.tbClose = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
			this.tbDown = new Stimulsoft.Controls.StiToolButton();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.tbUp = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
			this.tbRemove = new Stimulsoft.Controls.StiToolButton();
			this.tbAddStrip = new Stimulsoft.Controls.StiToolButton();
			this.tvChart = new Stimulsoft.Controls.StiTreeView();
			this.PropertyGrid = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.stiToolBar1.SuspendLayout();
			this.SuspendLayout();
			this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tbClose,
																					  this.stiToolButton4,
																					  this.tbDown,
																					  this.tbUp,
																					  this.stiToolButton3,
																					  this.tbRemove,
																					  this.tbAddStrip});
			this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.stiToolBar1.DockPadding.Bottom = 3;
			this.stiToolBar1.DockPadding.Left = 12;
			this.stiToolBar1.DockPadding.Right = 3;
			this.stiToolBar1.DockPadding.Top = 3;
			this.stiToolBar1.Name = "stiToolBar1";
			this.stiToolBar1.Size = new System.Drawing.Size(536, 28);
			this.stiToolBar1.TabIndex = 33;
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
			this.stiToolButton4.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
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
			this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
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
			// tbAddStrip
			// 
			this.tbAddStrip.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbAddStrip.Draw3DButton = false;
			this.tbAddStrip.DropDownMenu = null;
			this.tbAddStrip.HotDragDrop = false;
			this.tbAddStrip.Image = ((System.Drawing.Image)(resources.GetObject("tbAddStrip.Image")));
			this.tbAddStrip.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbAddStrip.ImageIndex = 0;
			this.tbAddStrip.ImageList = this.ilButtons;
			this.tbAddStrip.Location = new System.Drawing.Point(12, 3);
			this.tbAddStrip.Name = "tbAddStrip";
			this.tbAddStrip.Size = new System.Drawing.Size(22, 22);
			this.tbAddStrip.TabIndex = 0;
			this.tbAddStrip.Click += new System.EventHandler(this.tbAddStrip_Click);
			// 
			// tvChart
			// 
			this.tvChart.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvChart.HideSelection = false;
			this.tvChart.ImageIndex = -1;
			this.tvChart.Location = new System.Drawing.Point(0, 28);
			this.tvChart.Name = "tvChart";
			this.tvChart.SelectedImageIndex = -1;
			this.tvChart.Size = new System.Drawing.Size(264, 450);
			this.tvChart.TabIndex = 34;
			this.tvChart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChart_AfterSelect);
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
			this.PropertyGrid.Size = new System.Drawing.Size(272, 450);
			this.PropertyGrid.TabIndex = 35;
			this.PropertyGrid.Text = "stiPropertyGrid1";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// StiStripsEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 478);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PropertyGrid,
																		  this.tvChart,
																		  this.stiToolBar1});
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiStripsEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Strips Editor";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiStripsEditorForm_KeyDown);
			this.stiToolBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Methods.Service
		/// <summary>
		/// Adds the nodes in collection order, so node index equals strip index. Clearing the nodes
		/// also drops the current selection, so callers reselect afterwards.
		/// </summary>
		private void Build()
		{
			this.tvChart.Nodes.Clear();
			foreach (StiStrips strip in this.chart.Strips)
			{
				System.Windows.Forms.TreeNode node1 = new System.Windows.Forms.TreeNode(strip.Text);
				node1.Tag = strip;
				this.tvChart.Nodes.Add(node1);
			}
		
			this.tvChart.ExpandAll();
		}

		/// <summary>
		/// Example with three nodes: selecting index 0 disables up and enables down, and selecting
		/// index 2 does the reverse. Remove stays enabled whenever any node exists, even with no
		/// selection, because tbRemove_Click returns early in that case.
		/// </summary>
		private void UpdateState()
		{
			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				System.Windows.Forms.TreeNode node = this.tvChart.SelectedNode;
				int index = this.tvChart.Nodes.IndexOf(node);
				if (index == 0)
					this.tbUp.Enabled = false;
				else 
					this.tbUp.Enabled = true;
				if (index == this.tvChart.Nodes.Count - 1)
					this.tbDown.Enabled = false;
				else 
					this.tbDown.Enabled = true;
			}
			else
			{
				this.tbUp.Enabled = false;
				this.tbDown.Enabled = false;
			}
			this.tbRemove.Enabled = this.tvChart.Nodes.Count > 0 ;
		}

		/// <summary>
		/// Depth-first search that compares tags by reference with ==, and returns the first match
		/// or null.
		/// </summary>
		private System.Windows.Forms.TreeNode GetNodeByTag(
			System.Windows.Forms.TreeNodeCollection nodes, object tag)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes) 
			{
				if (node.Tag == tag)
					return node;
				System.Windows.Forms.TreeNode foundedNode = GetNodeByTag(node.Nodes, tag);
				if (foundedNode != null)
					return foundedNode;
			}
			return null;
		}

		public System.Windows.Forms.TreeNode GetNodeByTag(object tag)
		{
			return GetNodeByTag(this.tvChart.Nodes, tag);
		}

		/// <summary>
		/// When no node carries the tag, the selection becomes null and nothing is scrolled into
		/// view.
		/// </summary>
		public void SelectNodeByTag(object tag)
		{
			this.tvChart.SelectedNode = GetNodeByTag(tag);
			if (this.tvChart.SelectedNode != null)
				this.tvChart.SelectedNode.EnsureVisible();
		}
		#endregion

		#endregion

		#region Handlers
		private void tbClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#region Handlers.Tree
		/// <summary>
		/// The new strip is appended before the tree is rebuilt, so its node lands last. Its
		/// default brush is a vertical gradient (angle 90) between two colours with alpha 100.
		/// Selecting it afterwards shows it in the property grid through AfterSelect.
		/// </summary>
		private void tbAddStrip_Click(object sender, System.EventArgs e)
		{
			StiStrips strip = new StiStrips();
			this.chart.Strips.Add(strip);
            StiBrush brush = new StiGradientBrush(
                Color.FromArgb(100, 250, 240, 150), 
                Color.FromArgb(100, 150, 120, 60), 90);
            strip.StripBrush = brush;
            
            this.Build();
			this.UpdateState();
			this.SelectNodeByTag(strip);
		}

		private void tvChart_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// AfterSelect fires only for an actual selection, so SelectedNode is set here. Its Tag
			// is the strip object itself, so edits in the grid change the chart's strip.
			this.PropertyGrid.SelectedObject = this.tvChart.SelectedNode.Tag;
			this.UpdateState();
		}
		/// <summary>
		/// Does nothing when no node is selected.
		/// </summary>
		private void tbRemove_Click(object sender, System.EventArgs e)
		{
			if (this.tvChart.SelectedNode == null)
				return;
			// The strip leaves the chart first, then its node leaves the tree. A neighbour becomes
			// the new selection: the next node when the first node is removed, otherwise the
			// previous one. Example: removing index 2 of three selects index 1. Removing the only
			// node leaves no selection.
			StiStrips strip = this.tvChart.SelectedNode.Tag as StiStrips;
			this.chart.Strips.Remove(strip);

			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				System.Windows.Forms.TreeNode node = this.tvChart.SelectedNode;
				int index = this.tvChart.Nodes.IndexOf(node);
				System.Windows.Forms.TreeNode newSelected = null;
				if (index == 0)
					newSelected = node.NextNode;
				else 
					newSelected = node.PrevNode;

				this.tvChart.Nodes.Remove(node);
				this.tvChart.SelectedNode = newSelected;
			}
			else 
				this.Build();

			this.UpdateState();
		}

		/// <summary>
		/// Requires a selected node that is not the first, which UpdateState ensures by disabling
		/// the button. Example: the node at index 2 is taken out and reinserted at 1. The strip's
		/// own index is then looked up separately in the chart collection and moved the same way.
		/// </summary>
		private void tbUp_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TreeNode node = this.tvChart.SelectedNode;
			StiStrips strip = this.tvChart.SelectedNode.Tag as StiStrips;
			int index = this.tvChart.Nodes.IndexOf(node);
			this.tvChart.Nodes.Remove(node);
			this.tvChart.Nodes.Insert(index - 1, node);

			index = this.chart.Strips.IndexOf(strip);
			this.chart.Strips.Remove(strip);
			this.chart.Strips.Insert(index - 1, strip);
			

			// Reselects the moved node, because taking it out of the tree changes the selection.
			this.tvChart.SelectedNode = node;
		}

		/// <summary>
		/// Mirror of tbUp_Click. It requires a selected node that is not the last, so index + 1
		/// stays within the collection after the removal.
		/// </summary>
		private void tbDown_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TreeNode node = this.tvChart.SelectedNode;
			StiStrips strip = this.tvChart.SelectedNode.Tag as StiStrips;
			int index = this.tvChart.Nodes.IndexOf(node);
			this.tvChart.Nodes.Remove(node);
			this.tvChart.Nodes.Insert(index + 1, node);
            
			index = this.chart.Strips.IndexOf(strip);
			this.chart.Strips.Remove(strip);
			this.chart.Strips.Insert(index + 1, strip);
			
			this.tvChart.SelectedNode = node;
		}
		
		#endregion

		
		private void StiStripsEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview, set in InitializeComponent, lets the form receive Escape even while the
			// tree or grid has focus.
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)this.Close();
		}
		#endregion
	}
}
