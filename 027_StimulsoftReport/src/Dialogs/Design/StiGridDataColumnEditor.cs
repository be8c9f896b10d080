/*
 * Drop-down property editor that picks a grid column's data field from a tree of the grid's data
 * source. EditValue puts a localized "No" entry first and a data source node built by
 * StiDataBuilder second. It then selects the node that matches the current dotted value and shows
 * the tree through the editor service. Expanding a node passes it back to the builder, and a
 * double-click on "No" or on a data column closes the drop-down. After it closes, "No" yields an
 * empty string, a data column yields its path, and any other node keeps the old value.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using System;
namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiGridDataColumnEditor : UITypeEditor
    {
        #region Fields
        StiDataBuilder dataBuilder = new StiDataBuilder();
        /// <summary>
        /// Shared between EditValue and the event handlers, and replaced on each EditValue call
        /// together with treeView.
        /// </summary>
        IWindowsFormsEditorService edSvc = null;
        StiTreeView treeView = null;
        #endregion

        #region Events
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closes the drop-down only for the "No" entry or a node tagged with a data column. Other
        /// nodes stay open, so a source or relation node cannot be picked by double-click.
        /// </summary>
        internal void OnDoubleClick(object sender, EventArgs e)
        {
            if (this.treeView.SelectedNode == null)
            {
                edSvc.CloseDropDown();
            }

            if (this.treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))
            {
                edSvc.CloseDropDown();
            }

            if (this.treeView.SelectedNode.Tag is StiDataColumn)
            {
                edSvc.CloseDropDown();
            }
        }
        #endregion

        /// <summary>
        /// Follows a dotted path one part per level, comparing against node texts passed through
        /// the name validator, and selects the first leaf it reaches. With "Orders.Price" it
        /// expands "Orders" and selects "Price". A path that ends on a node that still has children
        /// selects that node.
        /// </summary>
        private void SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            string text = strs[index];

            foreach (TreeNode node in nodes)
            {
                string nodeName = node.Text;
                // When nothing at this level matches, the method returns without a selection, and
                // EditValue then falls back to the first node.
                nodeName = StiNameValidator.CorrectName(nodeName, false);
                if (nodeName == text)
                {
                    if (node.Nodes.Count == 0 || index + 1 >= strs.Length)
                    {
                        view.SelectedNode = node;
                        return;
                    }
                    else
                    {
                        if (!node.IsExpanded)
                        {
                            // Expanding raises BeforeExpand, which passes the node to
                            // dataBuilder.ExpandedNode before the next part of the path is
                            // searched among its children.
                            node.Expand();
                        }
                        this.SelectNode(strs, index + 1, node.Nodes, view);
                        return;
                    }
                }
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            this.treeView = new StiTreeView();
            // Hooked before any node is added or expanded, so the expansions made by SelectNode
            // also reach the builder.
            this.treeView.BeforeExpand += new TreeViewCancelEventHandler(this.TreeNode_Expand);
            this.treeView.Width = 200;
            this.treeView.Height = 200;

            #region Report
            TreeNode root0 = new TreeNode(StiLocalization.Get("Report", "No"));
            root0.ImageKey = root0.SelectedImageKey = "Close";
            this.treeView.Nodes.Add(root0);
            #endregion

            StiGridColumn gridColumn = context.Instance as StiGridColumn;
            if (gridColumn != null)
            {
                TreeNodeEx column = new TreeNodeEx();
                // The builder fills the data source node through the ref argument, using the
                // source of the grid that owns this column.
                this.dataBuilder.BuildDataSource(gridColumn.GridColumnCollection.GridControl.DataSource, ref column, true, false);
                this.treeView.Nodes.Add(column);
            }

            // A null value is treated as empty. For example, "Orders.Price" splits into "Orders"
            // and "Price", which are searched level by level from the root.
            string[] strs = ((string)value ?? string.Empty).Split(new char[] { '.' });
            this.SelectNode(strs, 0, this.treeView.Nodes, this.treeView);

            if (this.treeView.SelectedNode == null)
            {
                // Nodes[0] is the "No" entry, the default when the path matches nothing.
                this.treeView.SelectedNode = this.treeView.Nodes[0];
            }

            #region Event handlers
            this.treeView.ImageList = StiDataImages.Images;
            this.treeView.BorderStyle = BorderStyle.None;
            this.treeView.DoubleClick += new EventHandler(this.OnDoubleClick);
            #endregion

            // Blocks until the drop-down closes, so the code below reads the final selection.
            edSvc.DropDownControl(this.treeView);

            this.treeView.ImageList = null;

            if (this.treeView.SelectedNode == null)
            {
                return value;
            }
            else
            {
                if (this.treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))
                {
                    return string.Empty;
                }

                if (this.treeView.SelectedNode.Tag is StiDataColumn)
                {
                    // Turns the chosen column node into its dotted path, the same form that
                    // SelectNode parses on the next edit.
                    return StiDataBuilder.GetColumnPathFromNode(this.treeView.SelectedNode, true);
                }

                // A selected source or relation node leaves the value unchanged.
                return value;
            }
        }

        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNodeEx node = e.Node as TreeNodeEx;
            // Only TreeNodeEx nodes with a tag are handed to the builder, so the plain "No" node
            // is skipped.
            if (node != null && e.Node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(node, true);
            }
        }
    }
}
