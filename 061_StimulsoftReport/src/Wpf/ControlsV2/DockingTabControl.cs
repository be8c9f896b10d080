/*
 * Keeps TabControl tabs layered by z-order after every selection or item change: earlier tabs sit
 * above later ones and the selected tab sits above all, so wherever tabs overlap they draw in a
 * consistent order.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DockingTabControl : TabControl, IStiWpfV2Control
    {
        #region Constructors
        public DockingTabControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region Methods

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DockingTabControl;
        }
        #endregion

        #region Overrides
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ReOrderItems();
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ReOrderItems();
        }
        /// <summary>
        /// Example with three tabs: z-indexes 3, 2, 1 in order, then the selected tab gets 4. Each
        /// item is cast to FrameworkElement and the selection to TabItem, so items must be elements
        /// rather than data objects.
        /// </summary>
        private void ReOrderItems()
        {
            var d = Items.Count;

            foreach (FrameworkElement Tab in Items)
            {
                Tab.SetValue(Canvas.ZIndexProperty, d);
                d--;
            }

            if (SelectedItem != null)
                ((TabItem)SelectedItem).SetValue(Canvas.ZIndexProperty, Items.Count + 1);
        }
        #endregion
    }
}
