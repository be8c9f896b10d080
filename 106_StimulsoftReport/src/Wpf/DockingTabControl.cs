/*
 * Reassigns Panel.ZIndex to every tab after each selection change or item change. Earlier tabs
 * draw above later ones, and the selected tab draws above all of them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Specialized;

namespace Stimulsoft.Report.Wpf
{
    public class DockingTabControl : TabControl
    {
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ReOrderItems();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ReOrderItems();
        }

        private void ReOrderItems()
        {
            // For example, three items get ZIndex 3, 2 and 1, and the selected item then gets 4.
            int z = this.Items.Count;
            foreach (FrameworkElement item in this.Items)
            {
                item.SetValue(Panel.ZIndexProperty, z);
                z--;
            }

            if (this.SelectedItem != null)
            {
                ((TabItem)this.SelectedItem).SetValue(Panel.ZIndexProperty, this.Items.Count + 1);
            }
        }
    }
}
