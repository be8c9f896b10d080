/*
 * Builds tree-view rows lazily from a tree of Node objects. AttachTo binds a node to a
 * NodeTreeViewItem and picks a header by node type (HtmlNode, BoldTextNode, checkbox or plain).
 * When the node has children it adds a NopTreeViewItem placeholder, which its Expanded handler
 * replaces with real items through Nodes.AttachTo and its Collapsed handler restores. Parent links
 * set by ItemsAdd let Select find a node's row by expanding from the root down.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.ImageCache;
using Stimulsoft.Report.SLDesign.Wizards;

namespace Stimulsoft.Report.SLDesign.Notes
{
    public class Node
    {
        #region Methods
        /// <summary>
        /// The parent chain is collected root-first, excluding the root itself, which is left in
        /// currNode; each level is then searched for the item whose Node is this very object. For
        /// root A, child B and grandchild C, C.Select finds A in treeView.Items, expands it, finds
        /// B among its items, expands it, then selects C. The method returns silently if any level
        /// has no match, so the root must sit directly in treeView.Items.
        /// </summary>
        public void Select(StiTreeView treeView)
        {
            List<Node> nodeChain = new List<Node>();
            Node currNode = this;
            while (currNode.Parent != null)
            {
                nodeChain.Insert(0, currNode);
                currNode = currNode.Parent;
            }

            ItemCollection currItemCollection = treeView.Items;
            NodeTreeViewItem currItem = null;
            while (true)
            {
                currItem = null;
                foreach (TreeViewItem itm in currItemCollection)
                {
                    NodeTreeViewItem pTvItem = itm as NodeTreeViewItem;
                    if (pTvItem != null && pTvItem.Node == currNode)
                    {
                        currItem = pTvItem;
                        break;
                    }
                }
                if (currItem == null)
                    return;	// Node is'not in the TV. Terminating...

                if (nodeChain.Count == 0)
                    break;

                // Expanding before searching the next level relies on the Expanded handler from
                // AttachTo to swap the placeholder for real child items.
                currItem.IsExpanded = true;
                currNode = nodeChain[0];
                nodeChain.RemoveAt(0);
                currItemCollection = currItem.Items;
            }

            currItem.IsSelected = true;
        }

        /// <summary>
        /// Optional image, then one text block whose runs alternate plain and bold; null or empty
        /// segments add no run, so ("Add ", "Name", "", null, "") gives "Add " followed by bold
        /// "Name".
        /// </summary>
        private StackPanel GetHtmlNodeContent(
            string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter, UIElement image)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            if (image != null)
                panel.Children.Add(image);

            TextBlock textBlock = new TextBlock();
            textBlock.Margin = new Thickness(2, 0, 0, 0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            if (!string.IsNullOrEmpty(textBefore))
                textBlock.Inlines.Add(new Run { Text = textBefore });

            if (!string.IsNullOrEmpty(key1Bold))
                textBlock.Inlines.Add(new Bold { Inlines = { new Run { Text = key1Bold } } });

            if (!string.IsNullOrEmpty(textCenter))
                textBlock.Inlines.Add(new Run { Text = textCenter });

            if (!string.IsNullOrEmpty(key2Bold))
                textBlock.Inlines.Add(new Bold { Inlines = { new Run { Text = key2Bold } } });

            if (!string.IsNullOrEmpty(textAfter))
                textBlock.Inlines.Add(new Run { Text = textAfter });
                      
            panel.Children.Add(textBlock);

            return panel;
        }

        /// <summary>
        /// Same layout as the HTML header, with only a bold segment followed by a plain one, each
        /// skipped when empty.
        /// </summary>
        private StackPanel GetBoldTextNodeContent(string boldText, string text, UIElement image)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            if (image != null)
                panel.Children.Add(image);

            TextBlock textBlock = new TextBlock();
            textBlock.Margin = new Thickness(2, 0, 0, 0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            if (!string.IsNullOrEmpty(boldText))
                textBlock.Inlines.Add(new Bold { Inlines = { new Run { Text = boldText } } });

            if (!string.IsNullOrEmpty(text))
                textBlock.Inlines.Add(new Run { Text = text });

            panel.Children.Add(textBlock);

            return panel;
        }

        /// <summary>
        /// The checkbox comes first, so NodeTreeViewItem.IsChecked finds it at index 0, and its Tag
        /// holds the item; no check handlers are attached here. A null text adds no text block, but
        /// an empty string still adds one.
        /// </summary>
        private StackPanel GetCheckNodeContent(NodeTreeViewItem item, string text, UIElement image)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            StiCheckBox checkBox = new StiCheckBox();
            checkBox.Tag = item;
            panel.Children.Add(checkBox);

            if (image != null)
                panel.Children.Add(image);

            if (text != null)
            {
                TextBlock textBlock = new TextBlock();
                textBlock.Margin = new Thickness(4, 1, 1, 1);
                textBlock.Text = text;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                panel.Children.Add(textBlock);
            }

            return panel;
        }

        /// <summary>
        /// Plain header: optional image, then a text block, which, unlike the bold builders, is
        /// still added for an empty string.
        /// </summary>
        private StackPanel GetNodeContent(string text, UIElement image)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            if (image != null)
                panel.Children.Add(image);

            if (text != null)
            {
                TextBlock textBlock = new TextBlock();
                textBlock.Margin = new Thickness(4, 1, 1, 1);
                textBlock.Text = text;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                panel.Children.Add(textBlock);
            }

            return panel;
        }

        /// <summary>
        /// Setting Parent here is what lets Select climb to the root; nodes put straight into Items
        /// keep a null Parent and count as roots.
        /// </summary>
        public void ItemsAdd(Node node)
        {
            this.Items.Add(node);
            node.Parent = this;
        }

        private Image GetImageUIElement()
        {
            if (this.ImageObject != null)
            {
                // A rebuilt row reuses the same image, so it is taken from any earlier header.
                var oldPanel = this.ImageObject.Parent as Panel;
                // A UI element can belong to only one panel, so it must leave the old header
                // before it can join a new one.
                if (oldPanel != null) oldPanel.Children.Remove(this.ImageObject);
                return this.ImageObject;
            }
            return StiSLDictionaryImageCache.GetImage(this.Image);
        }

        public void AttachTo(NodeTreeViewItem item)
        {
            AttachTo(item, false);
        }

        /// <summary>
        /// HTML and bold nodes always replace the header, while checkbox and plain nodes keep a
        /// header that is already set; the Tag is likewise copied only when the item has none.
        /// </summary>
        public void AttachTo(NodeTreeViewItem item, bool isCheckPresent)
        {
            item.Node = this;
            if (this is HtmlNode)
            {
                HtmlNode pHNode = this as HtmlNode;
                item.Header = GetHtmlNodeContent(pHNode.TextBefore, pHNode.Key1Bold, pHNode.TextCenter,
                    pHNode.Key2Bold, pHNode.TextAfter, this.GetImageUIElement());
            }
            else if (this is BoldTextNode)
            {
                BoldTextNode pBNode = this as BoldTextNode;
                item.Header = GetBoldTextNodeContent(pBNode.BoldText, pBNode.Text, this.GetImageUIElement());
            }
            else if (isCheckPresent)
            {
                if (item.Header == null)
                    item.Header = GetCheckNodeContent(item, this.Text, this.GetImageUIElement());
            }
            else
            {
                if (item.Header == null)
                    item.Header = GetNodeContent(this.Text, this.GetImageUIElement());
            }

            if (item.Tag == null)
                item.Tag = Tag;
            // Collapsing discards the built children and restores one placeholder, so each later
            // expansion rebuilds child items from Items and any state on the old items, such as
            // checkbox states, is gone.
            item.Collapsed += delegate(object sender, RoutedEventArgs e2)
            {
                StiTreeViewItem pTvItem = sender as StiTreeViewItem;
                pTvItem.Items.Clear();
                pTvItem.Items.Add(new NopTreeViewItem());
            };
            if (isCheckPresent)
            {
                // The check flag is passed down, so every descendant built by expansion also gets
                // a checkbox header.
                item.Expanded += delegate(object sender, RoutedEventArgs e3)
                {
                    NodeTreeViewItem pNvItem = sender as NodeTreeViewItem;	// Fill subnodes, deleting NopTreeViewItem
                    pNvItem.Items.Clear();
                    Node node = pNvItem.Node;
                    node.Items.AttachTo(pNvItem.Items, true);
                };
            }
            else
            {
                item.Expanded += delegate(object sender, RoutedEventArgs e3)
                {
                    NodeTreeViewItem pTvItem = sender as NodeTreeViewItem;	// Fill subnodes, deleting NopTreeViewItem
                    pTvItem.Items.Clear();
                    Node node = pTvItem.Node;
                    node.Items.AttachTo(pTvItem.Items);
                };
            }
            // The placeholder is added only when there are child nodes, so leaf rows show no
            // expander.
            if (this.Items.Count > 0)
                item.Items.Add(new NopTreeViewItem());

            // Set only after the Expanded handler is attached, so the handler is in place when the
            // item opens.
            if (this.IsExpanded)
                item.IsExpanded = true;
        }
        #endregion

        #region Fields
        public Nodes Items = new Nodes(); 
        public string Text;
        public StiDictionaryImageId Image;
        /// <summary>
        /// When set, used as the header image instead of the one looked up from Image.
        /// </summary>
        public Image ImageObject;
        public object Tag;
        /// <summary>
        /// Set by ItemsAdd; a null value marks a root for Select.
        /// </summary>
        public Node Parent;
        public bool IsBold;
        public bool IsExpanded;
        #endregion

        #region Methods
        public Node()
        {
        }

        public Node(string text, StiDictionaryImageId image, object tag)
        {
            this.Text = text;
            this.Image = image;
            this.Tag = tag;
        }
        #endregion
    }
}
