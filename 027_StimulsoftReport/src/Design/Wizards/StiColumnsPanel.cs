/*
 * Shows two tree views of the same data source tree, one limited to the columns in
 * availableColumns and one to those in selectedColumns. Setting SelectedDataSources rebuilds both
 * trees. The four buttons move one column or all columns between the two lists and then call
 * Build, so the trees change only after Build runs. Both lists are exposed by reference through
 * public properties, so callers can fill or read them directly.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Controls;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Wizards
{
	/// <summary>
	/// Summary description for StiColumnsPanel.
	/// </summary>
	[ToolboxItem(false)]
	public class StiColumnsPanel :  System.Windows.Forms.UserControl
	{
		#region Fields
		private StiDataSourcesCollection selectedDataSources = null;
		private ArrayList availableColumns = new ArrayList();
		private ArrayList selectedColumns = new ArrayList();
		#endregion

		#region Properties
		[Browsable(false)]
		public StiDataSourcesCollection SelectedDataSources
		{
			get
			{
				return this.selectedDataSources;
			}
			set
			{
				selectedDataSources = value;
				// Only a non-null value rebuilds, so assigning null leaves both trees showing
				// their last content.
				if (value != null)this.Build();
			}
		}

		public ArrayList AvailableColumns
		{
			get
			{
				return this.availableColumns;
			}
			set
			{
				this.availableColumns = value;
			}
		}

		public ArrayList SelectedColumns
		{
			get
			{
				return this.selectedColumns;
			}
			set
			{
				this.selectedColumns = value;
			}
		}
		#endregion

		public StiColumnsPanel()
		{
			InitializeComponent();
		}

		public void Build()
		{
			this.Build(this.availableColumns, this.tvAvailableColumns);
			this.Build(this.selectedColumns, this.tvSelectedColumns);
		}

		/// <summary>
		/// Each call asks StiDataBuilder for a new node tree, so the two views never share TreeNode
		/// objects. Nodes that do not carry a StiDataColumn in their Tag are always kept. Column
		/// nodes are kept only if dataColumns contains that column.
		/// </summary>
		public void Build(ArrayList dataColumns, TreeView tvView)
		{
			tvView.Nodes.Clear();

			StiDataBuilder dataBuilder = new StiDataBuilder();
			ArrayList nodes = dataBuilder.CreateStrsArrayList(this.SelectedDataSources, false, false);

			foreach (TreeNode node in nodes)
			{
				StiDataColumn nodeColumn = node.Tag as StiDataColumn;
				// A top-level column node that is not in the list is skipped, while any other
				// top-level node is pruned below and then added.
				if (nodeColumn != null && !dataColumns.Contains(nodeColumn)) continue;
				RemoveColumnNodes(node.Nodes, dataColumns);
				// The image index is set only on top-level nodes, and their pruned children keep
				// whatever index the builder gave them.
				node.SelectedImageIndex = 0;
				tvView.Nodes.Add(node);
			}
		}

		private void RemoveColumnNodes(TreeNodeCollection nodes, ArrayList dataColumns)
		{
			// Walks backwards so that RemoveAt does not shift the positions of nodes still to be
			// visited. A removed node takes its whole subtree with it, and every other node is
			// searched recursively.
			for (int index = nodes.Count - 1; index >= 0; index--)
			{
				TreeNode node = nodes[index];
				StiDataColumn column = node.Tag as StiDataColumn;
				if (column != null && !dataColumns.Contains(column)) nodes.RemoveAt(index);
				else RemoveColumnNodes(node.Nodes, dataColumns);
			}
		}

		#region Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if(disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsPanel));
			this.tvAvailableColumns = new System.Windows.Forms.TreeView();
			this.tvSelectedColumns = new System.Windows.Forms.TreeView();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.btLeftAll = new Stimulsoft.Controls.StiToolButton();
			this.btLeft = new Stimulsoft.Controls.StiToolButton();
			this.btRight = new Stimulsoft.Controls.StiToolButton();
			this.btRightAll = new Stimulsoft.Controls.StiToolButton();
			this.ilSort = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tvAvailableColumns
			// 
			this.tvAvailableColumns.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvAvailableColumns.HideSelection = false;
			this.tvAvailableColumns.ImageList = this.ilSort;
			this.tvAvailableColumns.Location = new System.Drawing.Point(0, 0);
			this.tvAvailableColumns.Name = "tvAvailableColumns";
			this.tvAvailableColumns.Size = new System.Drawing.Size(192, 376);
			this.tvAvailableColumns.TabIndex = 3;
			// 
			// tvSelectedColumns
			// 
			this.tvSelectedColumns.Dock = System.Windows.Forms.DockStyle.Right;
			this.tvSelectedColumns.HideSelection = false;
			this.tvSelectedColumns.ImageList = this.ilSort;
			this.tvSelectedColumns.Location = new System.Drawing.Point(224, 0);
			this.tvSelectedColumns.Name = "tvSelectedColumns";
			this.tvSelectedColumns.Size = new System.Drawing.Size(192, 376);
			this.tvSelectedColumns.TabIndex = 4;
			// 
			// ilButtons
			// 
			this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
			this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btLeftAll
			// 
			this.btLeftAll.ImageIndex = 0;
			this.btLeftAll.ImageList = this.ilButtons;
			this.btLeftAll.Location = new System.Drawing.Point(194, 126);
			this.btLeftAll.Name = "btLeftAll";
			this.btLeftAll.Size = new System.Drawing.Size(28, 28);
			this.btLeftAll.TabIndex = 7;
			this.btLeftAll.Click += new System.EventHandler(this.btLeftAll_Click);
			// 
			// btLeft
			// 
			this.btLeft.ImageIndex = 1;
			this.btLeft.ImageList = this.ilButtons;
			this.btLeft.Location = new System.Drawing.Point(194, 158);
			this.btLeft.Name = "btLeft";
			this.btLeft.Size = new System.Drawing.Size(28, 28);
			this.btLeft.TabIndex = 8;
			this.btLeft.Click += new System.EventHandler(this.btLeft_Click);
			// 
			// btRight
			// 
			this.btRight.ImageIndex = 2;
			this.btRight.ImageList = this.ilButtons;
			this.btRight.Location = new System.Drawing.Point(194, 190);
			this.btRight.Name = "btRight";
			this.btRight.Size = new System.Drawing.Size(28, 28);
			this.btRight.TabIndex = 5;
			this.btRight.Click += new System.EventHandler(this.btRight_Click);
			// 
			// btRightAll
			// 
			this.btRightAll.ImageIndex = 3;
			this.btRightAll.ImageList = this.ilButtons;
			this.btRightAll.Location = new System.Drawing.Point(194, 224);
			this.btRightAll.Name = "btRightAll";
			this.btRightAll.Size = new System.Drawing.Size(28, 28);
			this.btRightAll.TabIndex = 9;
			this.btRightAll.Click += new System.EventHandler(this.btRightAll_Click);
			// 
			// ilSort
			// 
			this.ilSort.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilSort.ImageSize = new System.Drawing.Size(16, 16);
			this.ilSort.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSort.ImageStream")));
			this.ilSort.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// StiColumnsPanel
			// 
			this.Controls.Add(this.btLeftAll);
			this.Controls.Add(this.btLeft);
			this.Controls.Add(this.btRight);
			this.Controls.Add(this.btRightAll);
			this.Controls.Add(this.tvSelectedColumns);
			this.Controls.Add(this.tvAvailableColumns);
			this.Name = "StiColumnsPanel";
			this.Size = new System.Drawing.Size(416, 376);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;

        public System.Windows.Forms.TreeView tvAvailableColumns;
		private System.Windows.Forms.ImageList ilButtons;
		private Stimulsoft.Controls.StiToolButton btLeftAll;
		private Stimulsoft.Controls.StiToolButton btLeft;
		private Stimulsoft.Controls.StiToolButton btRight;
		private Stimulsoft.Controls.StiToolButton btRightAll;
        private System.Windows.Forms.ImageList ilSort;
        public System.Windows.Forms.TreeView tvSelectedColumns;
		#endregion

		#region Methods.EventHandler

		private void btLeftAll_Click(object sender, System.EventArgs e)
		{
			// The copy must come before Clear, because both calls act on the same selectedColumns
			// list and clearing first would leave nothing to copy.
			this.availableColumns.AddRange(this.selectedColumns);
			this.selectedColumns.Clear();
			this.Build();
		}

		private void btLeft_Click(object sender, System.EventArgs e)
		{
			// The Tag check skips clicks with no selection or on a node with an empty Tag.
			if (this.tvSelectedColumns.SelectedNode != null &&
				this.tvSelectedColumns.SelectedNode.Tag != null)
			{
				StiDataColumn column = this.tvSelectedColumns.SelectedNode.Tag as StiDataColumn;
				this.selectedColumns.Remove(column);
				this.availableColumns.Add(column);
				this.Build();
			}
		}

		private void btRight_Click(object sender, System.EventArgs e)
		{
			if (this.tvAvailableColumns.SelectedNode == null) return;
			// Build afterwards redraws both trees, so the moved column leaves this view and shows
			// up in the selected one.
			StiDataColumn column = this.tvAvailableColumns.SelectedNode.Tag as StiDataColumn;
			this.availableColumns.Remove(column);
			this.selectedColumns.Add(column);
			Build();
		}

		private void btRightAll_Click(object sender, System.EventArgs e)
		{
			// As in btLeftAll_Click, the list is copied before it is cleared.
			this.selectedColumns.AddRange(this.availableColumns);
			this.availableColumns.Clear();
			this.Build();
		}
		#endregion
	}
}
