/*
 * A WPF dashboard combo box in which the user checks several values at once; the checked set
 * becomes filter rules on the element. RefreshChildControl rebuilds the drop-down list from the
 * items, with an optional leading "All" entry, applies the default selection and shows a search
 * box for long lists. Mouse clicks go through ItemClick, which toggles an entry and keeps the
 * "All" entry's three-state check in step with the rest. It then writes the selection into the
 * element's Selected properties and the summary zone before a filter refresh starts. The shared
 * LockRefresh flag keeps filter refreshes and "All" syncing out while checks are set in bulk.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using System.Threading;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ComboBox
{
    public sealed class StiWpfMultiComboBoxElementControl : StiWpfComboBoxElementControl
    {
        #region Fields
        /// <summary>
        /// Drop-down list of entries; when ShowAllValue is set, index 0 holds the "All" entry, and
        /// most helpers below rely on that position.
        /// </summary>
        private StiWpfMultiListBox listBoxItems;
        /// <summary>
        /// Summary shown on the closed combo box: the selected count or the "All" label. Its close
        /// button clears every check.
        /// </summary>
        private StiWpfMultiComboBoxZoneControl zoneControl;
        private StackPanel stackPanel;
        /// <summary>
        /// Checked state per item, saved across search rebuilds so hidden items keep their state;
        /// null stands for the indeterminate "All" state. Cleared on every full refresh.
        /// </summary>
        private readonly Dictionary<StiComboBoxItem, bool?> searchStates = new Dictionary<StiComboBoxItem, bool?>();
        #endregion

        #region Methods.Override
        /// <summary>
        /// Reacts only to updates raised by its own element, and only re-applies the theme colors;
        /// the items are not reloaded here.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.ComboBoxControl != null)
                this.ComboBoxControl.UpdateTheme(this.GetColorCollection());
        }
        #endregion

        #region Properties
        /// <summary>
        /// Full item list from the last refresh. DoSearch filters this list, not the visible one,
        /// so widening the search brings back entries that were filtered out earlier.
        /// </summary>
        private List<StiComboBoxItem> OriginItems { get; set; }
        private StiWpfFilterBox SearchBox { get; set; }
        /// <summary>
        /// Null until CreateChild has assigned Child.
        /// </summary>
        private StiWpfMultiComboBox ComboBoxControl => this.Child as StiWpfMultiComboBox;
        #endregion

        #region Methods.Override
        /// <summary>
        /// With an initial value, each entry is checked exactly when its value string is among the
        /// initial values. IsDefaultStateInit stays true through UpdateSelectionProps so that the
        /// apply-filter parameters get initialized.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;
            if (lockRefresh)
                this.LockRefresh = true;

            if (!string.IsNullOrEmpty(this.ComboBoxElement.InitialValue))
            {
                var values = StiComboBoxHelper.GetInitialValues(this.ComboBoxElement);

                foreach (StiWpfMultiListBoxItem item in this.listBoxItems.Items)
                {
                    if (item.Content is StiComboBoxItem comboBoxItem)
                        item.IsChecked = values.Contains(comboBoxItem.Value?.ToString());
                }
            }
            else
            {
                // With no initial value every entry is checked, the "All" entry included.
                for (int i = 0; i < this.listBoxItems.Items.Count; i++)
                {
                    var item = this.listBoxItems.Items[i] as StiWpfMultiListBoxItem;
                    item.IsChecked = true;
                }
            }

            if (lockRefresh)
                this.LockRefresh = false;

            this.UpdateSelectionProps();
            this.IsDefaultStateInit = false;
        }

        /// <summary>
        /// LockRefresh is held for the whole rebuild, so the default selection below does not start
        /// a filter refresh.
        /// </summary>
        protected override void RefreshChildControl(StiComboBoxItem[] items)
        {
            this.LockRefresh = true;
            this.OriginItems = [.. items];
            this.searchStates.Clear();

            this.listBoxItems?.Items.Clear();

            // Added before the regular items because index 0 is treated as the "All" slot
            // everywhere else.
            if (this.ShowAllValue)
                this.listBoxItems?.Items.Add(new StiWpfMultiListBoxItem(new StiComboBoxItem(StiLocHelper.LocAll)) { ShowSeparator = Visibility.Visible });

            if (this.listBoxItems != null)
            {
                foreach (var item in items)
                {
                    this.listBoxItems.Items.Add(new StiWpfMultiListBoxItem(item));
                }
            }    
      
            // Passes false because this method already holds the lock.
            this.SetDefaultSelection(false);
            this.UpdateZoneControl();

            // For example, 11 items show the search box, while exactly 10 keep it collapsed.
            this.SearchBox.Visibility = items != null && items.Length > 10 ? Visibility.Visible : Visibility.Collapsed;
            this.IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        /// <summary>
        /// Builds the control tree: the search box is handed to the combo box as its SearchControl,
        /// the list becomes the drop-down content, and a stack panel holding the zone control is
        /// the face. Fonts are scaled by 1.4, so a 10 pt element font becomes 14.
        /// </summary>
        public override void CreateChild()
        {
            this.SearchBox = new StiWpfFilterBox(this.GetColorCollection())
            {
                Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
                Margin = new Thickness(4, 4, 4, 0),
                Visibility = Visibility.Collapsed
            };
            this.SearchBox.TextChanged += SearchBox_TextChanged;

            this.Child = new StiWpfMultiComboBox(this.GetColorCollection())
            {
                SearchControl = this.SearchBox
            };

            this.listBoxItems = new StiWpfMultiListBox(this.GetColorCollection());
            this.zoneControl = new StiWpfMultiComboBoxZoneControl
            {
                Visibility = Visibility.Collapsed
            };
            this.zoneControl.CloseClick += ZoneControl_CloseClick;

            this.stackPanel = new StackPanel { Orientation = Orientation.Vertical };
            this.stackPanel.Children.Add(this.zoneControl);

            this.ComboBoxControl.DropDownContent = this.listBoxItems;
            this.ComboBoxControl.Content = this.stackPanel;

            if (this.Element is IStiFont iFont)
            {
                this.ComboBoxControl.FontFamily = new FontFamily(iFont.Font.Name);
                this.ComboBoxControl.FontSize = iFont.Font.Size * 1.4d;

                this.listBoxItems.FontFamily = new FontFamily(iFont.Font.Name);
                this.listBoxItems.FontSize = iFont.Font.Size * 1.4d;

                this.zoneControl.FontFamily = new FontFamily(iFont.Font.Name);
                this.zoneControl.FontSize = iFont.Font.Size * 1.4d;
            }

            this.Content = this.Child;

            // Preview handlers mark clicks as handled, so the list's own selection logic never
            // runs and ItemClick toggles the checks itself.
            this.listBoxItems.PreviewMouseLeftButtonDown += ListBoxItems_MouseLeftButtonDown;
            this.listBoxItems.PreviewMouseRightButtonDown += ListBoxItems_MouseRightButtonDown;
        }

        /// <summary>
        /// Turns the checks into UserFilters. All checked gives an empty rule list, so nothing is
        /// filtered. None checked gives one IsAlwaysFalse rule, so no row passes. Otherwise it
        /// builds one equality rule per checked value, skipping null values. The lock stops
        /// re-entry while children and viewer data refresh.
        /// </summary>
        protected override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                var columnName = StiComboBoxHelper.GetKeyMeterExpression(this.ComboBoxElement);
                // Without a key column no filter is changed; the finally block still releases the
                // lock.
                if (columnName == null)
                    return;

                if (this.GetIsAllItemChecked())
                {
                    this.ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
                }
                else if (this.GetIsAllItemUnchecked())
                {
                    this.ComboBoxElement.UserFilters = new StiDataFilterRule(columnName, StiDataFilterCondition.IsAlwaysFalse)
                        .ToList();
                }
                else
                {
                    this.ComboBoxElement.UserFilters = this.listBoxItems.GetCheckedItems()?
                        .Cast<StiComboBoxItem>()
                        .Select(i => i.Value)
                        .Where(i => i != null)
                        .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i, columnName, this.ComboBoxElement))
                        .ToList();
                }

                this.RefreshAllChilds();
                this.RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Sets every entry, the "All" entry included; callers hold LockRefresh around it.
        /// </summary>
        private void SetItemStates(bool value)
        {
            for (int index = 0; index < this.listBoxItems.Items.Count; index++)
            {
                var item = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                item.IsChecked = value;
            }
        }

        /// <summary>
        /// True when the given entry is checked and no other entry from index 1 on is unchecked.
        /// Indeterminate entries do not fail the test. For example, with [All, A, B], A checked and
        /// B checked, the result is true.
        /// </summary>
        private bool GetIsAllItemChecked(StiWpfMultiListBoxItem item)
        {
            var isAllItems = item?.IsChecked;
            if (isAllItems != true)
                return false;

            for (int index = 1; index < this.listBoxItems.Items.Count; index++)
            {
                var otherItem = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item != otherItem)
                {
                    isAllItems = otherItem.IsChecked;
                    if (isAllItems == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The "All" entry is included here when it is checked.
        /// </summary>
        private List<StiComboBoxItem> GetAllCheckedItems()
        {
            var values = new List<StiComboBoxItem>();

            for (int index = 0; index < this.listBoxItems.Items.Count; index++)
            {
                var item = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item.IsChecked == true)
                    values.Add(item.Content as StiComboBoxItem);
            }
            return values;
        }

        /// <summary>
        /// Indeterminate entries count as not unchecked, so they do not make this false.
        /// </summary>
        private bool GetIsAllItemChecked()
        {
            for (int index = 0; index < this.listBoxItems.Items.Count; index++)
            {
                var item = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item.IsChecked == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of the checked test: the given entry must be unchecked and no entry from index 1
        /// on may be checked. The item is dereferenced directly, so it must be non-null.
        /// </summary>
        private bool GetIsAllItemUnchecked(StiWpfMultiListBoxItem item)
        {
            var isAllItems = item.IsChecked;
            if (isAllItems != false)
                return false;

            for (int index = 1; index < this.listBoxItems.Items.Count; index++)
            {
                var otherItem = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item != otherItem)
                {
                    isAllItems = otherItem.IsChecked;
                    if (isAllItems == true)
                        return false;
                }
            }
            return true;
        }

        private bool GetIsAllItemUnchecked()
        {
            for (int index = 0; index < this.listBoxItems.Items.Count; index++)
            {
                var item = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item.IsChecked == true)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when ShowAllValue is off or the list is empty.
        /// </summary>
        protected override StiComboBoxItem GetSelectAllItem()
        {
            if (this.ShowAllValue)
            {
                var item = this.listBoxItems.Items.Cast<StiWpfMultiListBoxItem>().FirstOrDefault();
                return item?.Content as StiComboBoxItem;
            }

            return null;
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to the enclosing list entry. Returns
        /// null when the click landed outside every entry.
        /// </summary>
        private StiWpfMultiListBoxItem GetItem(MouseButtonEventArgs e)
        {
            StiWpfMultiListBoxItem item = null;

            var element = e.OriginalSource as FrameworkElement;
            do
            {
                item = element as StiWpfMultiListBoxItem;
                if (item != null)
                    break;

                element = VisualTreeHelper.GetParent(element) as FrameworkElement;
            }
            while (element != null);

            return item;
        }

        /// <summary>
        /// Counts checked regular entries and leaves out the "All" entry. For example, [All
        /// checked, A, B, C] short-cuts to 3, while [All indeterminate, A checked, B, C checked]
        /// scans and yields 2.
        /// </summary>
        private int GetSelectedCount()
        {
            int index = 0;
            if (this.ShowAllValue)
            {
                var itemAll = this.listBoxItems.Items[0] as StiWpfMultiListBoxItem;
                if (itemAll.IsChecked == true)
                    return this.listBoxItems.Items.Count - 1;

                index = 1;
            }

            int count = 0;
            for (; index < this.listBoxItems.Items.Count; index++)
            {
                var item = this.listBoxItems.Items[index] as StiWpfMultiListBoxItem;
                if (item.IsChecked == true)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// SelectedValue is an array when more than one entry is checked, a single value for one,
        /// and null for none. The label joins labels with the culture's list separator plus a
        /// space, e.g. "A, B" where the separator is a comma. SelectedIndex is the list position of
        /// the first checked entry, or -1.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (this.ComboBoxElement == null)
                return;

            var separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            var values = this.GetAllCheckedItems();
            
            this.ComboBoxElement.SelectedValue = values != null && values.Count > 1
                ? values.Select(i => i.Value).ToArray()
                : values?.FirstOrDefault()?.Value;

            this.ComboBoxElement.SelectedKey = GetSelectedKey(values);
            this.ComboBoxElement.SelectedLabel = values != null ? string.Join(separator, values.Select(i => i.Label)) : "";
            this.ComboBoxElement.SelectedIndex = values != null && values.Any() ? this.IndexOfItem(values.FirstOrDefault()) : -1;

            if (this.IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(this.Element, ((StiDashboardInteraction)this.Interaction).DrillDownParameters, this.GetConstants());
        }

        /// <summary>
        /// "ListAll()" when the first entry and all others are checked, "ListNone()" when nothing
        /// is checked, otherwise the values listed. For example, values 1 and 3 with a comma
        /// separator give "List(1, 3)".
        /// </summary>
        private string GetSelectedKey(List<StiComboBoxItem> items)
        {
            var separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            if (this.GetIsAllItemChecked(this.listBoxItems.Items.Cast<StiWpfMultiListBoxItem>().FirstOrDefault()))
                return "ListAll()";

            if (items == null || items.Count == 0)
                return "ListNone()";

            if (items != null && items.Count > 0)
                return "List(" + string.Join(separator, items.Where(i => i != null).Select(i => i.Value.ToString())) + ")";

            return string.Empty;
        }

        /// <summary>
        /// Matches by reference against each entry's content.
        /// </summary>
        private int IndexOfItem(StiComboBoxItem obj)
        {
            foreach (StiWpfMultiListBoxItem item in this.listBoxItems.Items)
            {
                if (item.Content == obj)
                    return this.listBoxItems.Items.IndexOf(item);
            }
            return -1;
        }

        /// <summary>
        /// Toggles the clicked entry, with indeterminate going to unchecked. Without an "All"
        /// entry, or while locked, only the zone is refreshed. Otherwise, clicking "All" sets every
        /// entry. Clicking another entry sets "All" to checked, unchecked or indeterminate to match
        /// the others. For example, with [All, A checked, B unchecked], clicking B checks "All".
        /// </summary>
        private void ItemClick(MouseButtonEventArgs e)
        {
            var item = GetItem(e);

            if (item == null)
                return;

            if (item.IsChecked == null)
                item.IsChecked = false;
            else
                item.IsChecked = !item.IsChecked.GetValueOrDefault();

            if (this.LockRefresh || !this.ShowAllValue)
            {
                this.UpdateZoneControl();
                return;
            }

            // The finally block runs after each early return, so the selection properties and zone
            // are updated on every path past the lock check.
            try
            {
                this.LockRefresh = true;

                if (item == this.listBoxItems.Items[0])
                {
                    this.SetItemStates(item.IsChecked.GetValueOrDefault());
                    return;
                }

                var isChecked = this.GetIsAllItemChecked(item);
                if (isChecked)
                {
                    (this.listBoxItems.Items[0] as StiWpfMultiListBoxItem).IsChecked = true;
                    return;
                }

                var isUnChecked = this.GetIsAllItemUnchecked(item);
                if (isUnChecked)
                {
                    (this.listBoxItems.Items[0] as StiWpfMultiListBoxItem).IsChecked = false;
                    return;
                }

                (this.listBoxItems.Items[0] as StiWpfMultiListBoxItem).IsChecked = null;
            }
            finally
            {
                this.UpdateSelectionProps();
                this.UpdateZoneControl();
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Hidden when nothing is selected; shows the "All" label when every regular entry is
        /// selected and the "All" entry exists, and the formatted count otherwise.
        /// </summary>
        private void UpdateZoneControl()
        {
            var count = this.GetSelectedCount();
            if (count == 0)
            {
                this.zoneControl.Visibility = Visibility.Collapsed;
                return;
            }

            if (this.ShowAllValue && count == this.listBoxItems.Items.Count - 1)
                this.zoneControl.Content = StiLocHelper.LocAll;
            else
                this.zoneControl.Content = string.Format(Loc.Get("Dashboard", "NSelected"), count);

            this.zoneControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Case-insensitive substring match on each label. Current states are saved into
        /// searchStates before the list is cleared, and the "All" entry is recreated with its old
        /// state.
        /// </summary>
        private void DoSearch()
        {
            var searchText = this.SearchBox.Text?.ToLowerInvariant();

            var filteredData = !string.IsNullOrEmpty(searchText)
                ? this.OriginItems
                    .Where(i => i.Label.ToLowerInvariant().Contains(searchText))
                : this.OriginItems;

            var allItem = this.ShowAllValue && this.listBoxItems.Items.Count > 0 ? this.listBoxItems.Items[0] as StiWpfMultiListBoxItem : null;
            foreach (StiWpfMultiListBoxItem oldItem in this.listBoxItems.Items)
            {
                if (oldItem.Content is StiComboBoxItem oldContent)
                    this.searchStates[oldContent] = oldItem.IsChecked;
            }

            this.listBoxItems.Items.Clear();
            if (allItem != null)
                this.listBoxItems.Items.Add(new StiWpfMultiListBoxItem(allItem.Content as StiComboBoxItem) { ShowSeparator = Visibility.Visible, IsChecked = allItem.IsChecked });

            foreach (var item in filteredData)
            {
                var listBoxItem = new StiWpfMultiListBoxItem(item);
                // Rebuilt entries keep the checked state they had in earlier lists, falling back to
                // the item's own Checked flag; the "All" entry is re-added first.
                if (item != null && this.searchStates.TryGetValue(item, out var state))
                    listBoxItem.IsChecked = state;
                else if (item != null && item.Checked)
                    listBoxItem.IsChecked = true;

                this.listBoxItems.Items.Add(listBoxItem);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Each keystroke rebuilds the list, and focus is then put back on the search box.
        /// </summary>
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.DoSearch();
            this.SearchBox.Focus();
        }

        /// <summary>
        /// Right clicks toggle exactly as left clicks do; Handled stops the list's default
        /// handling.
        /// </summary>
        private void ListBoxItems_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.ItemClick(e);
            this.StartRefreshingFilter();
        }

        private void ListBoxItems_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.ItemClick(e);
            this.StartRefreshingFilter();
        }

        /// <summary>
        /// Clears every check under the lock, then starts a refresh; with a non-empty list that
        /// yields the always-false rule.
        /// </summary>
        private void ZoneControl_CloseClick(object sender, System.EventArgs e)
        {
            this.zoneControl.Visibility = Visibility.Collapsed;

            this.LockRefresh = true;
            this.SetItemStates(false);
            this.LockRefresh = false;

            this.StartRefreshingFilter();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Child controls are built later, in CreateChild.
        /// </summary>
        public StiWpfMultiComboBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
        #endregion
    }
}
