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
        /// The selected item; setting an item of the tree selects it.
        /// </summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                if (value is TreeViewItem item) item.IsSelected = true;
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
