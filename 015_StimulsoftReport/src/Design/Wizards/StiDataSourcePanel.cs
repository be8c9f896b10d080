/*
 * Shows data sources in a tree with one top-level node per category name and each source as a leaf
 * under its category, and reports the selected source and the checked sources. Build fills the
 * tree. Checking a leaf moves it up into the run of checked siblings at the top of its category
 * and bolds it. Checked leaves can then be dragged to reorder them among checked siblings.
 * DragOver stores the drop target in SelectedNode, and DragDrop reads it back from there.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiDataSourcePanel : System.Windows.Forms.UserControl
	{
		#region Fields
		public System.Windows.Forms.TreeView tvDataSources;
		private System.Windows.Forms.ImageList ilData;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Properties
		public StiDataSource SelectedDataSource
		{
			get
			{
				// Category nodes carry no StiDataSource tag, so selecting a category yields null.
				return tvDataSources.SelectedNode == null ? null : tvDataSources.SelectedNode.Tag as StiDataSource;
			}
		}

		public StiDataSourcesCollection CheckedDataSources
		{
			get
			{
				// Null, never an empty collection, is returned when check boxes are off or no leaf
				// is checked.
				if (!this.tvDataSources.CheckBoxes)return null;
				StiDataSourcesCollection dataSources = new StiDataSourcesCollection(null);
				// Only leaves under category nodes are read, in current tree order, so the order
				// built by checking and dragging carries into the result.
				foreach (TreeNode catNode in this.tvDataSources.Nodes)
				{
					foreach (TreeNode node in catNode.Nodes)
					{
						if (node.Checked && node.Tag is StiDataSource)
						{
							dataSources.Add(node.Tag as StiDataSource);
						}
					}
				}
				if (dataSources.Count == 0)return null;
				return dataSources;
			}
		}
		#endregion

		public StiDataSourcePanel()
		{
			InitializeComponent();			
		}

		public void Build(StiDataSourcesCollection dataSources, StiReport report)
		{
			// With null for both, no source is skipped and no source is selected unless its name
			// is null.
			Build(dataSources, report, null, null);
		}


		public void Build(StiDataSourcesCollection dataSources, StiReport report, 
			StiDataSource skipDataSource, string dataSourceName)
		{
			// The tree is rebuilt from scratch, so earlier check states and ordering are lost.
			tvDataSources.Nodes.Clear();

			foreach (StiDataSource data in dataSources)
			{
				if (data != skipDataSource)
				{
					TreeNode newNode = new TreeNode(data.ToString(), 1, 1);
					newNode.Tag = data;
					StiDataAdapterService.GetDataAdapter(data);	
			
					string categoryName = data.GetCategoryName();

					TreeNode category = null;
					// Category lookup is a linear match on node text, so categories appear in
					// order of first occurrence.
					foreach (TreeNode node in tvDataSources.Nodes)
					{
						if (node.Text == categoryName )
						{
							category = node;
							break;
						}
					}

					if (category == null)
					{
						category = new TreeNode(categoryName, 0, 0);
						tvDataSources.Nodes.Add(category);
					}

					category.Nodes.Add(newNode);

					// If several sources share the name, the last one added ends up selected.
					if (data.Name == dataSourceName)
					{
						tvDataSources.SelectedNode = newNode;
					}
				}
			}

			tvDataSources.ImageList = ilData;
			tvDataSources.ExpandAll();
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiDataSourcePanel));
			this.tvDataSources = new System.Windows.Forms.TreeView();
			this.ilData = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tvDataSources
			// 
			this.tvDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDataSources.HideSelection = false;
			this.tvDataSources.ImageIndex = -1;
			this.tvDataSources.Name = "tvDataSources";
			this.tvDataSources.SelectedImageIndex = -1;
			this.tvDataSources.Size = new System.Drawing.Size(392, 416);
			this.tvDataSources.TabIndex = 3;
			this.tvDataSources.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvDataSources_AfterCheck);
			this.tvDataSources.DragOver += new System.Windows.Forms.DragEventHandler(this.tvDataSources_DragOver);
			this.tvDataSources.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvDataSources_DragEnter);
			this.tvDataSources.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvDataSources_ItemDrag);
			this.tvDataSources.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvDataSources_DragDrop);
			// 
			// ilData
			// 
			this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilData.ImageSize = new System.Drawing.Size(16, 16);
			this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
			this.ilData.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// StiDataSourcePanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tvDataSources});
			this.Name = "StiDataSourcePanel";
			this.Size = new System.Drawing.Size(392, 416);
			this.ResumeLayout(false);
		}
		#endregion


		private void tvDataSources_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Category nodes are not moved. For siblings A (checked), B and C, checking C removes
			// it, counts one checked node at the front and reinserts it at index 1, giving A, C,
			// B.
			if (e.Node.Nodes.Count > 0)return;
			TreeNodeCollection nodes = tvDataSources.Nodes;
			if (e.Node.Parent != null)nodes = e.Node.Parent.Nodes;
			nodes.Remove(e.Node);
			int index = 0;
			foreach (TreeNode node in nodes)
			{
				if (!node.Checked)break;
				index++;
			}
			nodes.Insert(index, e.Node);
			tvDataSources.SelectedNode = e.Node;

			StiTreeView.SetBold(tvDataSources, e.Node, e.Node.Checked);
		}

		private void tvDataSources_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Only checked nodes start a drag.
			if (e.Item is TreeNode && ((TreeNode)e.Item).Checked)
			{
				DoDragDrop(e.Item, DragDropEffects.Move);
			}
		}

		private void tvDataSources_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode dragNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (dragNode == null)return;
			// The target is taken from SelectedNode as set by DragOver, not from the drop point.
			TreeNode nodeOver = tvDataSources.SelectedNode;
			TreeNodeCollection nodes = tvDataSources.Nodes;
			if (dragNode.Parent != null)nodes = dragNode.Parent.Nodes;

			// The Contains check keeps the move within the dragged node's own sibling list.
			if (dragNode != nodeOver && nodeOver != null && nodes.Contains(nodeOver))
			{
				tvDataSources.BeginUpdate();
				int index = nodes.IndexOf(nodeOver);
				nodes.Remove(dragNode);
				nodes.Insert(index, dragNode);
				if (dragNode.Checked)
					StiTreeView.SetBold(tvDataSources, dragNode, true);
				tvDataSources.SelectedNode = dragNode;
				tvDataSources.EndUpdate();
			}			
		}

		private void tvDataSources_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		private void tvDataSources_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode nodeOver = tvDataSources.GetNodeAt(tvDataSources.PointToClient(Cursor.Position));
			if (nodeOver != null)
			{
				TreeNode dragNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				// The target is cleared unless it is a checked sibling of the dragged node, which
				// keeps drops inside the checked block.
				if (dragNode == null || dragNode.Parent != nodeOver.Parent || !nodeOver.Checked)
				{
					nodeOver = null;
				}
			}

			tvDataSources.SelectedNode = nodeOver;
		}
	}
}
