using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    public class StiTreeView : TreeView
    {
        /// <summary>
        /// Raised when an item of the tree is double-clicked, with that item.
        /// </summary>
        public new event StiTreeViewDoubleClickEventHandlers MouseDoubleClick;

        /// <summary>
        /// Raised with the newly selected item.
        /// </summary>
        public new event StiTreeViewHandler SelectedItemChanged;

        /// <summary>
        /// Raised with the item of the tree that was opened, or closed.
        /// </summary>
        public event StiTreeViewHandler Expanded;
        public event StiTreeViewHandler Collapsed;

        public StiTreeView()
        {
            AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler((s, e) => Expanded?.Invoke(this, new StiTreeViewEventArgs(e.OriginalSource as StiTreeViewItem))));
            AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler((s, e) => Collapsed?.Invoke(this, new StiTreeViewEventArgs(e.OriginalSource as StiTreeViewItem))));
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectedItemChanged?.Invoke(this, new StiTreeViewEventArgs(e.NewValue as StiTreeViewItem));
        }

        /// <summary>
        /// The selected item; setting an item of the tree selects it.
        /// </summary>
        public new StiTreeViewItem SelectedItem
        {
            get { return base.SelectedItem as StiTreeViewItem; }
            set
            {
                if (value != null) value.IsSelected = true;
                else if (base.SelectedItem is TreeViewItem selected) selected.IsSelected = false;
            }
        }

        /// <summary>
        /// Opens every item of the tree.
        /// </summary>
        public void ExpandAll()
        {
            foreach (var item in Items)
                if (item is TreeViewItem treeItem) Expand(treeItem);
        }

        private static void Expand(TreeViewItem item)
        {
            item.IsExpanded = true;
            foreach (var child in item.Items)
                if (child is TreeViewItem childItem) Expand(childItem);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            var element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is TreeViewItem))
                element = VisualTreeHelper.GetParent(element);

            if (element is TreeViewItem item)
                MouseDoubleClick?.Invoke(this, new StiTreeViewDoubleClickEventArgs(item));
        }
    }
}
