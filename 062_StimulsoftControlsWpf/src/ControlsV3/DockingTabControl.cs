using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Tab control of the designer's panels that stacks its tabs with the selected one on top.
    /// </summary>
    [DesignTimeVisible(false)]
    public class DockingTabControl : TabControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DockingTabControl;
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
        /// Earlier tabs lie above later ones; the selected tab lies above all.
        /// </summary>
        private void ReOrderItems()
        {
            var d = Items.Count;

            foreach (FrameworkElement tab in Items)
            {
                tab.SetValue(Panel.ZIndexProperty, d);
                d--;
            }

            if (SelectedItem is FrameworkElement selected)
                selected.SetValue(Panel.ZIndexProperty, Items.Count + 1);
        }
        #endregion

        #region Constructors
        public DockingTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
