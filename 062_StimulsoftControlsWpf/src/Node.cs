using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// Model for one tree entry. Tree items for the children are built only when the parent item is
    /// first expanded.
    /// </summary>
    public class Node
    {
        public string Text;
        public Nodes Items = new Nodes();
        public bool IsNameInSource;
        public UIElement Image;

        public UIElement ImageObject;

        public object Tag;

        public Node Parent;

        public bool IsBold;

        public bool IsExpanded;

        /// <summary>
        /// Expands each ancestor item down to this node, then selects it. It returns without
        /// selecting anything if an item is missing at any level.
        /// </summary>
        public void Select(StiTreeView treeView)
        {
            var path = new List<Node>();

            var node = this;                        
            // The path holds the nodes below the root, and the loop leaves node at the root. For R
            // > A > B, path is [A, B] and the search starts by finding R among the top-level
            // items.
            while (node.Parent != null)
            {
                path.Insert(0, node);
                node = node.Parent;
            }            

            var items = treeView.Items;
            NodeTreeViewItem item = null;
            while (true)
            {
                item = null;

                foreach (StiTreeViewItem tmp in items)
                {
                    var itm = tmp as NodeTreeViewItem;
                    if (itm != null && itm.Node == node)
                    {
                        item = itm;
                        break;
                    }
                }
                // The node has no item at this level, for example when it belongs to another tree.
                if (item == null) return;                
                if (path.Count == 0) break;

                // Setting IsExpanded raises Expanded, and that handler replaces the placeholder
                // with real child items, so item.Items is filled for the next level.
                item.IsExpanded = true;
                node = path[0];
                path.RemoveAt(0);
                items = item.Items;
            }
            item.IsSelected = true;
        }

        private StackPanel GetHtmlNodeContent(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter, UIElement image)
        {
            var panel = new StackPanel();
            // The header ignores hit testing, so clicks reach the tree item itself.
            panel.IsHitTestVisible = false;
            panel.Orientation = Orientation.Horizontal;

            if (image != null)
                panel.Children.Add(image);

            var texblock = new TextBlock { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };

            if (!string.IsNullOrEmpty(textBefore))
                texblock.Inlines.Add(new Run(textBefore));

            if (!string.IsNullOrEmpty(key1Bold))
                texblock.Inlines.Add(new Bold(new Run(key1Bold)));

            if (!string.IsNullOrEmpty(textCenter))
                texblock.Inlines.Add(new Run(textCenter));

            if (!string.IsNullOrEmpty(key2Bold))
                texblock.Inlines.Add(new Bold(new Run(key2Bold)));

            if (!string.IsNullOrEmpty(textAfter))
                texblock.Inlines.Add(new Run(textAfter));

            panel.Children.Add(texblock);

            return panel;
        }

        private StackPanel GetBoldTextNodeContent(string boldText, string text, UIElement image)
        {
            var panel = new StackPanel();
            panel.IsHitTestVisible = false;
            panel.Orientation = Orientation.Horizontal;

            if (image != null)
                panel.Children.Add(image);
            
            var texblock = new TextBlock { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
      
            if (!string.IsNullOrEmpty(boldText))
                texblock.Inlines.Add(new Bold(new Run(boldText)));

            if (!string.IsNullOrEmpty(text))
                texblock.Inlines.Add(new Run(text));

            panel.Children.Add(texblock);
            // IsNameInSource shows the text in light gray.
            if (IsNameInSource)
                texblock.Foreground = Brushes.LightGray;

            return panel;
        }

        private StackPanel GetCheckNodeContent(NodeTreeViewItem item, string text, UIElement image)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };

            // The check box keeps its tree item in Tag, so handlers can reach the item from the
            // check box.
            var checkBox = new StiCheckBox { Tag = item };
            panel.Children.Add(checkBox);            

            if (image != null)
            {
                image.IsHitTestVisible = false;
                panel.Children.Add(image);
            }

            if (text != null)
            {
                var textBlock = new TextBlock
                {
                    IsHitTestVisible = false,
                    Margin = new Thickness(4, 1, 1, 1),
                    Text = text,
                    VerticalAlignment = VerticalAlignment.Center
                };
                panel.Children.Add(textBlock);
                if (IsNameInSource)
                    textBlock.Foreground = Brushes.LightGray;
            }

            return panel;
        }

        private StackPanel GetNodeContent(string text, UIElement image)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };

            if (image != null)
            {
                image.IsHitTestVisible = false;
                panel.Children.Add(image);
            }

            if (text != null)
            {
                var textBlock = new TextBlock
                {
                    IsHitTestVisible = false,
                    Margin = new Thickness(4, 1, 1, 1),
                    Text = text,
                    VerticalAlignment = VerticalAlignment.Center
                };
                panel.Children.Add(textBlock);
                if (IsNameInSource)
                    textBlock.Foreground = Brushes.LightGray;
            }

            return panel;
        }

        /// <summary>
        /// This also sets Parent. A node added straight to Items has no Parent, so Select cannot
        /// walk up from it.
        /// </summary>
        public void ItemsAdd(Node node)
        {
            this.Items.Add(node);
            node.Parent = this;
        }

        /// <summary>
        /// Image takes precedence over ImageObject.
        /// </summary>
        private UIElement GetImageUIElement()
        {
            if (this.Image != null)
            {
                // A UIElement can have only one visual parent, so it is detached before reuse.
                // This clears every child of the old panel, which empties the previous header as
                // well.
                this.RemoveParentControl(this.Image);
                return this.Image;
            }

            if (this.ImageObject != null)
            {
                this.RemoveParentControl(this.ImageObject);
                return this.ImageObject;
            }
            return null;
        }

        private void RemoveParentControl(object obj)
        {
            var frameworkElement = obj as FrameworkElement;
            if (frameworkElement != null)
            {
                var panel = frameworkElement.Parent as StackPanel;
                if (panel != null)
                    panel.Children.Clear();
            }
        }

	    public void AttachTo(NodeTreeViewItem item)
	    {	        		
	        AttachTo(item, false);
	    }

        /// <summary>
        /// allowCollapsed is stored on this node's Items and passed down to every child item when
        /// the children are attached.
        /// </summary>
        public void AttachTo(NodeTreeViewItem item, bool isCheckPresent, bool allowCollapsed = true)
	    {            
            this.Items.AllowCollapsed = allowCollapsed;
            item.Node = this;

            if (this is HtmlNode)
            {
                var htmlNode = this as HtmlNode;
                item.Header = GetHtmlNodeContent(htmlNode.TextBefore, htmlNode.Key1Bold, htmlNode.TextCenter, htmlNode.Key2Bold, htmlNode.TextAfter, GetImageUIElement());
            }
            else if (this is BoldTextNode)
            {
                var boldNode = this as BoldTextNode;
                item.Header = GetBoldTextNodeContent(boldNode.BoldText, boldNode.Text, GetImageUIElement());
            }
            else
            {
                // A plain node keeps a header that is already set, while Html and Bold nodes
                // always rebuild theirs.
                if (isCheckPresent && (item.Header == null)) 
                    item.Header = GetCheckNodeContent(item, Text, GetImageUIElement());
                else if (item.Header == null)
                    item.Header = GetNodeContent(Text, GetImageUIElement());
            }

            // A Tag already on the item is kept.
            if (item.Tag == null)
                item.Tag = Tag;

            // Both handlers are removed first, so attaching the same item again never leaves two
            // handlers on it. Removing a handler that was not added does nothing.
            item.Expanded -= item1Expanded;
            item.Expanded -= item2Expanded;

            if (isCheckPresent)
                item.Expanded += item1Expanded;
            else
                item.Expanded += item2Expanded;
            
            // This placeholder makes the expander arrow appear, and the expand handler replaces it
            // with the real children.
            if (Items.Count > 0)
                item.Items.Add(new StiEmptyTreeViewItem());
            
            // This is set after the handler is attached, so expanding here builds the children at
            // once.
            if (IsExpanded)
                item.IsExpanded = true;
        }

        /// <summary>
        /// The handler unsubscribes itself so the children are built only once. Clearing removes
        /// the placeholder, and children attach without check boxes.
        /// </summary>
        void item2Expanded(object sender, RoutedEventArgs e)
        {                
            e.Handled = true;
            var item = sender as NodeTreeViewItem;
            item.Expanded -= item2Expanded;
            item.Items.Clear();
            var node = item.Node;
            node.Items.AttachTo(item.Items, false);
        }

	    /// <summary>
	    /// Same as item2Expanded, but the children attach with check boxes, so the check-box mode
	    /// carries down the tree.
	    /// </summary>
	    void item1Expanded(object sender, RoutedEventArgs e)
        {         
            e.Handled = true;            
            var item = sender as NodeTreeViewItem;
            item.Expanded -= item1Expanded;
            item.Items.Clear();
            var node = item.Node;
            node.Items.AttachTo(item.Items, true);
        }

        public Node() : this(null)
        {            
        }
                            
        public Node(string text) : this(text, null)
        {
        }

        public Node(string text, Image image) : this(text, image, null)
        {
        }

        public Node(string text, Image image, object tag)
        {
            Text = text;
            Image = image;
            Tag = tag;
        }
    }
}
