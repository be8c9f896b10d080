/*
 * Runs a single-selection combo box dashboard element. It lists the element's items, optionally
 * preceded by an "All" entry, and shows a search box once there are more than ten items. Each
 * selection is copied into the element's Selected* properties and turned into UserFilters, after
 * which the other elements and the viewer data are refreshed. LockRefresh keeps RefreshFilter from
 * running while the list is rebuilt or a default selection is applied. CreateChild must run before
 * RefreshChildControl, because the latter uses SearchBox without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ComboBox
{
    public sealed class StiWpfOneComboBoxElementControl : StiWpfComboBoxElementControl
    {
        /// <summary>
        /// The full unfiltered item list that the search filters; it never contains the "All"
        /// entry.
        /// </summary>
        private List<StiComboBoxItem> OriginItems { get; set; }
        private StiWpfOneComboBox ComboBoxControl => Child as StiWpfOneComboBox;
        /// <summary>
        /// The data item, not its wrapper, that was last selected; DoSearch uses it to restore the
        /// selection after rebuilding the wrappers.
        /// </summary>
        private object lastSelectedItem;
        private StiWpfFilterBox SearchBox { get; set; }

        protected override void RefreshChildControl(StiComboBoxItem[] items)
        {
            // Holding the lock makes RefreshFilter ignore the selection changes caused by clearing
            // and refilling the list.
            this.LockRefresh = true;
            this.OriginItems = items.ToList();
            ComboBoxControl?.Items.Clear();

            // The "All" entry is inserted first, and GetSelectAllItem depends on it staying at
            // index 0.
            if (this.ShowAllValue) {
                ComboBoxControl?.Items.Add(
                    new StiWpfOneComboBoxItem(new StiComboBoxItem(StiLocHelper.LocAll)){ ShowSeparator = Visibility.Visible }
                );
            }

            foreach (var item in items) {
                ComboBoxControl?.Items.Add(new StiWpfOneComboBoxItem(item));
            }

            if (!this.ShowAllValue) {
                this.LockRefresh = false;
            }

            if (ComboBoxControl != null) {
                // The first entry is selected provisionally; SetDefaultSelection may then replace
                // it with the initial value.
                ComboBoxControl.SelectedItem = ComboBoxControl.Items.Cast<StiWpfOneComboBoxItem>().FirstOrDefault();
            }

            // For example, 11 items show the search box, while 10 items hide it.
            SearchBox.Visibility = items != null && items.Length > 10 ? Visibility.Visible : Visibility.Collapsed;

            if (ComboBoxControl != null) {
                this.SetDefaultSelection(false);
            }

            this.IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;
            if (lockRefresh) {
                this.LockRefresh = true;
            }

            // The first item whose value string appears among the initial values is selected; if
            // none matches, the first entry, possibly "All", is used.
            if (!string.IsNullOrEmpty(this.ComboBoxElement.InitialValue)) {
                var initValues = StiComboBoxHelper.GetInitialValues(this.ComboBoxElement);

                ComboBoxControl.SelectedItem = ComboBoxControl.Items.Cast<StiWpfOneComboBoxItem>().FirstOrDefault(c => initValues.Contains((c.Content as StiComboBoxItem)?.Value?.ToString()));
            }

            if (ComboBoxControl.SelectedItem == null) {
                ComboBoxControl.SelectedItem = ComboBoxControl.Items.Cast<StiWpfOneComboBoxItem>().FirstOrDefault();
            }
            this.UpdateSelectionProps();
            if (lockRefresh) {
                this.LockRefresh = false;
            }
            this.IsDefaultStateInit = false;
        }

        private void UpdateSelectionProps()
        {
            if (this.ComboBoxElement == null)
                return;

            var selectedItem = ComboBoxControl.SelectedItem as StiWpfOneComboBoxItem;
            var comboBoxItem = selectedItem?.Content as StiComboBoxItem;

            this.ComboBoxElement.SelectedValue = comboBoxItem?.Value;
            // SelectedKey becomes an empty string rather than null when nothing is selected, and
            // SelectedIndex falls back to -1.
            this.ComboBoxElement.SelectedKey = comboBoxItem?.Value == null ? "" : comboBoxItem?.Value?.ToString();
            this.ComboBoxElement.SelectedLabel = comboBoxItem?.Label;
            this.ComboBoxElement.SelectedIndex = ComboBoxControl?.SelectedIndex ?? -1;

            // Only while the default state is being applied are the drill-down filter parameters
            // also initialized from this element.
            if (this.IsDefaultStateInit) {
                StiApplyFilterParametersHelper.Init(this.Element, ((StiDashboardInteraction)this.Interaction).DrillDownParameters, GetConstants());
            }
        }

        public override void CreateChild()
        {
            SearchBox = new StiWpfFilterBox(this.GetColorCollection())
            {
                Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
                Margin = new Thickness(4, 4, 4, 0),
                Visibility = Visibility.Collapsed
            };
            SearchBox.TextChanged += SearchBox_TextChanged;

            Child = new StiWpfOneComboBox(this.GetColorCollection()) {
                SearchControl = SearchBox
            };

            if (this.Element is Stimulsoft.Report.Components.IStiFont) {
                ComboBoxControl.FontFamily = new FontFamily((this.Element as Stimulsoft.Report.Components.IStiFont).Font.Name);
                // The element's font size is scaled by 1.4; a 10-point font, for example, becomes
                // 14.
                ComboBoxControl.FontSize = ((this.Element as Stimulsoft.Report.Components.IStiFont).Font.Size) * 1.4;
            }

            this.Content = Child;

            ComboBoxControl.SelectionChanged += ComboBoxControl_SelectionChanged;
        }

        protected override void RefreshFilter()
        {
            if (this.LockRefresh) {
                return;
            }

            try {
                this.LockRefresh = true;
                // Without a key meter no filter can be built, but the finally block still releases
                // the lock.
                var keyMeter = StiComboBoxHelper.GetKeyMeterExpression(this.ComboBoxElement);
                if (keyMeter == null) {
                    return;
                }

                // No selection, or the "All" entry, clears the user filters; any other value
                // becomes an equality filter on the key meter.
                if (ComboBoxControl.SelectedItem == null || (ComboBoxControl.SelectedItem as StiWpfOneComboBoxItem).Content == GetSelectAllItem()) {
                    ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
                } else {
                    var selectValue = ((ComboBoxControl.SelectedItem as StiWpfOneComboBoxItem).Content as StiComboBoxItem).Value;
                    ComboBoxElement.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(selectValue, keyMeter, this.ComboBoxElement).ToList();
                }

                // The dependent elements and the viewer data are refreshed only after the new
                // filters are stored.
                base.RefreshAllChilds();
                base.RefreshViewerData();

            } finally {
                this.LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        protected override StiComboBoxItem GetSelectAllItem()
        {
            // The "All" entry is returned only when ShowAllValue is set, and is read from the
            // first list position.
            if (ShowAllValue) {
                var firstItem = ComboBoxControl.Items.Cast<StiWpfOneComboBoxItem>().FirstOrDefault();
                return (firstItem)?.Content as StiComboBoxItem;
            } else {
                return null;
            }
        }

        private void DoSearch()
        {
            StiComboBoxItem allItem = GetSelectAllItem();

            var search = SearchBox.Text?.ToLowerInvariant();

            IEnumerable<StiComboBoxItem> list;
            // With the "All" entry present it stays at the top regardless of the search; labels
            // match by case-insensitive substring, so "ber" matches "Berlin".
            if (allItem != null) {
                list = !string.IsNullOrEmpty(search)
                    ? OriginItems.Where(i => i == allItem || i.Label.ToLowerInvariant().Contains(search))
                    : OriginItems;
                list = new[] { allItem }.Concat(list);
            } else {
                list = !string.IsNullOrEmpty(search)
                   ? OriginItems.Where(i => i.Label.ToLowerInvariant().Contains(search))
                   : OriginItems;
            }


            ComboBoxControl.Items.Clear();
            foreach (var item in list) {
                var comboBoxItem = new StiWpfOneComboBoxItem(item);
                ComboBoxControl.Items.Add(comboBoxItem);

                // The comparison is by reference, so the previous choice is reselected only if
                // that same item survived the filter.
                if (item == lastSelectedItem) {
                    ComboBoxControl.SelectedItem = comboBoxItem;
                }
            }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.DoSearch();
            // Keyboard focus is kept in the search box after the list is rebuilt.
            SearchBox.Focus();
        }

        private void ComboBoxControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = ComboBoxControl.SelectedItem as StiWpfOneComboBoxItem;
            // A null selection, such as while the list is cleared during a search, leaves
            // lastSelectedItem unchanged.
            if (selectedItem != null) {
                this.lastSelectedItem = selectedItem.Content as StiComboBoxItem;
            }

            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }

        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Only updates raised by this element retheme the combo box.
            if (sender == this.Element && ComboBoxControl != null) {
                ComboBoxControl.UpdateTheme(this.GetColorCollection());
            }
        }

        public StiWpfOneComboBoxElementControl(StiWpfDashboardViewerControl viewer, Stimulsoft.Report.Dashboard.IStiElement element)
            : base(viewer, element)
        {
        }
    }
}
