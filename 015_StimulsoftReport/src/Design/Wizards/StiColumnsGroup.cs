/*
 * Shows a checkbox tree of columns copied from the SelectedColumns tree, where checked leaf
 * columns sit at the front of their sibling list in bold. Assigning SelectedColumns rebuilds the
 * copy and keeps the check marks of nodes whose Tag was checked before. Checking or unchecking a
 * leaf moves it to the end of the leading run of checked siblings. Checked nodes can be dragged
 * onto another checked node with the same parent to reorder them; DragOver picks the target by
 * selecting it and DragDrop reads that selection.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;
using System.Drawing.Drawing2D;
#endregion

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiColumnsGroup : System.Windows.Forms.UserControl
	{
        #region Variables
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TreeView tvColumnsGroup;
        private System.Windows.Forms.ImageList ilData;
        /// <summary>
        /// Read only by Build, where it turns on root lines in the copied tree.
        /// </summary>
        internal bool IsMasterDetailWizard;
        #endregion

        #region Properties
        private System.Windows.Forms.TreeView selectedColumns;
        public System.Windows.Forms.TreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            // A null value only stores the reference; the current tree is left as it is.
            set
            {
                this.selectedColumns = value;
                if (value != null) this.Build();
            }
        }
        #endregion
        
        #region Methods
        public StiColumnsGroup()
		{
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsGroup));
            this.tvColumnsGroup = new System.Windows.Forms.TreeView();
            this.ilData = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tvColumnsGroup
            // 
            this.tvColumnsGroup.AllowDrop = true;
            this.tvColumnsGroup.CheckBoxes = true;
            this.tvColumnsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvColumnsGroup.HideSelection = false;
            this.tvColumnsGroup.ImageList = this.ilData;
            this.tvColumnsGroup.Name = "tvColumnsGroup";
            this.tvColumnsGroup.ShowRootLines = false;
            this.tvColumnsGroup.Size = new System.Drawing.Size(320, 336);
            this.tvColumnsGroup.TabIndex = 0;
            this.tvColumnsGroup.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvColumnsGroup_AfterCheck);
            this.tvColumnsGroup.DragDrop += new System.Windows.Forms.DragEventHandler(tvColumnsOrder_DragDrop);
            this.tvColumnsGroup.DragEnter += new System.Windows.Forms.DragEventHandler(tvColumnsOrder_DragEnter);
            this.tvColumnsGroup.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(tvColumnsOrder_ItemDrag);
            this.tvColumnsGroup.DragOver += new System.Windows.Forms.DragEventHandler(tvColumnsOrder_DragOver);
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // StiColumnsGroup
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.tvColumnsGroup});
            this.Name = "StiColumnsGroup";
            this.Size = new System.Drawing.Size(320, 336);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Checked tags must be collected before Clear, since clearing discards the old check
        /// state; nodes of the new tree whose Tag matches one of them are checked again.
        /// </summary>
        private void Build()
        {
            this.tvColumnsGroup.ShowRootLines = this.IsMasterDetailWizard;

            Hashtable strs = new Hashtable();

            this.BuildStrs(strs, this.tvColumnsGroup.Nodes);

            this.tvColumnsGroup.Nodes.Clear();

            this.BuildNodes(strs, this.SelectedColumns.Nodes, this.tvColumnsGroup.Nodes);

            this.tvColumnsGroup.ExpandAll();
            if (this.tvColumnsGroup.Nodes.Count > 0)
                this.tvColumnsGroup.Nodes[0].EnsureVisible();
        }

        private void BuildStrs(Hashtable strs, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Tags are the keys, so nodes with equal tags count as one entry.
                if (node.Checked) strs[node.Tag] = node.Tag;

                if (node.Nodes.Count > 0)
                    this.BuildStrs(strs, node.Nodes);
            }
        }

        private void BuildNodes(Hashtable strs, TreeNodeCollection nodes, TreeNodeCollection destNodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Image 1 marks nodes that have children; leaves get image 0.
                int imageIndex = node.Nodes.Count > 0 ? 1 : 0;
                var destNode = new TreeNode(node.Text, imageIndex, imageIndex);
                destNode.Tag = node.Tag;

                // The node is added before it is checked, so the check raises AfterCheck inside
                // the tree and the handler moves each checked leaf into the leading checked run,
                // in the order the leaves are rebuilt.
                destNodes.Add(destNode);

                if (strs[node.Tag] != null)
                    destNode.Checked = true;

                if (node.Nodes.Count > 0)
                    this.BuildNodes(strs, node.Nodes, destNode.Nodes);
            }
        }

        /// <summary>
        /// Unchecked nodes can never be dragged.
        /// </summary>
        private void tvColumnsOrder_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Item is TreeNode)
            {
                if (((TreeNode)e.Item).Checked)
                    this.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Moves the dragged node to the index of the drop target among its siblings. Example: for
        /// [A,B,C], dropping C on A gives index 0 and [C,A,B]; dropping A on C gives index 2,
        /// removing A leaves [B,C], and the insert gives [B,C,A].
        /// </summary>
        private void tvColumnsOrder_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node == null) return;
            TreeNode selectedNode = this.tvColumnsGroup.SelectedNode;
            TreeNodeCollection selectedNodes = this.tvColumnsGroup.Nodes;

            if (node.Parent != null)
                selectedNodes = node.Parent.Nodes;

            if (selectedNode != null && node != selectedNode)
            {
                this.tvColumnsGroup.BeginUpdate();
                int selectIndex = selectedNodes.IndexOf(selectedNode);
                int nodeIndex = selectedNodes.IndexOf(node);

                selectedNodes.Remove(node);
                selectedNodes.Insert(selectIndex, node);

                // The moved node is kept bold, as AfterCheck does for checked nodes.
                if (node.Checked)
                    StiTreeView.SetBold(this.tvColumnsGroup, node, true);

                this.tvColumnsGroup.SelectedNode = node;
                this.tvColumnsGroup.EndUpdate();
            }
        }

        private void tvColumnsOrder_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Only a checked node under the same parent as the dragged node stays selected as a drop
        /// target; otherwise the selection is cleared and DragDrop does nothing.
        /// </summary>
        private void tvColumnsOrder_DragOver(object sender, DragEventArgs e)
        {
            TreeNode node = this.tvColumnsGroup.GetNodeAt(this.tvColumnsGroup.PointToClient(Cursor.Position));
            if (node != null)
            {
                var node2 = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                if (node2 == null || (node2.Parent != node.Parent) || (!node.Checked))
                    node = null;
            }

            this.tvColumnsGroup.SelectedNode = node;
        }

        /// <summary>
        /// Nodes with children are ignored. Example: for [A✓,B✓,C,D], checking D removes it, counts
        /// two leading checked nodes and inserts it at index 2, giving [A,B,D,C]; unchecking A then
        /// gives [B,D,A,C].
        /// </summary>
        private void tvColumnsGroup_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0) return;

            TreeNodeCollection selectedNodes = this.tvColumnsGroup.Nodes;
            if (e.Node.Parent != null)
                selectedNodes = e.Node.Parent.Nodes;

            selectedNodes.Remove(e.Node);
            int i = 0;
            foreach (TreeNode node in selectedNodes)
            {
                if (!node.Checked) break;
                i++;
            }
            selectedNodes.Insert(i, e.Node);
            this.tvColumnsGroup.SelectedNode = e.Node;
            StiTreeView.SetBold(this.tvColumnsGroup, e.Node, e.Node.Checked);
        }
        #endregion
    }
}
