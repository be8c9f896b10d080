/*
 * Shows the checked leaf columns of another tree view and lets the user reorder them by
 * drag-and-drop or by the up and down buttons. Assigning SelectedColumns runs Build, which gathers
 * the checked leaves as nodes with dotted path text, notes the distinct data source names, and
 * merges them into the ordered tree. Columns still checked keep their earlier position, and newly
 * checked ones are appended. With more than one data source, the columns are grouped under one
 * node per source and lose their source prefix. Moves stay within one set of siblings.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiColumnsOrder : UserControl
	{
		#region Components
		
		private Stimulsoft.Controls.StiTreeView tvColumnsOrder;
		private ImageList ilData;
		private System.ComponentModel.IContainer components;
		private Button btUp;
		private Button btDown;
		#endregion

		#region Fields
		/// <summary>
		/// Source tree whose checked leaves feed the ordered list; the setter rebuilds only for a
		/// non-null tree.
		/// </summary>
		private TreeView selectedColumns;
		public TreeView SelectedColumns
		{
			get
			{
				return selectedColumns;
			}
			set
			{
				selectedColumns = value;
				if (value != null) Build();
			}
		}

		/// <summary>
		/// The inner tree whose node order is the result; each column node's Tag holds the path
		/// from StiDataBuilder.GetColumnPathFromNode.
		/// </summary>
		public TreeView OrderedColumns
		{
			get
			{
				return this.tvColumnsOrder;
			}
		}
		#endregion

		/// <summary>
		/// Distinct data source names in the order first met; cleared and refilled on every Build.
		/// </summary>
		ArrayList dataSources = new ArrayList();

		#region Constructors
		public StiColumnsOrder()
		{
			InitializeComponent();
            ((TreeView)tvColumnsOrder).SelectedNode = null;
			// CheckState changes nothing while no node is selected, so the buttons keep their
			// initial state here.
			CheckState();
		}
		#endregion

		#region Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsOrder));
			this.tvColumnsOrder = new Stimulsoft.Controls.StiTreeView();
			this.ilData = new System.Windows.Forms.ImageList(this.components);
			this.btUp = new System.Windows.Forms.Button();
			this.btDown = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tvColumnsOrder
			// 
			this.tvColumnsOrder.AllowDrop = true;
			this.tvColumnsOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tvColumnsOrder.HideSelection = false;
			this.tvColumnsOrder.ImageList = this.ilData;
			this.tvColumnsOrder.Name = "tvColumnsOrder";
			this.tvColumnsOrder.ShowRootLines = false;
			this.tvColumnsOrder.Size = new System.Drawing.Size(292, 336);
			this.tvColumnsOrder.TabIndex = 0;
			this.tvColumnsOrder.DragOver += new System.Windows.Forms.DragEventHandler(this.tvColumnsOrder_DragOver);
			this.tvColumnsOrder.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvColumnsOrder_DragDrop);
			this.tvColumnsOrder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvColumnsOrder_AfterSelect);
			this.tvColumnsOrder.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvColumnsOrder_ItemDrag);
			this.tvColumnsOrder.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvColumnsOrder_DragEnter);
			// 
			// ilData
			// 
			this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilData.ImageSize = new System.Drawing.Size(16, 16);
			this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
			this.ilData.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btUp
			// 
			this.btUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("btUp.Image")));
			this.btUp.ImageIndex = 1;
			this.btUp.ImageList = this.ilData;
			this.btUp.Location = new System.Drawing.Point(294, 0);
			this.btUp.Name = "btUp";
			this.btUp.Size = new System.Drawing.Size(24, 24);
			this.btUp.TabIndex = 1;
			this.btUp.TabStop = false;
			this.btUp.Click += new System.EventHandler(this.btUp_Click);
			// 
			// btDown
			// 
			this.btDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("btDown.Image")));
			this.btDown.ImageIndex = 2;
			this.btDown.ImageList = this.ilData;
			this.btDown.Location = new System.Drawing.Point(294, 24);
			this.btDown.Name = "btDown";
			this.btDown.Size = new System.Drawing.Size(24, 24);
			this.btDown.TabIndex = 1;
			this.btDown.TabStop = false;
			this.btDown.Click += new System.EventHandler(this.btDown_Click);
			// 
			// StiColumnsOrder
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btUp,
																		  this.tvColumnsOrder,
																		  this.btDown});
			this.Name = "StiColumnsOrder";
			this.Size = new System.Drawing.Size(320, 336);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The count of distinct data sources, gathered by BuildNode, decides between the grouped
		/// and the flat layout.
		/// </summary>
		private void Build()
		{
			this.dataSources.Clear();
			ArrayList newNodes = new ArrayList();
			BuildNode(newNodes, SelectedColumns.Nodes, string.Empty);
			if (this.dataSources.Count > 1)
				BuildMultipleDataSources(newNodes);
			else BuildOneDataSource(newNodes);
		}
		
		/// <summary>
		/// Only reached with two or more data sources, so the tree is shown with root lines and one
		/// group node per source.
		/// </summary>
		private void BuildMultipleDataSources(ArrayList newNodes)
		{
			((TreeView)tvColumnsOrder).ShowRootLines = this.dataSources.Count > 1;
			// Existing root nodes are indexed by text before the tree is cleared, so a group from
			// the previous build can be put back with its children in their old order.
			Hashtable nds = new Hashtable();
			foreach (TreeNode node in ((TreeView)tvColumnsOrder).Nodes)
				nds[node.Text] = node;
			((TreeView)tvColumnsOrder).Nodes.Clear();

			foreach (string ds in dataSources)
			{
				TreeNodeCollection nodes = null;
				if (dataSources.Count > 1)
				{
					// A group that already existed is re-added and then reconciled below rather
					// than rebuilt.
					TreeNode groupNode = nds[ds] as TreeNode;
					if (groupNode != null)
					{
						((TreeView)tvColumnsOrder).Nodes.Add(groupNode);
						groupNode.Expand();
						nodes = groupNode.Nodes;
					}
					else 
					{
						// A new group uses image 3, keeps the source name in Tag, and gets clones
						// of that source's columns with the prefix removed; continue skips the
						// reconciliation, which a fresh group does not need.
						groupNode = new TreeNode(ds, 3, 3);
						groupNode.Tag = ds;
						((TreeView)tvColumnsOrder).Nodes.Add(groupNode);
						foreach (TreeNode node in newNodes)
						{
							if (GetDataSourceName(node.Text) == ds)
							{
								TreeNode clone = (TreeNode)node.Clone();
								if (dataSources.Count > 1)
									clone.Text = GetColumnName(node.Text);
								groupNode.Nodes.Add(clone);
							}
						}
						continue;
					}
				}
				else nodes = ((TreeView)tvColumnsOrder).Nodes;
				// Drops children that are no longer checked, matching on source plus column (child
				// Price under Orders matches Orders.Price); the index only advances when a node is
				// kept, because Remove shifts the following ones.
				for (int i = 0; i < nodes.Count;)
				{
					TreeNode node = nodes[i];
					bool exist = false;
					foreach (TreeNode newNode in newNodes)
					{
						if (ds + "." + node.Text == newNode.Text) 
						{
							exist = true;
							break;
						}
					}
					if (!exist) 
					{
						nodes.Remove(node);
					}
					else i++;
				}

				// Appends each newly checked column of this source that is not yet present,
				// comparing the name without its prefix (Orders.Price is compared as Price); the
				// new node's own text is shortened before it is added.
				foreach (TreeNode newNode in newNodes)
				{
					if (GetDataSourceName(newNode.Text) != ds) continue;
					string newText = newNode.Text;
					if (dataSources.Count > 1)
						newText = GetColumnName(newText);
					bool exist = false;
					foreach (TreeNode curNode in nodes)
					{
						if (curNode.Text == newText)
						{
							exist = true;
							break;
						}
					}
					if (!exist) 
					{
						if (dataSources.Count > 1)
							newNode.Text = newText;
						nodes.Add(newNode);
					}
				}
			}
			((TreeView)tvColumnsOrder).ExpandAll();
			if (((TreeView)tvColumnsOrder).Nodes.Count > 0)
			    ((TreeView)tvColumnsOrder).Nodes[0].EnsureVisible();
		}

		/// <summary>
		/// Same reconciliation on the flat root list, comparing full texts: nodes no longer present
		/// are removed, and new ones are appended in source order. Group nodes left from a grouped
		/// layout never match and are removed.
		/// </summary>
		private void BuildOneDataSource(ArrayList newNodes)
		{
			//remove node not found in list
			for (int i = 0; i < ((TreeView)tvColumnsOrder).Nodes.Count;)
			{
				TreeNode node = ((TreeView)tvColumnsOrder).Nodes[i];
				bool exist = false;
				foreach (TreeNode newNode in newNodes)
				{
					if (node.Text == newNode.Text) 
					{
						exist = true;
						break;
					}
				}
				if (!exist) 
				{
					((TreeView)tvColumnsOrder).Nodes.Remove(node);
				}
				else i++;
			}

			foreach (TreeNode newNode in newNodes)
			{
				bool exist = false;
				foreach (TreeNode node in ((TreeView)tvColumnsOrder).Nodes)
				{
					if (node.Text == newNode.Text) 
					{
						exist = true;
						break;
					}
				}
				if (!exist) 
				{
					((TreeView)tvColumnsOrder).Nodes.Add(newNode);
				}
			}
		}

		/// <summary>
		/// Takes the text before the first dot, then, if a bracketed part follows, cuts one
		/// character before the '['; for example Orders [Main].Price gives Orders [Main] and then
		/// Orders.
		/// </summary>
		private string GetDataSourceName(string text)
		{
			int pos = text.IndexOf(".");
			if (pos != -1)
				text = text.Substring(0, pos);
			pos = text.IndexOf("[");
			if (text.IndexOf("]")!=-1 && pos > 0)
				text = text.Substring(0, pos -1);
			return text;
		}
		
		/// <summary>
		/// Everything after the first dot, so Orders.Customer.Name gives Customer.Name; text
		/// without a dot is returned unchanged.
		/// </summary>
		private string GetColumnName(string text)
		{
			int pos = text.IndexOf(".");
			if (pos == -1) return text;
			return text.Substring(pos + 1);
		}

		/// <summary>
		/// Walks the tree depth-first, building the dotted path from parent texts. Each checked
		/// leaf becomes an image-0 node such as Orders.Price, and its data source is recorded once.
		/// An unchecked leaf recurses into its empty child list and adds nothing, and the checked
		/// state of branch nodes is ignored.
		/// </summary>
		private void BuildNode(ArrayList newNodes, TreeNodeCollection nodes, string parentName)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Nodes.Count == 0 && node.Checked)
				{
					TreeNode newNode = null;
					if (parentName.Length > 0) 
					{
						newNode = new TreeNode(parentName + '.' + node.Text, 0, 0);
					}
					else
					{
						newNode = new TreeNode(node.Text, 0, 0);
					}
					
					newNode.Tag = Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(node);
					newNodes.Add(newNode);
					string ds = GetDataSourceName(newNode.Text);
					if (this.dataSources.IndexOf(ds) == -1)
						this.dataSources.Add(ds);
				}
				else 
					if (parentName.Length > 0) 
					BuildNode(newNodes, node.Nodes, parentName +'.'+node.Text);
				else 
					BuildNode(newNodes, node.Nodes, node.Text);
			}
		}

		#endregion

		private void tvColumnsOrder_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			if (e.Item is TreeNode)
				DoDragDrop(e.Item, DragDropEffects.Move);
		}

		/// <summary>
		/// The drop target is the node selected by DragOver, which is null unless the hovered node
		/// shares the dragged node's parent. The dragged node is removed and inserted at the
		/// target's old index: in A,B,C,D, dropping A on C gives B,C,A,D, and dropping D on B gives
		/// A,D,B,C.
		/// </summary>
		private void tvColumnsOrder_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (node == null) return;

			TreeNode targetNode = ((TreeView)tvColumnsOrder).SelectedNode;
			TreeNodeCollection nodes = ((TreeView)tvColumnsOrder).Nodes;
			if (node.Parent != null)
				nodes = node.Parent.Nodes;
			if (targetNode != null && node != targetNode) 
			{
				((TreeView)tvColumnsOrder).BeginUpdate();
				int targetIndex = nodes.IndexOf(targetNode);
				int myIndex = nodes.IndexOf(node);
				nodes.Remove(node);
				nodes.Insert(targetIndex, node);
				((TreeView)tvColumnsOrder).SelectedNode = node;
				((TreeView)tvColumnsOrder).EndUpdate();
			}
		}

		private void tvColumnsOrder_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Cursor.Position is in screen coordinates, so it is converted to the tree's client
		/// coordinates. The hovered node is selected only if it is a sibling of the dragged node;
		/// otherwise the selection is cleared, which makes DragDrop do nothing.
		/// </summary>
		private void tvColumnsOrder_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
            Point pos = System.Windows.Forms.Cursor.Position;
            TreeNode node = ((TreeView)tvColumnsOrder).GetNodeAt(((TreeView)tvColumnsOrder).PointToClient(pos));
			if (node != null) 
			{
				TreeNode draggingNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				if (draggingNode == null || draggingNode.Parent != node.Parent) 
				{
					node = null;
				}
			}
			((TreeView)tvColumnsOrder).SelectedNode = node;
		}

		private void btUp_Click(object sender, System.EventArgs e)
		{
			TreeNode node = ((TreeView)tvColumnsOrder).SelectedNode;
			if (node != null)
			{
				TreeNodeCollection nodes = node.Parent != null ? node.Parent.Nodes : ((TreeView)tvColumnsOrder).Nodes;
				int index = nodes.IndexOf(node);
				// An index below 1 means the node is already first, so there is nothing to move.
				if (index < 1) return;
				nodes.Remove(node);
				nodes.Insert(index - 1, node);
				((TreeView)tvColumnsOrder).SelectedNode = node;
			}
		}

		private void btDown_Click(object sender, System.EventArgs e)
		{
			TreeNode node = ((TreeView)tvColumnsOrder).SelectedNode;
			if (node != null)
			{
				TreeNodeCollection nodes = node.Parent != null ? node.Parent.Nodes : ((TreeView)tvColumnsOrder).Nodes;
				int index = nodes.IndexOf(node);
				// The last node, or one not found, stays where it is.
				if (index < 0 || index >= nodes.Count - 1) return;
				nodes.Remove(node);
				nodes.Insert(index + 1, node);
				((TreeView)tvColumnsOrder).SelectedNode = node;
			}
		}

		private void tvColumnsOrder_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			CheckState();
		}

		/// <summary>
		/// Each button is enabled only for a leaf node that has a sibling in that direction, so
		/// group nodes cannot be moved with the buttons.
		/// </summary>
		private void CheckState()
		{
			TreeNode node = ((TreeView)tvColumnsOrder).SelectedNode;
			if (node != null)
			{
				btUp.Enabled = node.Nodes.Count == 0 && node.PrevNode != null && node.PrevNode.Parent == node.Parent;
				btDown.Enabled = node.Nodes.Count == 0 && node.NextNode != null && node.NextNode.Parent == node.Parent;
			}
		}
	}
}
