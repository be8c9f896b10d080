/*
 * A tree view item whose IsChecked is its own three-state dependency property. On each change it
 * finds the nearest StiWpfOneTreeView among its logical parents. Unless that tree has
 * LockInvokeChecked set, it selects itself and reports the change to the tree.
 */
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfMultiTreeViewItem : StiWpfOneTreeViewItem
    {
        #region Properties

        /// <summary>
        /// Defaults to false; the callback runs only on actual value changes.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(StiWpfMultiTreeViewItem),
            new PropertyMetadata(false, IsCheckedChanged));

        public override bool? IsChecked
        {
            get
            {
                return (bool?)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        private static void IsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var node = (StiWpfMultiTreeViewItem)d;

            var treeView = node.GetTreeView();

            if (treeView != null)
            {
                // While the tree's LockInvokeChecked is true, a change neither selects the item
                // nor notifies the tree.
                if (treeView.LockInvokeChecked) return;

                // Selection comes before notification, so the tree's handlers already see this
                // node selected.
                node.IsSelected = true;
                treeView.InvokeCheckedChanged(node);
            }
        }

        #endregion

        #region Methods

        private StiWpfOneTreeView GetTreeView()
        {
            // Walks logical parents only; with no StiWpfOneTreeView above it the result is null,
            // and the change goes unreported.
            var parent = this.Parent as FrameworkElement;
            while (true)
            {
                if (parent == null)
                    return null;

                var treeView = parent as StiWpfOneTreeView;
                if (treeView != null)
                    return treeView;

                parent = parent.Parent as FrameworkElement;
            }
        }
        #endregion
    }
}
