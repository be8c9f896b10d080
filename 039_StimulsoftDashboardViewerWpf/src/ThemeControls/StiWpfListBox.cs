/*
 * A themed list box that tracks which item is under the mouse pointer and passes on check changes
 * from its items. Each mouse move hit-tests the pointer and maps the hit element to its item
 * container and index. When that index differs from the stored one, the old and new items are
 * redrawn and TrackingIndexChanged is raised. Items call InvokeCheckedChanged, and GetCheckedItems
 * collects the checked list box items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox;
using System.Windows.Input;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Dashboard.Components.ListBox;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfListBox : ListBox
    {
        #region events

        public event EventHandler CheckedChanged;

        /// <summary>
        /// The item, not this list box, becomes the sender of CheckedChanged.
        /// </summary>
        internal void InvokeCheckedChanged(StiWpfMultiListBoxItem item)
        {
            CheckedChanged?.Invoke(item, EventArgs.Empty);
        }

        public event StiWpfListBoxTrackingIndexChangedEventHandler TrackingIndexChanged;

        #endregion

        #region Properties

        /// <summary>
        /// -1 means no item is under the pointer; only RefreshHotTracking changes it.
        /// </summary>
        private int hotTrackingIndex = -1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TrackingIndex
        {
            get
            {
                return this.hotTrackingIndex;
            }
        }
        #endregion

        #region Constructor

        public StiWpfListBox(StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }

        #endregion

        #region Methods

        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "ListBoxTheme");
        }

        public List<StiListBoxItem> GetCheckedItems()
        {
            var checkedItems = new List<StiListBoxItem>();

            // Every entry in Items must be a StiWpfMultiListBoxItem, because foreach casts each
            // one and any other type throws InvalidCastException.
            foreach (StiWpfMultiListBoxItem item in this.Items)
            {
                // Only true counts; false and the indeterminate null are skipped, as are items
                // whose content is not a StiListBoxItem.
                if (item.IsChecked == true)
                {
                    if (item.Content is StiListBoxItem listBoxItem) checkedItems.Add(listBoxItem);
                }
            }

            return checkedItems;
        }

        private void RefreshHotTracking()
        {
            Point p = Mouse.GetPosition(this);

            int hotTrackingIndex = this.IndexFromPointV2(p);
            // Returning here avoids redraws and events while the pointer moves within the same
            // item.
            if (this.hotTrackingIndex == hotTrackingIndex)
                return;

            int ovdIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = hotTrackingIndex;
            // The old index is kept so both the item left and the item entered are redrawn;
            // InvalidateItem ignores -1 on either side.
            InvalidateItem(ovdIndex);
            InvalidateItem(this.hotTrackingIndex);

            this.TrackingIndexChanged?.Invoke(this, new StiWpfListBoxTrackingIndexChangedEventArgs(hotTrackingIndex));
        }

        protected int IndexFromPointV2(Point pos)
        {
            // A point over nothing, or over an element that is not a dependency object, gives -1.
            if (!(this.InputHitTest(pos) is DependencyObject dependencyObject))
                return -1;

            // Maps a nested element to the ListBoxItem holding it; a hit outside any item gives
            // null and so -1.
            var item = ItemsControl.ContainerFromElement(this, dependencyObject) as ListBoxItem;
            if (item == null)
                return -1;
            return ItemContainerGenerator.IndexFromContainer(item);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indexes that no longer exist after items were removed.
            if (index < 0 || index >= Items.Count)
                return;

            // Containers that are not generated, such as virtualized ones off screen, come back
            // null and are skipped.
            if (ItemContainerGenerator.ContainerFromIndex(index) is FrameworkElement element)
                element?.InvalidateVisual();
        }

        #endregion

        #region override

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            RefreshHotTracking();
        }

        #endregion
    }
}
