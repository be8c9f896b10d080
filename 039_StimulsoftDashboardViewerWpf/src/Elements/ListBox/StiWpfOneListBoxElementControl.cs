/*
 * Shows a dashboard list box element as a single-selection WPF list with a search box and an
 * optional leading "All" entry. CreateChild builds a grid with the search box above the list and
 * hooks the events. RefreshChildControl fills the list from data items, and SetDefaultSelection
 * picks the starting entry. Each selection change writes the value, key, label and index back to
 * the element and starts a filter refresh. RefreshFilter turns the selection into element user
 * filters, with none for "All". The shared LockRefresh flag keeps RefreshFilter from running while
 * items are rebuilt or a selection is applied in code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ListBox
{
    public class StiWpfOneListBoxElementControl : StiWpfListBoxElementControl
    {
        #region FromOneListBoxElement
        /// <summary>
        /// Reacts only when the sender is this control's own element, and reapplies the theme
        /// colors. The null-conditional calls cover the case where CreateChild has not yet built
        /// the list or search box.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                var theme = GetColorCollection();

                this.ListBoxControl?.UpdateTheme(theme);
                this.SearchBox?.UpdateTheme(theme);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Holds the data item, not its WPF wrapper, because DoSearch creates new wrappers on every
        /// search and finds the previous selection again by this reference.
        /// </summary>
        private object lastSelectedItem;
        #endregion

        #region Properties
        /// <summary>
        /// The full unfiltered item list, including the leading "All" item when it is shown;
        /// DoSearch filters from this list, not from the entries currently displayed.
        /// </summary>
        private List<StiListBoxItem> OriginItems { get; set; }

        private StiWpfListBox ListBoxControl { get; set; }

        private StiWpfFilterBox SearchBox { get; set; }
        #endregion

        #region Create OneListBox Item
        /// <summary>
        /// Maps a data item to its WPF list entry; RefreshChildControl picks the implementation
        /// from the element's orientation and selection type.
        /// </summary>
        private delegate ListBoxItem CreateItemDelegate1(StiListBoxItem item);

        private delegate ListBoxItem CreateItemDelegate2(string text);

        private ListBoxItem CreateOneListBoxItem(StiListBoxItem item) =>
            new StiWpfOneListBoxItem(item);

        private ListBoxItem CreateRadioButtonListBoxItem(StiListBoxItem item) =>
            new StiWpfOneRadioButtonListBoxItem(item);
        #endregion

        protected override void RefreshChildControl(StiListBoxItem[] items)
        {
            // Radio-button entries are used only for a vertical list with RadioButton selection;
            // every other combination gets plain entries.
            var createItemDelegate = ListBoxElement.Orientation == StiItemOrientation.Vertical && ListBoxElement.SelectionType == StiListBoxSelectionType.RadioButton
                ? new CreateItemDelegate1(CreateRadioButtonListBoxItem)
                : new CreateItemDelegate1(CreateOneListBoxItem);

            // While the lock is set, RefreshFilter returns at once, so the selection changes
            // caused by clearing and refilling the list do not rewrite the element's filters.
            this.LockRefresh = true;

            ListBoxControl.Items.Clear();

            OriginItems = items.ToList();

            // The "All" item goes to index 0, because GetSelectAllItem treats the first entry as
            // "All".
            if (ShowAllValue)
                OriginItems.Insert(0, new StiListBoxItem(StiLocHelper.LocAll));

            foreach (var item in OriginItems)
                ListBoxControl.Items.Add(createItemDelegate(item));

            // Without an "All" item the lock is released before the default selection is made.
            // With one, the lock stays on through SetDefaultSelection and is released only at the
            // end.
            if (!ShowAllValue)
                LockRefresh = false;

            this.SetDefaultSelection(false);

            // The count includes the "All" item, so 10 data items plus "All" make 11 and show the
            // search box, while 10 items alone keep it collapsed.
            SearchBox.Visibility = OriginItems != null && OriginItems.Count > 10 ? Visibility.Visible : Visibility.Collapsed;

            IsFirstInitialized = true;
            LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            // With the flag false, UpdateSelectionProps skips the drill-down parameter
            // initialisation while the default is applied.
            IsDefaultStateInit = false;

            if (lockRefresh)
                LockRefresh = true;

            // The first entry whose value, as a string, appears in the element's parsed initial
            // values is selected; any further matches are ignored.
            if (!string.IsNullOrEmpty(ListBoxElement.InitialValue))
            {
                var value = StiListBoxHelper.GetInitialValues(ListBoxElement);

                ListBoxControl.SelectedItem = ListBoxControl.Items
                    .Cast<StiWpfOneListBoxItem>()
                    .FirstOrDefault(c => value.Contains((c.Content as StiListBoxItem).Value?.ToString()));
            }

            // The fallback is the first entry, which is "All" when it is shown; an empty list
            // leaves the selection null.
            if (ListBoxControl.SelectedItem == null)
                ListBoxControl.SelectedItem = ListBoxControl.Items
                .Cast<StiWpfOneListBoxItem>()
                .FirstOrDefault();

            // If the selected item was removed from the list of items, the SelectedIndex could exceed the number of items and an exception would be thrown.
            if (ListBoxControl.SelectedItem != null)
            {
                // Re-reads the index of the selected entry from the current items so SelectedIndex
                // matches the list as it is now.
                var selectedItemIndex = ((CollectionView)(ListBoxControl.Items)).IndexOf(ListBoxControl.SelectedItem);
                if (selectedItemIndex != -1)
                {
                    ListBoxControl.SelectedIndex = selectedItemIndex;
                }
                else
                {
                    ListBoxControl.SelectedIndex = -1;
                }
            }

            UpdateSelectionProps();
            UpdateTrackingProps();

            if (lockRefresh)
                LockRefresh = false;

            IsDefaultStateInit = false;
        }

        public override void CreateChild()
        {
            // A horizontal orientation gets the horizontal list box variant; every other
            // orientation uses the vertical one.
            ListBoxControl = ListBoxElement.Orientation == StiItemOrientation.Horizontal ? new StiWpfHorizontalListBox(GetColorCollection()) : new StiWpfListBox(GetColorCollection());
            ListBoxControl.SetValue(Grid.RowProperty, 1);

            SearchBox = new StiWpfFilterBox(GetColorCollection())
            {
                Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
                Margin = new Thickness(0, 0, 0, 4),
                Visibility = Visibility.Collapsed
            };
            SearchBox.TextChanged += SearchBox_TextChanged;

            var grid = new Grid() { Margin = GetMargin() };
            // Row 0 sizes to the search box, and row 1 gives all remaining height to the list,
            // which sits in row 1.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(SearchBox);
            grid.Children.Add(ListBoxControl);

            this.Child = grid;

            if (Element is IStiFont)
            {
                ListBoxControl.FontFamily = new FontFamily(((IStiFont)Element).Font.Name);
                // The element's font size is scaled by 1.4, so a 10 pt font is shown at 14.
                ListBoxControl.FontSize = (Element as IStiFont).Font.Size * 1.4;
            }

            base.Content = Child;

            // The handlers are attached after the layout and font are set, so building the child
            // raises no selection handling.
            ListBoxControl.SelectionChanged += ListBoxControl_SelectionChanged;
            ListBoxControl.TrackingIndexChanged += ListBoxControl_ItemTrackingChanged;
        }

        protected override void RefreshFilter()
        {
            // This guard stops re-entry when the refreshes below change selections again.
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                var valueAlias = StiListBoxHelper.GetKeyMeterExpression(ListBoxElement);

                // Without a key expression there is nothing to filter on, so existing filters stay
                // as they are; the finally block still releases the lock.
                if (valueAlias == null)
                    return;

                // This is a reference check against the first wrapper; choosing "All" clears the
                // element's filters.
                if (ListBoxControl.SelectedItem == GetSelectAllItem())
                {
                    ListBoxElement.UserFilters = new List<StiDataFilterRule>();
                }
                else
                {
                    // Any other entry produces an equality filter on its raw value, built against
                    // the element's key expression.
                    object value = (((StiWpfOneListBoxItem)ListBoxControl.SelectedItem).Content as StiListBoxItem).Value;

                    ListBoxElement.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(value, valueAlias, ListBoxElement).ToList();
                }

                // Dependent elements and viewer data refresh while the lock is still held.
                this.RefreshAllChilds();
                this.RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }

        protected override void ResetFilter() =>
            ListBoxElement.UserFilters = new List<StiDataFilterRule>();

        private void UpdateSelectionProps()
        {
            if (ListBoxElement == null)
                return;

            var selectedItem = (ListBoxControl.SelectedItem as StiWpfOneListBoxItem)?.Content as StiListBoxItem;

            this.ListBoxElement.SelectedValue = selectedItem?.Value;
            // When nothing is selected the key becomes an empty string, while the value and label
            // become null.
            this.ListBoxElement.SelectedKey = selectedItem?.Value != null ? selectedItem.Value.ToString() : "";
            this.ListBoxElement.SelectedLabel = selectedItem?.Label;

            // Reset to -1 if ListBoxControl is null.
            this.ListBoxElement.SelectedIndex = ListBoxControl != null ? ListBoxControl.SelectedIndex : -1;

            // Drill-down filter parameters are applied only while the default-state flag is set.
            if (this.IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(Element, ((StiDashboardInteraction)Interaction).DrillDownParameters, GetConstants());
        }

        private void UpdateTrackingProps()
        {
            if (ListBoxElement == null)
                return;

            var trackingIndex = ListBoxControl != null ? ListBoxControl.TrackingIndex : -1;
            // An index of -1 or past the end gives no item, which leads to an empty key, a null
            // label and the raw index being stored.
            var trackingItem = trackingIndex >= 0 && trackingIndex < ListBoxControl.Items.Count ? ListBoxControl.Items[trackingIndex] as StiWpfOneListBoxItem : null;

            this.ListBoxElement.TrackingKey = trackingItem?.Value != null ? trackingItem.Value.ToString() : "";
            this.ListBoxElement.TrackingLabel = trackingItem?.Label;
            this.ListBoxElement.TrackingIndex = trackingIndex;
        }

        private StiWpfOneListBoxItem GetSelectAllItem()
        {
            if (!this.ShowAllValue)
                return null;

            // Returns the first entry only when "All" is enabled, relying on RefreshChildControl
            // having inserted it at index 0.
            return ListBoxControl.Items.Cast<StiWpfOneListBoxItem>().FirstOrDefault();
        }

        private void DoSearch()
        {
            var allItem = GetSelectAllItem();

            // Lower-casing both sides gives a case-insensitive substring match; an empty text
            // restores the full list.
            string value = SearchBox.Text?.ToLowerInvariant();
            IEnumerable<StiListBoxItem> filteredItems;
            if (allItem != null)
            {
                // The "All" item is matched by reference with the first entry's content, so it
                // stays at the top whatever text is typed.
                filteredItems = string.IsNullOrEmpty(value)
                          ? OriginItems
                          : OriginItems.Where(i => i == allItem.Content ||
                                              i.Label.ToLowerInvariant().Contains(value));
            }
            else
            {
                filteredItems = string.IsNullOrEmpty(value)
                          ? OriginItems
                          : OriginItems.Where(i => i.Label.ToLowerInvariant().Contains(value));
            }

            // BeginInit and EndInit group the clear and the re-adds into one update of the list.
            ListBoxControl.BeginInit();
            ListBoxControl.Items.Clear();
            foreach (StiListBoxItem item in filteredItems)
            {
                StiWpfOneListBoxItem wpfImageListItem = new StiWpfOneListBoxItem(item);
                ListBoxControl.Items.Add(wpfImageListItem);
            }
            // The previous selection is found again by data item reference; if the search filtered
            // it out, the selection ends up null.
            ListBoxControl.SelectedItem = ListBoxControl.Items
                .Cast<StiWpfOneListBoxItem>()
                .FirstOrDefault(c => c.Content == lastSelectedItem);
            ListBoxControl.EndInit();
        }
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            DoSearch();
            // Focus goes back to the search box so typing continues after the list has been
            // rebuilt.
            this.SearchBox.Focus();
        }

        private void ListBoxControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, as happens while items are cleared, leaves the element properties
            // and filters unchanged.
            if (ListBoxControl.SelectedItem == null)
                return;

            var listBoxItem = ListBoxControl.SelectedItem as StiWpfOneListBoxItem;
            if (listBoxItem != null)
            {
                lastSelectedItem = listBoxItem.Content as StiListBoxItem;
            }

            UpdateSelectionProps();
            StartRefreshingFilter();
            ShowToolTip();
        }

        private void ListBoxControl_ItemTrackingChanged(object sender, StiWpfListBoxTrackingIndexChangedEventArgs e)
        {
            UpdateTrackingProps();
            ShowToolTip();
        }

        public StiWpfOneListBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
    }
}
