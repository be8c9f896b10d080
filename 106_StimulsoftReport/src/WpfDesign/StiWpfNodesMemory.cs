/*
 * Remembers which tree view items were expanded and which one was selected, keyed by a dotted path
 * of header texts, and re-applies that state to the tree later. SaveExpNodes records the selected
 * path and, when it saves, walks the whole tree, storing each expanded item. LoadExpNodes walks
 * the tree again. It expands items whose path was stored and, if asked, reselects the item whose
 * path matches. Items need a StackPanel header for their text to be found.
 */
namespace Stimulsoft.Report.WpfDesign
{
    #region using
    using System.Collections;
    using System.Windows.Controls;
    using Stimulsoft.Report.Wpf;
    #endregion

    /// <summary>
    /// Stores the expanded and selected nodes of a tree view and restores them.
    /// </summary>
    public sealed class StiWpfNodesMemory
    {
        #region Fields
        /// <summary>
        /// Keys are full paths; on load only a key's presence is checked, and the stored item is
        /// not reused.
        /// </summary>
        private Hashtable savedNodes = new Hashtable();
        /// <summary>
        /// Path of the selected item at the last save, or null when nothing was selected.
        /// </summary>
        private string selectedText = null;
        /// <summary>
        /// Set by the first save. From then on every save rebuilds the stored set, so
        /// forceNodesSave only matters on the first call.
        /// </summary>
        private bool nodesSave = false;
        #endregion

        #region Methods
        /// <summary>
        /// The text is the only child of a one-child header, or the second child of a two-child
        /// header such as an icon followed by a label. Any other header gives null.
        /// </summary>
        private static string GetTextFromNode(TreeViewItem item)
        {
            StackPanel headerPanel = item.Header as StackPanel;
            if (headerPanel != null)
            {
                if (headerPanel.Children.Count == 1 && headerPanel.Children[0] is TextBlock)
                    return ((TextBlock)headerPanel.Children[0]).Text;

                else if (headerPanel.Children.Count == 2 && headerPanel.Children[1] is TextBlock)
                    return ((TextBlock)headerPanel.Children[1]).Text;
            }
            return null;
        }

        /// <summary>
        /// The path runs from the item up to the root, so item "B" under "A" gives "B.A". Items
        /// with equal texts under equally named parents share one path.
        /// </summary>
        private static string GetFullPath(TreeViewItem node)
        {
            string full = GetTextFromNode(node);
            while (node.Parent != null && node.Parent is TreeViewItem)
            {
                node = node.Parent as TreeViewItem;
                full = full + @"." + GetTextFromNode(node);
            }
            return full;
        }

        private void Clear()
        {
            this.savedNodes.Clear();
        }

        public void SaveExpNodes(TreeView treeView)
        {
            SaveExpNodes(treeView, true);
        }

        public void SaveExpNodes(TreeView treeView, bool forceNodesSave)
        {
            if (treeView.SelectedItem == null)
            {
                this.selectedText = null;
            }
            else
            {
                this.selectedText = GetFullPath(treeView.SelectedItem as TreeViewItem);
            }

            // Clearing first drops items that have collapsed since the last save.
            if (this.nodesSave || forceNodesSave)
            {
                this.Clear();
                this.SaveExpNodes(treeView.Items);
            }

            this.nodesSave = true;
        }

        private void SaveExpNodes(TreeView treeView, ItemCollection nodes)
        {
            this.SaveExpNodes(treeView.Items);
        }

        private void SaveExpNodes(ItemCollection nodes)
        {
            // Every item must be a TreeViewItem or the foreach cast throws. Collapsed items are
            // still walked, so expanded descendants of collapsed items are stored too.
            foreach (TreeViewItem node in nodes)
            {
                if (node.IsExpanded == true)
                    this.savedNodes[GetFullPath(node)] = node;

                SaveExpNodes(node.Items);
            }
        }

        public void LoadExpNodes(TreeView treeView, bool restoreSelectedNode)
        {
            this.LoadExpNodes(treeView.Items, treeView, restoreSelectedNode);
        }

        private void LoadExpNodes(ItemCollection nodes, TreeView treeView, bool restoreSelectedNode)
        {
            foreach (TreeViewItem node in nodes)
            {
                // An error for one item is swallowed so the rest of the tree is still restored,
                // and its children are walked regardless.
                try
                {
                    string full = GetFullPath(node);
                    if (restoreSelectedNode && (full == this.selectedText))
                    {
                        if (node != null)
                            node.IsSelected = true;

                        ((TreeViewItem)treeView.SelectedItem).BringIntoView();
                    }
                    // The Hashtable indexer yields null for a missing path, so only saved paths
                    // expand.
                    if (this.savedNodes[full] != null)
                        node.IsExpanded = true;
                }
                catch
                {
                }

                LoadExpNodes(node.Items, treeView, restoreSelectedNode);
            }
        }
        #endregion
    }
}
