using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Tree item that can carry a Node and, when built by GetCheckedNodeTreeViewItem, a check box
    /// in its header.
    /// </summary>
    [DesignTimeVisible(false)]
    public class NodeTreeViewItem : StiTreeViewItem
    {
        public Stimulsoft.Controls.Wpf.Node Node;

        public override StiWpfV3ControlID GetV3ID() => StiWpfV3ControlID.NodeTreeViewItem;

        /// <summary>
        /// Used only as the identity inside the event args. Checked handlers are plain delegates
        /// invoked on this item and are not routed up the tree.
        /// </summary>
        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            "Checked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(NodeTreeViewItem));

        public event RoutedEventHandler Checked;

        public void InvokeChecked()
        {
            if (this.Checked != null)
                this.Checked.Invoke(this, new RoutedEventArgs(CheckedEvent));
        }

        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent(
            "Unchecked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(NodeTreeViewItem));

        public event RoutedEventHandler Unchecked;

        public void InvokeUnchecked()
        {
            if (this.Unchecked != null)
                this.Unchecked.Invoke(this, new RoutedEventArgs(UncheckedEvent));
        }

        public event EventHandler CheckedChanged;

        public void InvokeCheckedChanged()
        {
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The header becomes a horizontal panel holding a check box, then the optional image, then
        /// the optional text.
        /// </summary>
        public static NodeTreeViewItem GetCheckedNodeTreeViewItem(string text, StiScaleImage image)
        {
            return GetCheckedNodeTreeViewItem(text, image?.ToImage());
        }

        public static NodeTreeViewItem GetCheckedNodeTreeViewItem(string text, UIElement image)
        {
            var result = new NodeTreeViewItem();
            result.Header = GetCheckNodeContent(result, text, image);

            return result;
        }

        private static StackPanel GetCheckNodeContent(NodeTreeViewItem item, string text, UIElement image)
        {
            var panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            // Tag links the check box back to its item, so the handlers can find the item from the
            // sender.
            var checkBox = new StiCheckBox { Margin = new Thickness(0, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center, Tag = item };

            // The specific event is raised before CheckedChanged. Unchecked below follows the same
            // order.
            checkBox.Checked += (sender, e) =>
            {
                var chb = sender as StiCheckBox;
                var checkedItem = chb.Tag as NodeTreeViewItem;

                checkedItem.InvokeChecked();
                checkedItem.InvokeCheckedChanged();
            };
            checkBox.Unchecked += (sender, e) =>
            {
                var chb = sender as StiCheckBox;
                var checkedItem = chb.Tag as NodeTreeViewItem;

                checkedItem.InvokeUnchecked();
                checkedItem.InvokeCheckedChanged();
            };

            panel.Children.Add(checkBox);

            if (image != null)
                panel.Children.Add(image);

            if (text != null)
                panel.Children.Add(new TextBlock { Margin = new Thickness(4, 1, 1, 1), Text = text, VerticalAlignment = VerticalAlignment.Center });

            return panel;
        }

        /// <summary>
        /// Found only when the header is a Panel whose first child is a StiCheckBox; otherwise this
        /// returns null.
        /// </summary>
        public StiCheckBox GetCheckBox()
        {
            var panel = this.Header as Panel;
            if (panel == null || panel.Children.Count == 0) return null;

            if (panel.Children[0] is StiCheckBox)
                return panel.Children[0] as StiCheckBox;

            return null;
        }

        /// <summary>
        /// Reads false when there is no check box or its state is indeterminate. Setting it does
        /// nothing without a check box; a real change raises the events through the check box
        /// handlers.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                var chb = GetCheckBox();
                if (chb == null) return false;

                return chb.IsChecked == true;
            }
            set
            {
                var chb = this.GetCheckBox();
                if (chb != null)
                    chb.IsChecked = value;
            }
        }

        public NodeTreeViewItem()
        {
        }
    }
}
