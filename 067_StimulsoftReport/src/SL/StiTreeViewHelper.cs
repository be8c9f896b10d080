/*
 * Static helpers for a Silverlight TreeView whose items are StiTreeViewItem: finding the item
 * under the mouse, following a path of captions, finding and selecting by tag, stepping to the
 * next sibling-or-ancestor item, expanding or collapsing every level, and building item headers.
 * All searches walk Items collections recursively and depth-first, from the top of each collection
 * down. GetNodeContent builds a header as a horizontal StackPanel holding an image and then a
 * TextBlock. GetTextFromNode reads the caption back from that layout, and SelectNode compares the
 * captions it returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base.SL;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SL
{
    public static class StiTreeViewHelper
    {
        #region Methods
        #region Methods.Static
        /// <summary>
        /// Starts the search from the tree's root items.
        /// </summary>
        public static StiTreeViewItem GetTreeViewItemUnderMouse(TreeView treeView)
        {
            return GetTreeViewItemUnderMouse(treeView.Items);
        }

        /// <summary>
        /// Walks the whole subtree depth-first and returns the deepest item the mouse is over. A
        /// parent is also over the mouse while a child is, so the children of a hovered item are
        /// searched before it is returned. An empty collection returns null.
        /// </summary>
        public static StiTreeViewItem GetTreeViewItemUnderMouse(ItemCollection items)
        {
            // foreach casts every element to StiTreeViewItem, so a collection holding any other
            // item type throws InvalidCastException.
            foreach (StiTreeViewItem item in items)
            {
                if (item.IsMouseOver) return GetTreeViewItemUnderMouse(item.Items) ?? item;
                // Items that do not report the mouse are still searched, so a hovered descendant
                // is found even when an ancestor is not hovered.
                StiTreeViewItem fromItem = GetTreeViewItemUnderMouse(item.Items);
                if (fromItem != null) return fromItem;
            }
            return null;
        }

        /// <summary>
        /// Follows a path of names down from node. strs[index] is compared with the corrected
        /// caption of each child, and the search continues one level deeper from the first match.
        /// When no child matches, the deepest node reached so far is returned, so a partly matching
        /// path still gives a useful node.
        /// </summary>
        /// <summary>
        /// Selects the row of the tree whose tag is the component's business object (searched through the rows and
        /// their children); the selected row stays when there is none.
        /// </summary>
        public static void SelectBusinessObjectNode(Stimulsoft.Report.Components.IStiBusinessObject component, ItemCollection items, StiTreeViewItem selectedItem)
        {
            var businessObject = component?.BusinessObject;
            if (businessObject == null) return;
            // Uses as instead of a cast, so elements that are not StiTreeViewItem are skipped
            // rather than throwing.
            foreach (var item in items)
            {
                var node = item as StiTreeViewItem;
                if (node == null) continue;
                if (node.Tag == businessObject)
                {
                    node.IsSelected = true;
                    return;
                }
                // A match inside this child's subtree ends only that inner call; this loop then
                // keeps scanning the remaining siblings.
                SelectBusinessObjectNode(component, node.Items, selectedItem);
            }
        }

        public static StiTreeViewItem SelectNode(StiTreeViewItem node, string[] strs, int index)
        {
            StiTreeViewItem findNode = null;
            foreach (StiTreeViewItem item in node.Items)
            {
                // strs[index] is read for every child, so index must lie inside strs whenever node
                // has children. Example: with strs {"Data","Orders"} from the root, "Data"
                // matches, the search moves to that child with index 1, and if no child of it
                // matches "Orders", the Data node is returned.
                if (StiNameValidator.CorrectName(GetTextFromNode(item)) == strs[index])
                {
                    findNode = item;
                    break;
                }
            }
            if (findNode == null) return node;
            return SelectNode(findNode, strs, ++index);
        }

        public static string GetTextFromNode(StiTreeViewItem item)
        {
            // Accepts only a StackPanel header made of one TextBlock, or of two children with the
            // TextBlock second, which is the layout GetNodeContent builds. Any other header gives
            // null.
            StackPanel st = item.Header as StackPanel;
            if (st != null)
            {
                if (st.Children.Count == 1 && (st.Children[0] is TextBlock))
                {
                    return ((TextBlock)st.Children[0]).Text;
                }
                if (st.Children.Count == 2 && (st.Children[1] is TextBlock))
                {
                    return ((TextBlock)st.Children[1]).Text;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the next sibling of item or, failing that, the next sibling of the nearest
        /// ancestor that has one; it never descends into children. Example: roots A and B, with A
        /// holding A1 and A2. Starting at A2, the walk climbs to A and returns B; starting at B, it
        /// returns null.
        /// </summary>
        public static StiTreeViewItem GetNextVisibleItem(StiTreeViewItem item)
        {
            do
            {
                var parentItem = item.Parent as StiTreeViewItem;
                var parentTreeView = item.Parent as TreeView;

                if (parentItem != null)
                {
                    int index = parentItem.Items.IndexOf(item);
                    // An index of -1 (item not found in its parent's Items) is treated like the
                    // last position, so the walk climbs.
                    if (index != -1 && index != parentItem.Items.Count - 1)
                        return parentItem.Items[index + 1] as StiTreeViewItem;

                    else 
                        item = parentItem;
                }

                // parentTreeView was read before item was replaced by its parent, so it is null in
                // any pass that climbed. Only a top-level item reaches this block, and it ends the
                // walk.
                if (parentTreeView != null)
                {
                    int index = parentTreeView.Items.IndexOf(item);
                    if (index != -1 && index != parentTreeView.Items.Count - 1)
                        return parentTreeView.Items[index + 1] as StiTreeViewItem;

                    else 
                        return null;            
                }

            }
            while (true);       
        }

        public static StiTreeViewItem GetNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                // == on object compares references, so a separate but equal instance, such as a
                // boxed number or a different string with the same text, does not match.
                if (item.Tag == tag)
                {
                    return item;
                }
                var findItem = GetNodeByTag(item.Items, tag);
                if (findItem != null) return findItem;
            }
            return null;
        }

        public static StiTreeViewItem GetNodeByTag(TreeView treeView, object tag)
        {
            return GetNodeByTag(treeView.Items, tag);
        }

        public static void SelectNodeByTag(TreeView treeView, object tag)
        {
            var item = GetNodeByTag(treeView, tag);
            if (item != null)
            {
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Works like SelectNodeByTag but also returns the item it found, or null when no tag
        /// matched.
        /// </summary>
        public static StiTreeViewItem SelectTreeViewNodeByTag(TreeView treeView, object tag)
        {
            var item = GetNodeByTag(treeView, tag);
            if (item != null)
            {
                item.IsSelected = true;
            }
            return item;
        }

        public static void ExpandAll(TreeView treeView)
        {
            ExpandAll(treeView.Items);
        }

        public static void ExpandAll(ItemCollection items)
        {
            // Sets the flag at every depth, including items with no children. CollapseAll below
            // walks the tree the same way.
            foreach (StiTreeViewItem item in items)
            {
                item.IsExpanded = true;
                ExpandAll(item.Items);
            }
        }

        public static void CollapseAll(TreeView treeView)
        {
            CollapseAll(treeView.Items);
        }

        public static void CollapseAll(ItemCollection items)
        {
            foreach (StiTreeViewItem item in items)
            {
                item.IsExpanded = false;
                CollapseAll(item.Items);
            }
        }

        #endregion
        #region Methods.Item
        public static StackPanel GetNodeContent(string text, Image image)
        {
            // Passes null for both side texts, which chooses the plain Text branch in the overload
            // below.
            return GetNodeContent(null, text, null, image);
        }

        public static StackPanel GetNodeContent(string textBefore, string textBold, string textAfter, Image image)
        {
            var footStackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            // The image goes first, which puts the TextBlock at index 1, where GetTextFromNode
            // looks for it.
            footStackPanel.Children.Add(image);



            // A single plain Text is used only when both side texts are null. Otherwise three
            // inlines are added in order (textBefore, textBold in bold, textAfter), so even when
            // one side is null it still gets its own Run.
            if (textBefore == null && textAfter == null)
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(2, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = textBold
                };
                footStackPanel.Children.Add(textBlock);
            }
            else
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(2, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center
                };
                textBlock.Inlines.Add(new Run().Get(textBefore));
                textBlock.Inlines.Add(new Bold().Get(new Run().Get(textBold)));
                textBlock.Inlines.Add(new Run().Get(textAfter));
                footStackPanel.Children.Add(textBlock);
            }
            return footStackPanel;
        }
        #endregion
        #endregion
    }
}
