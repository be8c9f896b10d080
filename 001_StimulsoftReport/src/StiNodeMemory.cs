using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Remembers which nodes of a branch of the reports browser's tree are expanded, so that the
    /// branch opens the same way after it is moved to another place in the tree.
    /// </summary>
    public class StiNodeMemory
    {
        #region Fields
        private readonly List<bool> states = new List<bool>();
        #endregion

        #region Methods
        /// <summary>
        /// Records the expanded state of the node and of each node below it.
        /// </summary>
        public void SaveNode(TreeNode node)
        {
            if (node == null) return;

            states.Add(node.IsExpanded);
            foreach (TreeNode child in node.Nodes)
                SaveNode(child);
        }

        /// <summary>
        /// Expands the node and the nodes below it that were expanded when recorded, in the same order.
        /// </summary>
        public void LoadNode(TreeNode node)
        {
            var index = 0;
            LoadNode(node, ref index);
        }

        private void LoadNode(TreeNode node, ref int index)
        {
            if (node == null || index >= states.Count) return;

            if (states[index++])
                node.Expand();

            foreach (TreeNode child in node.Nodes)
                LoadNode(child, ref index);
        }

        public void Clear()
        {
            states.Clear();
        }
        #endregion
    }
}
