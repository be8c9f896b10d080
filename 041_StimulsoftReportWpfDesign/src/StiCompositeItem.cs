/*
 * Base for property-grid items that contain child items. Each item added to Items is given this
 * item's current PropertyGrid. Only Add actions are handled, so items that arrive through a
 * Replace keep whatever grid they had.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiCompositeItem : StiItem
    {
        public ObservableCollection<StiItem> Items { get; } = new ObservableCollection<StiItem>();

        public StiCompositeItem()
        {
            this.Items.CollectionChanged += Items_CollectionChanged;
        }

        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (StiItem item in e.NewItems)
                {
                    item.PropertyGrid = this.PropertyGrid;
                }
            }
        }
    }
}
