using System.Collections.Generic;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// The expanded rows of a designer tree, kept by their text path (the row's text, then its parents'), so that a
    /// rebuilt tree opens the same rows again.
    /// </summary>
    public sealed class StiSLNodesMemory
    {
        #region Fields
        private readonly HashSet<string> expandedPaths = new HashSet<string>();
        private string selectedPath;
        #endregion

        #region Methods
        private static string GetFullPath(TreeViewItem node)
        {
            string full = node.GetTextFromNode();
            for (var parent = node.Parent as TreeViewItem; parent != null; parent = parent.Parent as TreeViewItem)
                full = full + "." + parent.GetTextFromNode();
            return full;
        }

        public void LoadExpNodes(TreeView treeView, bool restoreSelectedNode)
        {
            LoadExpNodes(treeView.Items, restoreSelectedNode);
        }

        private void LoadExpNodes(ItemCollection nodes, bool restoreSelectedNode)
        {
            foreach (var node in nodes)
            {
                var item = node as TreeViewItem;
                if (item == null) continue;

                string full = GetFullPath(item);
                if (expandedPaths.Contains(full)) item.IsExpanded = true;
                if (restoreSelectedNode && full == selectedPath) item.IsSelected = true;

                LoadExpNodes(item.Items, restoreSelectedNode);
            }
        }
        #endregion
    }
}
