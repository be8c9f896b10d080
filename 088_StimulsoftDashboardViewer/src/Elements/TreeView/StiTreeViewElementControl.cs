/*
 * Shared base for the single-select and multi-select tree view element controls, exposing the
 * child tree, the element and its ShowAllValue setting, and collecting the nodes a filter is built
 * from.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Viewer.Controls.TreeView;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements.TreeView
{
    [ToolboxItem(false)]
    public abstract class StiTreeViewElementControl : StiFilterElementControl
    {
        #region Properties

        protected StiTreeView TreeViewControl => Child as StiTreeView;

        protected StiTreeViewElement TreeViewElement => Element as StiTreeViewElement;

        protected bool ShowAllValue => TreeViewElement.ShowAllValue;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the node and, in full-path mode, its ancestors from nearest to root, keeping
        /// only tagged ones. The walk stops at a parent that is not an StiTreeNode.
        /// </summary>
        protected List<TreeNode> GetFullPathNodes(TreeNode node, bool isFullPath)
        {
            var nodes = new List<TreeNode>();

            while (true)
            {
                if (node.Tag != null)
                    nodes.Add(node);

                if (isFullPath)
                    node = node.Parent as StiTreeNode;
                else
                    node = null;

                if (node == null)
                    return nodes;
            }
        }

        #endregion

        public StiTreeViewElementControl(IStiElement element) : base(element)
        {
        }
    }
}
