/*
 * Builds tree view rows on demand from an in-memory tree of Node objects. AttachTo gives a
 * NodeTreeViewItem a header panel chosen by the node's subtype or by the check box flag. For a
 * node with children it adds a single NopTreeViewItem placeholder instead of real child rows.
 * Expanding a row swaps the placeholder for real rows via Nodes.AttachTo, and collapsing it puts
 * the placeholder back. Select climbs Parent links to the root, then walks down the rows,
 * expanding each level so its children exist. Parent links must be set, as ItemsAdd does, for
 * Select to reach the right row.
 */
namespace Stimulsoft.Report.SLDesign.Notes
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.SL.Extensions;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report.SLDesign.ImageCache;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public class Node
    {
        #region Fields
        public string Text;
        public StiDictionaryImageId Image;
        public Image ImageObject;
        public object Tag;
        public Node Parent;
        /// <summary>
        /// Initialised here so Items is never null and a new node counts as having no children.
        /// </summary>
        public Nodes Items = new Nodes();
        public bool IsBold;
        public bool IsExpanded;
        #endregion Fields

        /// <summary>
        /// Example: for root A, child B and grandchild C, selecting C leaves stack as [B, C] and
        /// selectedNode as A. The loop finds A, expands it, moves to B in A's rows, then to C, and
        /// selects C's row.
        /// </summary>
        public void Select(StiTreeView treeView)
        {
            List<Node> stack = new List<Node>();
            Node selectedNode = this;
            // The stack holds the path from just below the root down to this node; the root itself
            // is left in selectedNode.
            while (selectedNode.Parent != null)
            {
                stack.Insert(0, selectedNode);
                selectedNode = selectedNode.Parent;
            }

            ItemCollection itemsSource = treeView.Items;
            NodeTreeViewItem item = null;
            while (true)
            {
                item = null;
                foreach (StiTreeViewItem child in itemsSource)
                {
                    var nodeItem = child as NodeTreeViewItem;
                    if (nodeItem != null)
                        if (nodeItem.Node == selectedNode)
                        {
                            item = nodeItem;
                            break;
                        }
                }
                // If any level has no matching row, the method returns and the current selection
                // is left as it was.
                if (item == null) return;

                if (stack.Count == 0) break;

                // The next pass searches item.Items, which holds only the placeholder until this
                // row's Expanded handler has built the real child rows.
                item.IsExpanded = true;
                selectedNode = stack[0];
                stack.RemoveAt(0);
                itemsSource = item.Items;
            }
            treeView.SelectedItem = item;
        }

        #region Methods
        /// <summary>
        /// Null or empty segments are skipped, so the text alternates plain and bold runs only
        /// where values exist.
        /// </summary>
        StackPanel GetHtmlNodeContent(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter, UIElement image)
        {
            StackPanel sp = new StackPanel();
            // Hit testing is off so mouse input reaches the tree item rather than the header
            // panel.
            sp.IsHitTestVisible = false;
            sp.Orientation = Orientation.Horizontal;
            if (image != null) sp.Children.Add(image);

            TextBlock textBlock = new TextBlock();
            textBlock.Margin = new Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            if ((textBefore != null) && (textBefore != string.Empty))
                textBlock.Inlines.AddRun(textBefore);
            if ((key1Bold != null) && (key1Bold != string.Empty))
                textBlock.Inlines.AddBold(key1Bold);
            if ((textCenter != null) && (textCenter != string.Empty))
                textBlock.Inlines.AddRun(textCenter);
            if ((key2Bold != null) && (key2Bold != string.Empty))
                textBlock.Inlines.AddBold(key2Bold);
            if ((textAfter != null) && (textAfter != string.Empty))
                textBlock.Inlines.AddRun(textAfter);
            sp.Children.Add(textBlock);

            return sp;
        }

        StackPanel GetBoldTextNodeContent(string boldText, string text, UIElement image)
        {            
            StackPanel sp = new StackPanel();
            sp.IsHitTestVisible = false;
            sp.Orientation = Orientation.Horizontal;            
            if (image != null) sp.Children.Add(image);

            TextBlock textBlock = new TextBlock();
            textBlock.Margin = new Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;            
            if ((boldText != null) && (boldText != string.Empty))
                textBlock.Inlines.AddBold(boldText);
            if ((text != null) && (text != string.Empty))
                textBlock.Inlines.AddRun(text);            
            sp.Children.Add(textBlock);

            return sp;
        }
        
        /// <summary>
        /// Unlike the other headers, the panel stays hit-testable so the check box can be clicked;
        /// only the text is excluded.
        /// </summary>
        StackPanel GetCheckNodeContent(NodeTreeViewItem item, string text, UIElement image)
        {
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            StiCheckBox checkBox = new StiCheckBox();
            // The check box carries its row, so code handling the check box can find the row and
            // its Node.
            checkBox.Tag = item;
            sp.Children.Add(checkBox);
            if (image != null) sp.Children.Add(image);
            if (text != null)
            {
                var textBlock = new TextBlock();
                textBlock.IsHitTestVisible = false;
                textBlock.Margin = new Thickness(4.0, 1.0, 1.0, 1.0);
                textBlock.Text = text;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                sp.Children.Add(textBlock);
            }
            return sp;
        }

        StackPanel GetNodeContent(string text, UIElement image)
        {
            StackPanel sp = new StackPanel();
            sp.IsHitTestVisible = false;
            sp.Orientation = Orientation.Horizontal;
            if (image != null) sp.Children.Add(image);
            if (text != null)
            {
                var textBlock = new TextBlock();
                textBlock.Margin = new Thickness(4.0, 1.0, 1.0, 1.0);
                textBlock.Text = text;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                sp.Children.Add(textBlock);
            }
            return sp;
        }

        /// <summary>
        /// Adding straight to Items would leave Parent null, and Select would then treat the child
        /// as a root.
        /// </summary>
        public void ItemsAdd(Node node)
        {
            this.Items.Add(node);
            node.Parent = this;
        }

        Image GetImageUIElement()
        {
            if (ImageObject != null)
            {
                // A rebuilt row reuses the same image, so it is taken from any earlier header.
                var oldPanel = ImageObject.Parent as Panel;
                // A UIElement can have only one parent panel, so it must be removed before the new
                // header adds it.
                if (oldPanel != null) oldPanel.Children.Remove(ImageObject);
                return ImageObject;
            }

            return StiSLDictionaryImageCache.GetImage(Image);
        }

        public void AttachTo(NodeTreeViewItem item)
        {
            this.AttachTo(item, false);
        }

        public void AttachTo(NodeTreeViewItem item, bool isCheckPresent)
        {
            // Handlers and Select read the Node back from the row through this property.
            item.Node = this;
            // HtmlNode and BoldTextNode headers are rebuilt on every call. Plain and check headers
            // are built only when the row has none, so an existing header is kept.
            if (this is HtmlNode)
            {
                var node = this as HtmlNode;
                item.Header = GetHtmlNodeContent(node.TextBefore, node.Key1Bold, node.TextCenter, node.Key2Bold, node.TextAfter, GetImageUIElement());                
            }
            else if (this is BoldTextNode)
            {
                var node = this as BoldTextNode;
                item.Header = GetBoldTextNodeContent(node.BoldText, node.Text, GetImageUIElement());            
            }
            else if (isCheckPresent)
            {
                if (item.Header == null) item.Header = GetCheckNodeContent(item, Text, GetImageUIElement());
            }
            else if (item.Header == null) item.Header = GetNodeContent(Text, GetImageUIElement());


            // An existing row Tag is not overwritten.
            if (item.Tag == null) item.Tag = Tag;
            // Collapsing discards the child rows and leaves one placeholder, so the next expand
            // rebuilds them from the current Items.
            item.Collapsed += delegate (object sender, EventArgs e)
            {
                var item2 = sender as StiTreeViewItem;
                item2.Items.Clear();
                item2.Items.Add(new NopTreeViewItem());
            };
            if (isCheckPresent)
            {
                // The check flag is passed down, so every level below a check row also gets check
                // box headers.
                item.Expanded += delegate (object sender, EventArgs e)
                {
                    var item2 = sender as NodeTreeViewItem;
                    item2.Items.Clear();
                    Node node2 = item2.Node;
                    node2.Items.AttachTo(item2.Items, true);
                };
            }
            else item.Expanded += delegate (object sender, EventArgs e)
            {
                var item2 = sender as NodeTreeViewItem;
                item2.Items.Clear();
                Node node2 = item2.Node;
                node2.Items.AttachTo(item2.Items);
            };
            // Leaf nodes get no placeholder, so their rows have no children.
            if (this.Items.Count > 0) item.Items.Add(new NopTreeViewItem());
            // This is set after the handlers are attached, so if it raises Expanded, the child
            // rows are built.
            if (this.IsExpanded) item.IsExpanded = true;
        }
        #endregion Methods

        public Node()
        {
        }

        public Node(string text, StiDictionaryImageId image, object tag)
        {
            this.Text = text;
            this.Image = image;
            this.Tag = tag;
        }
    }

    public class Nodes : List<Node>
    {
        public void AttachTo(ItemCollection items)
        {
            this.AttachTo(items, false);
        }

        /// <summary>
        /// Each node gets a new row, attached before it is added, in list order; an empty list adds
        /// nothing.
        /// </summary>
        public void AttachTo(ItemCollection items, bool isCheckPresent)
        {
            foreach (Node node in this)
            {
                NodeTreeViewItem item = new NodeTreeViewItem();
                node.AttachTo(item, isCheckPresent);
                items.Add(item);
            }
        }
    }
}
