using System.Collections;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Remembers which nodes of a tree are expanded (by their path) and expands them again after
    /// the tree is filled anew.
    /// </summary>
    internal class StiNodesMemory
    {
        #region Fields
        private readonly Hashtable expanded = new Hashtable();
        private readonly bool rememberCollapsed;
        #endregion

        #region Methods
        /// <summary>
        /// Remembers the expanded nodes of the tree.
        /// </summary>
        public void Save(TreeView tree)
        {
            expanded.Clear();
            Save(tree.Nodes);
        }

        private void Save(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.IsExpanded || rememberCollapsed)
                    expanded[node.FullPath] = node.IsExpanded;
                Save(node.Nodes);
            }
        }

        /// <summary>
        /// Expands the nodes of the tree that were expanded when Save was called.
        /// </summary>
        public void Restore(TreeView tree)
        {
            Restore(tree.Nodes);
        }

        private void Restore(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (expanded[node.FullPath] is bool isExpanded)
                {
                    if (isExpanded)
                        node.Expand();
                    else
                        node.Collapse();
                }
                Restore(node.Nodes);
            }
        }
        #endregion

        public StiNodesMemory()
            : this(false)
        {
        }

        public StiNodesMemory(bool rememberCollapsed)
        {
            this.rememberCollapsed = rememberCollapsed;
        }
    }
}
