using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Remembers which nodes of a tree view were expanded (and which one was selected), by their
    /// paths, so that a tree built anew shows them the same way.
    /// </summary>
    public class StiNodesMemory
    {
        #region Fields
        private readonly HashSet<string> expandedPaths = new HashSet<string>();
        private string selectedPath;
        #endregion

        #region Methods
        /// <summary>
        /// Remembers the expanded nodes and the selected node of the tree.
        /// </summary>
        public void SaveExpNodes(TreeView treeView)
        {
            expandedPaths.Clear();
            // A node left selected after its parent was removed belongs to no tree (Mono keeps it
            // as SelectedNode), and its FullPath throws; nothing is selected then.
            selectedPath = treeView.SelectedNode?.TreeView == treeView ? treeView.SelectedNode.FullPath : null;
            SaveNodes(treeView.Nodes);
        }

        private void SaveNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (!node.IsExpanded) continue;
                expandedPaths.Add(node.FullPath);
                SaveNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Expands the nodes of the tree that were expanded when it was saved and, when asked,
        /// selects the node that was selected.
        /// </summary>
        public void LoadExpNodes(TreeView treeView, bool restoreSelection)
        {
            treeView.BeginUpdate();
            try
            {
                LoadNodes(treeView, treeView.Nodes, restoreSelection);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        private void LoadNodes(TreeView treeView, TreeNodeCollection nodes, bool restoreSelection)
        {
            foreach (TreeNode node in nodes)
            {
                var path = node.FullPath;
                if (restoreSelection && path == selectedPath)
                    treeView.SelectedNode = node;

                if (!expandedPaths.Contains(path)) continue;
                node.Expand();
                LoadNodes(treeView, node.Nodes, restoreSelection);
            }
        }
        #endregion
    }
}
