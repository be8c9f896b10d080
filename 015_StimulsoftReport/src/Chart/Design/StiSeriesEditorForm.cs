/*
 * Edits the series list of a StiChart in a dialog. The left tree holds one node per series, with
 * the series object in the node's Tag, and the property grid on the right edits whichever node is
 * selected. Toolbar buttons add a series picked from a drop-down, remove or reorder the selected
 * series, or open the chart wizard, and each change is written straight into chart.Series. After a
 * change the tree is either rebuilt by Build or patched to match, and UpdateState sets the buttons
 * from the selected node's position. The form's size and the tree width are restored in the
 * constructor and saved when the form closes.
 */
#region Using directives

using System;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Chart.Design
{
	public class StiSeriesEditorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The chart whose Series collection is changed in place by every add, remove and move, so
		/// edits take effect immediately.
		/// </summary>
		private StiChart chart = null;

		#region Designer vars
		private System.ComponentModel.IContainer components;
		public Stimulsoft.Report.Design.StiReportPropertyGrid PropertyGrid;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Controls.StiToolButton stiToolButton2;
		private Stimulsoft.Controls.StiToolButton tbDown;
		private Stimulsoft.Controls.StiToolButton tbUp;
		private Stimulsoft.Controls.StiToolButton stiToolButton3;
		private Stimulsoft.Controls.StiToolButton tbRemove;
		private System.Windows.Forms.ImageList ilButtons;
		private System.Windows.Forms.ContextMenu cmSeries;
		private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
		private Stimulsoft.Controls.StiTreeView tvChart;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton tbAddSeries;
		private Stimulsoft.Controls.StiToolButton toolButtonRunChartWizard;
		private Stimulsoft.Controls.StiToolButton stiToolButton4;
		private System.Windows.Forms.Splitter splitter1;
		#endregion

		/// <summary>
		/// Maps each menu item built in cmSeries_Popup to the series instance that clicking it will
		/// add; it is rebuilt on every popup.
		/// </summary>
		private System.Collections.Hashtable menuItemsSeries;

		/// <summary>
		/// Build reads this.chart, so the chart must be assigned before Build runs.
		/// </summary>
		public StiSeriesEditorForm(StiChart chart)
		{
			InitializeComponent();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.chart = chart;

			if (!this.DesignMode)
			{
				this.Localize();
			}

			//Load form sizes and location
			StiSettings.Load();
			StiFormSettings.Load(this);
			// Spl1 holds the tree width stored when the form closes; the designer width of 264 is
			// used when nothing is stored.
			this.tvChart.Width = StiSettings.GetInt("StiSeriesEditorForm", "Spl1", this.tvChart.Width);

			this.PropertyGrid.SetStandardPropertyTabs();
			this.PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

			this.Build();
			// Sets the button states for the freshly built tree before the form is shown.
			this.UpdateState();

			if (!this.DesignMode)Icon = StiAppIcons.GetDesignerIcon();
		}

		private void Localize()
		{
			this.Text = StiLocalization.Get("Chart", "SeriesEditorForm");

			this.tbClose.Text = StiLocalization.Get("Buttons", "Close");
			this.toolButtonRunChartWizard.Text = StiLocalization.Get("Chart", "RunChartWizard");
			this.toolTip1.SetToolTip(this.toolButtonRunChartWizard, StiHint.CreateHint(StiLocalization.Get("Chart", "RunChartWizard")));

			this.toolTip1.SetToolTip(this.tbAddSeries, StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries")));
			this.toolTip1.SetToolTip(this.tbRemove, StiHint.CreateHint(StiLocalization.Get("Chart", "RemoveSeries")));
			this.toolTip1.SetToolTip(this.tbUp, StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesUp")));
			this.toolTip1.SetToolTip(this.tbDown, StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesDown")));
			this.toolTip1.SetToolTip(this.tbClose, StiHint.CreateHint(StiLocalization.Get("Buttons", "Close")));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Stimulsoft.Report.Chart.Design.StiSeriesEditorForm));
			this.tvChart = new Stimulsoft.Controls.StiTreeView();
			this.PropertyGrid = new Stimulsoft.Report.Design.StiReportPropertyGrid();
			this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
			this.tbClose = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonRunChartWizard = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
			this.tbDown = new Stimulsoft.Controls.StiToolButton();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.tbUp = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
			this.tbRemove = new Stimulsoft.Controls.StiToolButton();
			this.tbAddSeries = new Stimulsoft.Controls.StiToolButton();
			this.cmSeries = new System.Windows.Forms.ContextMenu();
			this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.stiToolBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvChart
			// 
			this.tvChart.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvChart.HideSelection = false;
			this.tvChart.ImageIndex = -1;
			this.tvChart.Location = new System.Drawing.Point(0, 28);
			this.tvChart.Name = "tvChart";
			this.tvChart.SelectedImageIndex = -1;
			this.tvChart.Size = new System.Drawing.Size(264, 401);
			this.tvChart.TabIndex = 6;
			this.tvChart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChart_AfterSelect);
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.CommandsVisibleIfAvailable = true;
			this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.HelpForeColor = System.Drawing.SystemColors.InfoText;
			this.PropertyGrid.LargeButtons = false;
			this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PropertyGrid.Location = new System.Drawing.Point(267, 28);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.ScrollOffset = 0;
			this.PropertyGrid.Size = new System.Drawing.Size(229, 401);
			this.PropertyGrid.TabIndex = 27;
			this.PropertyGrid.Text = "stiPropertyGrid1";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// stiToolBar1
			// 
			this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tbClose,
																					  this.stiToolButton4,
																					  this.toolButtonRunChartWizard,
																					  this.stiToolButton2,
																					  this.tbDown,
																					  this.tbUp,
																					  this.stiToolButton3,
																					  this.tbRemove,
																					  this.tbAddSeries});
			this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.stiToolBar1.DockPadding.Bottom = 3;
			this.stiToolBar1.DockPadding.Left = 12;
			this.stiToolBar1.DockPadding.Right = 3;
			this.stiToolBar1.DockPadding.Top = 3;
			this.stiToolBar1.Name = "stiToolBar1";
			this.stiToolBar1.Size = new System.Drawing.Size(496, 28);
			this.stiToolBar1.TabIndex = 29;
			this.stiToolBar1.Text = "stiToolBar1";
			// 
			// tbClose
			// 
			this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbClose.Draw3DButton = false;
			this.tbClose.DropDownMenu = null;
			this.tbClose.HotDragDrop = false;
			this.tbClose.Location = new System.Drawing.Point(241, 3);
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
			this.stiToolButton4.Location = new System.Drawing.Point(233, 3);
			this.stiToolButton4.Name = "stiToolButton4";
			this.stiToolButton4.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton4.TabIndex = 11;
			// 
			// toolButtonRunChartWizard
			// 
			this.toolButtonRunChartWizard.AutoSize = true;
			this.toolButtonRunChartWizard.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonRunChartWizard.Draw3DButton = false;
			this.toolButtonRunChartWizard.DropDownMenu = null;
			this.toolButtonRunChartWizard.HotDragDrop = false;
			this.toolButtonRunChartWizard.Location = new System.Drawing.Point(130, 3);
			this.toolButtonRunChartWizard.Name = "toolButtonRunChartWizard";
			this.toolButtonRunChartWizard.Size = new System.Drawing.Size(103, 22);
			this.toolButtonRunChartWizard.TabIndex = 10;
			this.toolButtonRunChartWizard.Text = "Run Chart &Wizard";
			this.toolButtonRunChartWizard.Click += new System.EventHandler(this.toolButtonRunChartWizard_Click);
			// 
			// stiToolButton2
			// 
			this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton2.Draw3DButton = false;
			this.stiToolButton2.DropDownMenu = null;
			this.stiToolButton2.HotDragDrop = false;
			this.stiToolButton2.Location = new System.Drawing.Point(122, 3);
			this.stiToolButton2.Name = "stiToolButton2";
			this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton2.TabIndex = 9;
			// 
			// tbDown
			// 
			this.tbDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbDown.Draw3DButton = false;
			this.tbDown.DropDownMenu = null;
			this.tbDown.HotDragDrop = false;
			this.tbDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbDown.Image")));
			this.tbDown.ImageIndex = 3;
			this.tbDown.ImageList = this.ilButtons;
			this.tbDown.Location = new System.Drawing.Point(100, 3);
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
			this.tbUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbUp.Image")));
			this.tbUp.ImageIndex = 2;
			this.tbUp.ImageList = this.ilButtons;
			this.tbUp.Location = new System.Drawing.Point(78, 3);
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
			this.stiToolButton3.Location = new System.Drawing.Point(70, 3);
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
			this.tbRemove.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRemove.Image")));
			this.tbRemove.ImageIndex = 1;
			this.tbRemove.ImageList = this.ilButtons;
			this.tbRemove.Location = new System.Drawing.Point(48, 3);
			this.tbRemove.Name = "tbRemove";
			this.tbRemove.Size = new System.Drawing.Size(22, 22);
			this.tbRemove.TabIndex = 1;
			this.tbRemove.Click += new System.EventHandler(this.tbRemove_Click);
			// 
			// tbAddSeries
			// 
			this.tbAddSeries.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbAddSeries.Draw3DButton = false;
			this.tbAddSeries.DropDownMenu = this.cmSeries;
			this.tbAddSeries.HotDragDrop = false;
			this.tbAddSeries.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddSeries.Image")));
			this.tbAddSeries.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbAddSeries.ImageIndex = 0;
			this.tbAddSeries.ImageList = this.ilButtons;
			this.tbAddSeries.Location = new System.Drawing.Point(12, 3);
			this.tbAddSeries.Name = "tbAddSeries";
			this.tbAddSeries.Size = new System.Drawing.Size(36, 22);
			this.tbAddSeries.TabIndex = 0;
			// 
			// cmSeries
			// 
			this.cmSeries.Popup += new System.EventHandler(this.cmSeries_Popup);
			// 
			// stiMenuProvider1
			// 
			this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(264, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 401);
			this.splitter1.TabIndex = 30;
			this.splitter1.TabStop = false;
			// 
			// StiSeriesEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 429);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PropertyGrid,
																		  this.splitter1,
																		  this.tvChart,
																		  this.stiToolBar1});
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSeriesEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Series Editor";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiSeriesEditorForm_KeyDown);
			this.Closed += new System.EventHandler(this.StiBandForm_Closed);
			this.stiToolBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clears and refills the tree, one top-level node per series, labelled as the title
		/// followed by the series text in brackets. Any previous selection is lost, so callers
		/// reselect a node or call UpdateState.
		/// </summary>
		private void Build()
		{
			this.tvChart.Nodes.Clear();
			foreach (StiSeries item in this.chart.Series)
			{
				TreeNode seriesNode = new TreeNode(item.Title + " [" + item.ToString() + "]");
				seriesNode.Tag = item;
				this.tvChart.Nodes.Add(seriesNode);
			}
			this.tvChart.ExpandAll();
		}

		/// <summary>
		/// Reloads the settings, then writes the form's size and the current tree width under Spl1
		/// and saves them.
		/// </summary>
		private void StiBandForm_Closed(object sender, System.EventArgs e)
		{
			//Save form sizes and location
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Set("StiSeriesEditorForm", "Spl1", this.tvChart.Width);
			StiSettings.Save();
		}

		private void tbClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rebuilds the drop-down each time it opens from the series types the chart area reports.
		/// Each type is instantiated, and types whose instance is not a StiSeries are skipped.
		/// Because the instances are new on each popup, adding twice never inserts the same object
		/// twice.
		/// </summary>
		private void cmSeries_Popup(object sender, System.EventArgs e)
		{
			this.cmSeries.MenuItems.Clear();
			this.menuItemsSeries = new Hashtable();
			System.Type[] types = this.chart.Area.GetSeriesTypes();
			foreach (System.Type type in types)
			{
				StiSeries series = StiActivator.CreateObject(type) as StiSeries;
				if (series != null)
				{
					System.Windows.Forms.MenuItem menuItem = new MenuItem(series.ToString(), new EventHandler(OnSeriesAddClick));
					this.cmSeries.MenuItems.Add(menuItem);
					this.menuItemsSeries[menuItem] = series;
				}
			}
			StiMenuProvider.AddMenuProviderToMenu(this.cmSeries, this.stiMenuProvider1);
		}

		private void OnSeriesAddClick(object sender, EventArgs e)
		{
			// The sender is the menu item clicked, so this lookup returns the instance created for
			// it at popup.
			StiSeries series = this.menuItemsSeries[sender] as StiSeries;
			this.chart.Series.Add(series);
			series.ApplyStyle(this.chart.Style, this.chart.Style.GetColorBySeries(series));
			// Clears the map so that instance cannot be handed out again. Selecting the new node
			// then fires AfterSelect, which shows the series in the grid.
			this.menuItemsSeries.Clear();
			this.Build();
			this.SelectNodeByTag(series);
		}

		/// <summary>
		/// Depth-first recursive search comparing Tag by reference; returns the first match or
		/// null.
		/// </summary>
		private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == tag)return node;
				TreeNode subNode = GetNodeByTag(node.Nodes, tag);
				if (subNode != null)return subNode;
			}
			return null;
		}

		public TreeNode GetNodeByTag(object tag)
		{
			return this.GetNodeByTag(this.tvChart.Nodes, tag);
		}

		public void SelectNodeByTag(object tag)
		{
			this.tvChart.SelectedNode = this.GetNodeByTag(tag);
			// A null result leaves nothing selected; otherwise the tree scrolls to show the node.
			if (this.tvChart.SelectedNode != null)this.tvChart.SelectedNode.EnsureVisible();
		}

		/// <summary>
		/// After removing the series, drops only its node and selects a neighbour: the next node
		/// when the removed node was first, otherwise the previous one. For example, removing the
		/// third of three nodes selects the second. Removing the last remaining node leaves no
		/// selection.
		/// </summary>
		private void tbRemove_Click(object sender, System.EventArgs e)
		{
			if (this.tvChart.SelectedNode == null)return;

			StiSeries series = this.tvChart.SelectedNode.Tag as StiSeries;
			this.chart.Series.Remove(series);

			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				TreeNode node = this.tvChart.SelectedNode;
				int tempIndex = this.tvChart.Nodes.IndexOf(node);
				TreeNode newNode = null;

				if (tempIndex == 0)newNode = node.NextNode;
				else newNode = node.PrevNode;

				this.tvChart.Nodes.Remove(node);
				this.tvChart.SelectedNode = newNode;
			}
			else this.Build();

			this.UpdateState();
		}

		/// <summary>
		/// Expects a selected node that is not first, which UpdateState enforces by disabling the
		/// button. The node and the series are each moved up one place, for example from index 2 to
		/// index 1. Node and series indexes are looked up separately.
		/// </summary>
		private void tbUp_Click(object sender, System.EventArgs e)
		{
			TreeNode node = this.tvChart.SelectedNode;
			StiSeries series = this.tvChart.SelectedNode.Tag as StiSeries;

			int index = this.tvChart.Nodes.IndexOf(node);
			this.tvChart.Nodes.Remove(node);
			this.tvChart.Nodes.Insert(index - 1, node);

			index = this.chart.Series.IndexOf(series);
			this.chart.Series.Remove(series);
			this.chart.Series.Insert(index - 1, series);

			// Removing the node cleared the selection, so it is set again. That fires AfterSelect,
			// which refreshes the grid and the buttons.
			this.tvChart.SelectedNode = node;
		}

		/// <summary>
		/// Mirror of tbUp_Click; UpdateState disables this button on the last node.
		/// </summary>
		private void tbDown_Click(object sender, System.EventArgs e)
		{
			TreeNode node = this.tvChart.SelectedNode;
			StiSeries series = this.tvChart.SelectedNode.Tag as StiSeries;

			int index = this.tvChart.Nodes.IndexOf(node);
			this.tvChart.Nodes.Remove(node);
			this.tvChart.Nodes.Insert(index + 1, node);

			index = this.chart.Series.IndexOf(series);
			this.chart.Series.Remove(series);
			this.chart.Series.Insert(index + 1, series);

			this.tvChart.SelectedNode = node;
		}

		private void tvChart_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Shows the series stored in the selected node's Tag in the grid.
			this.PropertyGrid.SelectedObject = this.tvChart.SelectedNode.Tag;
			this.UpdateState();
		}

		/// <summary>
		/// With three nodes and index 2 selected, Up stays enabled and Down is disabled. With no
		/// selection both are disabled, while Remove depends only on whether any nodes exist.
		/// </summary>
		private void UpdateState()
		{
			if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
			{
				TreeNode node = this.tvChart.SelectedNode;
				int index = this.tvChart.Nodes.IndexOf(node);
				if (index == 0)this.tbUp.Enabled = false;
				else this.tbUp.Enabled = true;

				if (index == this.tvChart.Nodes.Count - 1)this.tbDown.Enabled = false;
				else this.tbDown.Enabled = true;
			}
			else
			{
				this.tbUp.Enabled = false;
				this.tbDown.Enabled = false;
			}

			this.tbRemove.Enabled = this.tvChart.Nodes.Count > 0;
		}

		private void StiSeriesEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)		
				this.Close();		
		}

		private void toolButtonRunChartWizard_Click(object sender, System.EventArgs e)
		{
			// The wizard can change the chart's series, so the tree is rebuilt from the chart
			// after the dialog closes.
			using (StiChartEditorForm editor = new StiChartEditorForm(this.chart))
			{
				editor.ShowDialog();
				this.Build();
				this.UpdateState();
			}
		}
	}
}
