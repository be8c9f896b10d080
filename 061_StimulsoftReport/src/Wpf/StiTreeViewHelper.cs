/*
 * Finds, selects and walks items in WPF tree views, and builds the header content those items
 * display. Path selection splits a dotted name and descends one tree level per segment, matching
 * names after StiNameValidator.CorrectName; business-object and tag lookups search the whole tree
 * depth first instead. Before reading the items of a node whose only child is a
 * StiEmptyTreeViewItem, the path and business-object searches set IsExpanded on it.
 * GetTextFromNode reads back the label from the StackPanel layout that GetNodeContent builds, so
 * the TextBlock must stay the panel's last child. A right-click handler, once attached, selects
 * the item under the pointer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiTreeView = Stimulsoft.Report.Wpf.ControlsV2.StiTreeView;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
using StiEmptyTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiEmptyTreeViewItem;

namespace Stimulsoft.Report.Wpf
{
    public static class StiTreeViewHelper
    {
        /// <summary>
        /// Splits a path such as "Customers.Orders.Id" on dots into ["Customers", "Orders", "Id"]
        /// and matches it from the top level of the given items. The result is true only if the
        /// last segment lands on a node without children.
        /// </summary>
        public static bool SelectNode(string str, ItemCollection nodes, StiReport report)
        {
            var strs = str.Split('.');
            return SelectNode(strs, 0, nodes, report);
        }

        /// <summary>
        /// Same as the overload above, but the path starts below the given node. A node holding
        /// only the empty placeholder is expanded first, and its items are searched as they stand
        /// after that.
        /// </summary>
        public static bool SelectNode(string str, TreeViewItem node, StiReport report)
        {
            var strs = str.Split('.');

            if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
                node.IsExpanded = true;

            return SelectNode(strs, 0, node.Items, report);
        }

        /// <summary>
        /// Matches strs[index] at this level and descends one level per segment. The first node
        /// whose corrected name or NameInSource equals the segment decides the result, so later
        /// siblings are not tried even when the descent under it fails. A match with no children
        /// succeeds only on the last segment. A match with children recurses with index + 1, so a
        /// path that ends on a parent node runs out of segments and returns false. The foreach
        /// casts every entry of nodes to StiTreeViewItem.
        /// </summary>
        public static bool SelectNode(string[] strs, int index, ItemCollection nodes, StiReport report)
        {
            if (strs.Length <= index) 
                return false;

            var str = strs[index];
            foreach (StiTreeViewItem node in nodes)
            {
                string nodeText;
                string nameInSource = null;

                // Relations and data sources match by Name and also by NameInSource. Other nodes
                // match only by the text shown in their header.
                if (node.Tag is StiDataRelation)
                {
                    nodeText = ((StiDataRelation) node.Tag).Name;
                    nameInSource = ((StiDataRelation) node.Tag).NameInSource;
                }
                else if (node.Tag is StiDataSource)
                {
                    var source = (StiDataSource) node.Tag;
                    nodeText = source.Name;
                    // Only StiDataStoreSource has NameInSource. Other sources leave it null, and
                    // null never equals a segment produced by Split.
                    nameInSource = (source as StiDataStoreSource)?.NameInSource;
                }
                else
                    nodeText = GetTextFromNode(node);

                // Names are compared after StiNameValidator.CorrectName, so a segment only matches
                // when it is given in that corrected form.
                nodeText = StiNameValidator.CorrectName(nodeText, report, false);
                nameInSource = (nameInSource != null) ? StiNameValidator.CorrectName(nameInSource, report, false) : null;

                if (nodeText == str || nameInSource == str)
                {
                    if (node.Items.Count == 0)
                    {
                        if (strs.Length - 1 != index)
                            return false;

                        node.IsSelected = true;
                        node.BringIntoView();
                        return true;
                    }
                    else
                    {
                        if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
                            node.IsExpanded = true;

                        // ++index affects only this call, and the loop ends here either way.
                        return SelectNode(strs, ++index, node.Items, report);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search by BusinessObjectGuid; a null or empty guid returns false at once.
        /// Each node is checked before its children. Every node passed on the way is expanded if it
        /// holds only the placeholder, so nodes visited before the match stay expanded.
        /// </summary>
        public static bool SelectBusinessObjectNode(Stimulsoft.Report.Components.IStiBusinessObject businessObject, ItemCollection nodes)
        {
            if (!string.IsNullOrEmpty(businessObject.BusinessObjectGuid))
            {
                foreach (StiTreeViewItem node in nodes)
                {
                    if (node.Tag is StiBusinessObject && ((StiBusinessObject)node.Tag).Guid == businessObject.BusinessObjectGuid)
                    {
                        node.IsSelected = true;
                        node.BringIntoView();
                        return true;
                    }

                    if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
                        node.IsExpanded = true;

                    if (SelectBusinessObjectNode(businessObject, node.Items))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For a StackPanel header of one to four children whose last child is a TextBlock, returns
        /// that TextBlock's Text. For example, an [Image, TextBlock] header from GetNodeContent
        /// yields the label. Any other header gives the header itself when it is a string,
        /// otherwise null.
        /// </summary>
        public static string GetTextFromNode(this TreeViewItem item)
        {
            var stackPanel = item.Header as StackPanel;
            if (stackPanel != null)
            {
                if (stackPanel.Children.Count == 1 && stackPanel.Children[0] is TextBlock)
                    return ((TextBlock)stackPanel.Children[0]).Text;

                if (stackPanel.Children.Count == 2 && stackPanel.Children[1] is TextBlock)
                    return ((TextBlock)stackPanel.Children[1]).Text;

                if (stackPanel.Children.Count == 3 && stackPanel.Children[2] is TextBlock)
                    return ((TextBlock)stackPanel.Children[2]).Text;

                if (stackPanel.Children.Count == 4 && stackPanel.Children[3] is TextBlock)
                    return ((TextBlock)stackPanel.Children[3]).Text;
            }
            return item.Header as string;
        }

        /// <summary>
        /// Preorder depth-first search. Tags are compared with == on object, so only the same
        /// instance matches, unlike FindItemByTag below, which uses Equals.
        /// </summary>
        public static StiTreeViewItem GetNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                if (node.Tag == tag)
                    return node;

                var subNode = GetNodeByTag(node.Items, tag);
                if (subNode != null)
                    return subNode;
            }
            return null;
        }

        public static StiTreeViewItem GetNodeByTag(StiTreeView treeView, object tag)
        {
            return GetNodeByTag(treeView.Items, tag);
        }

        public static void SelectNodeByTag(this StiTreeView treeView, object tag)
        {
            var item = GetNodeByTag(treeView, tag);
            if (item != null)
            {
                item.IsSelected = true;
                item.BringIntoView();
            }
        }

        /// <summary>
        /// Selects the item of any tree (the V3 trees too) whose tag is the object, and brings it into view.
        /// </summary>
        public static void SelectNodeByTag(this System.Windows.Controls.TreeView treeView, object tag)
        {
            var item = FindItemByTag(treeView.Items, tag);
            if (item != null)
            {
                item.IsSelected = true;
                item.BringIntoView();
            }
        }

        /// <summary>
        /// Entries that are not a TreeViewItem are skipped without searching beneath them. Both V2
        /// and V3 items pass the type test.
        /// </summary>
        private static TreeViewItem FindItemByTag(ItemCollection items, object tag)
        {
            foreach (var obj in items)
            {
                if (!(obj is TreeViewItem item)) continue;
                if (Equals(item.Tag, tag)) return item;
                var sub = FindItemByTag(item.Items, tag);
                if (sub != null) return sub;
            }
            return null;
        }

        public static StiTreeViewItem GetTreeViewItemUnderMouse(StiTreeView treeView)
        {
            return GetTreeViewItemUnderMouse(treeView.Items);
        }

        /// <summary>
        /// IsMouseOver is also true when the pointer is over a visual descendant, so the children
        /// of a hovered item are searched before the item itself is returned.
        /// </summary>
        public static StiTreeViewItem GetTreeViewItemUnderMouse(ItemCollection items)
        {
            foreach (StiTreeViewItem item in items)
            {
                // A hovered item answers with its deepest hovered descendant, or with itself when
                // none of its children is hovered.
                if (item.IsMouseOver)
                    return GetTreeViewItemUnderMouse(item.Items) ?? item;

                var subItem = GetTreeViewItemUnderMouse(item.Items);
                if (subItem != null)
                    return subItem;
            }
            return null;
        }

        /// <summary>
        /// Returns the next item after this one at its own level, climbing to the parent whenever
        /// the item is the last of its siblings or is not found among them; the item's own children
        /// are never returned. At the top level the search wraps to the tree's first item. Example:
        /// with top items A (children A1, A2) and B, A2 gives B, and B wraps to A. An item whose
        /// parent is neither a V2 item nor a V2 tree gives null.
        /// </summary>
        public static StiTreeViewItem GetNextVisibleItem(StiTreeViewItem item)
        {
            if (item == null)
                return null;

            while (true)
            {
                var parentItem = item.Parent as StiTreeViewItem;
                var treeView = item.Parent as StiTreeView;

                if (parentItem == null && treeView == null)
                    return null;

                if (parentItem != null)
                {
                    int i = parentItem.Items.IndexOf(item);
                    if (i == -1 || i == parentItem.Items.Count - 1)
                        item = parentItem;
                    else
                        return parentItem.Items[i + 1] as StiTreeViewItem;
                }

                // treeView was read from the item as it was at the start of this pass. After
                // climbing to a parent, this test is skipped and the loop runs again to check the
                // parent's own position.
                if (treeView != null)
                {
                    int i = treeView.Items.IndexOf(item);
                    if (i == -1 || i == treeView.Items.Count - 1)
                    {
                        if(treeView.Items.Count > 0)
                            return treeView.Items[0] as StiTreeViewItem;
                        else
                            return null;
                    }
                    else
                        return treeView.Items[i + 1] as StiTreeViewItem;
                }
            }
        }

        /// <summary>
        /// The next sibling of a V3 tree's item, as GetNextVisibleItem does for the V2 trees.
        /// </summary>
        public static Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem GetNextVisibleItem(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
        {
            // Accepts any ItemsControl as parent. A following item that is not a V3 item comes
            // back as null through the as-cast.
            TreeViewItem current = item;
            while (current != null)
            {
                var items = (current.Parent as ItemsControl)?.Items;
                if (items == null) return null;

                int i = items.IndexOf(current);
                if (i != -1 && i < items.Count - 1)
                    return items[i + 1] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                // When the current item sits directly in a TreeView and is its last item, the
                // search wraps to the tree's first item instead of climbing further.
                if (current.Parent is TreeView)
                    return items.Count > 0 ? items[0] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem : null;

                current = current.Parent as TreeViewItem;
            }
            return null;
        }

        public static void ExpandAll(this TreeView treeView)
        {
            ExpandAll(treeView.Items);
        }

        /// <summary>
        /// Expands each item before recursing into its children, in preorder. Every entry is taken
        /// as a TreeViewItem.
        /// </summary>
        public static void ExpandAll(ItemCollection items)
        {
            for (int index = 0; index < items.Count; index++)
            {
                var item = items[index] as TreeViewItem;
                item.IsExpanded = true;
                ExpandAll(item.Items);
            }
        }

        /// <summary>
        /// Collapses the items of a tree of either generation (V2 or V3 tree view).
        /// </summary>
        public static void CollapseAll(this TreeView treeView)
        {
            // The whole recursive collapse sits between BeginInit and EndInit. Entries that are
            // not tree items are skipped together with their subtrees.
            treeView.BeginInit();
            CollapseAll(treeView.Items);
            treeView.EndInit();
        }

        private static void CollapseAll(ItemCollection items)
        {
            foreach (var value in items)
            {
                var item = value as TreeViewItem;
                if (item != null)
                {
                    item.IsExpanded = false;
                    CollapseAll(item.Items);
                }
            }
        }

        /// <summary>
        /// The content of a node of the V2 designer's lists: the image file the caller names ("Folder.png") and the text.
        /// </summary>
        public static StackPanel GetCloudNodeContent(string text, string imageName)
        {
            // The image comes from StiWpfImageHelper.GetImageFromResource, and the panel is built
            // by StiWpfXamlHelper.GetNodeContent rather than by the GetNodeContent overloads
            // below.
            return StiWpfXamlHelper.GetNodeContent(text, StiWpfImageHelper.GetImageFromResource(imageName));
        }

        public static StackPanel GetNodeContent(string text, Stimulsoft.Base.StiScaleImage scaleImage)
        {
            // With no text before or after, the label is one plain TextBlock holding text.
            return GetNodeContent(null, text, null, scaleImage);
        }

        /// <summary>
        /// Builds a horizontal panel with an optional image followed by exactly one TextBlock, so
        /// the TextBlock is always the last child and GetTextFromNode can read it back. When
        /// textBefore or textAfter is given, textBold is shown in bold between them as three inline
        /// runs.
        /// </summary>
        public static StackPanel GetNodeContent(string textBefore, string textBold, string textAfter, Stimulsoft.Base.StiScaleImage scaleImage)
        {
            // With IsHitTestVisible false, the panel and its children are not hit-tested, so
            // pointer input falls to the tree item beneath them.
            var stackPanel = new StackPanel()
            {
                IsHitTestVisible = false,
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            if (scaleImage != null)
                stackPanel.Children.Add(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(scaleImage));

            if (textBefore == null && textAfter == null)
            {
                var textBlock = new TextBlock()
                {
                    Margin = new System.Windows.Thickness(2, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = textBold
                };
                stackPanel.Children.Add(textBlock);
            }
            else
            {
                var textBlock = new TextBlock
                {
                    Margin = new System.Windows.Thickness(2, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center
                };
                textBlock.Inlines.Add(new Run(textBefore));
                textBlock.Inlines.Add(new Bold() { Inlines = { new Run(textBold) } });
                textBlock.Inlines.Add(new Run(textAfter));
                stackPanel.Children.Add(textBlock);
            }

            return stackPanel;
        }

        /// <summary>
        /// Each call adds the handler to the tree's PreviewMouseRightButtonDown once more.
        /// </summary>
        public static void InitSelectionElementsOnRightButton(this TreeView treeView)
        {
            treeView.PreviewMouseRightButtonDown += TreeViewMouseRightDown;
        }

        private static void TreeViewMouseRightDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DependencyObject originalSource = e.OriginalSource as DependencyObject;

            // The walk goes up from the clicked element until a tree item (V2 or V3) or the root is
            // reached.
            while (originalSource != null && !(originalSource is TreeViewItem))
            {
                // Content elements such as a Run inside a TextBlock are not Visuals, which
                // VisualTreeHelper.GetParent requires, so the walk jumps to the hosting TextBlock.
                // A content element whose parent is not a TextBlock ends the handler without
                // selecting anything.
                var tmpSource = originalSource as FrameworkContentElement;
                if (tmpSource != null)
                {
                    originalSource = tmpSource.Parent as TextBlock;
                    if (originalSource == null)
                        return;
                }

                originalSource = System.Windows.Media.VisualTreeHelper.GetParent(originalSource);
            }

            var treeViewItem = originalSource as TreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                treeViewItem.BringIntoView();
                // Marking the event handled stops later handlers that skip handled events from
                // processing this right-click.
                e.Handled = true;
            }
        }
    }
}
