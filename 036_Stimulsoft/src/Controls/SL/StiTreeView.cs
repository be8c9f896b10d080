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
