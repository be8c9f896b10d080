/*
 * Shows a dashboard list-box element as a multi-select checklist in WPF, with an optional "All"
 * check box and a search box shown for long lists. CreateChild builds the layout and hooks the
 * events, and RefreshChildControl fills the list and applies the default selection. Clicks and
 * check changes then update the element's selected and tracking properties, and RefreshFilter
 * turns the checked values into user filter rules. The shared LockRefresh flag stops handlers from
 * reacting to check changes made in code, so it is set around every bulk update. OriginItems keeps
 * the full item set so that searching can rebuild the visible list from it.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ListBox
{
    public class StiWpfMultiListBoxElementControl : StiWpfListBoxElementControl
    {
        #region Fields
        private Grid rootGrid;
        #endregion

        #region Methods.override
        /// <summary>
        /// Ignores updates raised for other elements, then reapplies the current theme colors to
        /// the list, the "All" box and the search box; the last two may be null.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender != Element) return;

            var collection = this.GetColorCollection();
            this.ListBoxControl?.UpdateTheme(collection);
            this.AllCheckBox?.UpdateTheme(collection);
            this.SearchBox?.UpdateTheme(collection);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The unfiltered items from the last RefreshChildControl call; DoSearch always filters
        /// from this list, never from what is currently shown.
        /// </summary>
        private List<StiListBoxItem> OriginItems { get; set; }

        /// <summary>
        /// Returns null when Child is not a StiWpfListBox.
        /// </summary>
        private StiWpfListBox ListBoxControl
        {
            get
            {
                return this.Child as StiWpfListBox;
            }
        }

        private StiWpfFilterBox SearchBox { get; set; }

        private StiWpfAllCheckBox AllCheckBox { get; set; }
        #endregion

        #region Methods.override
        /// <summary>
        /// IsDefaultStateInit stays true for the whole call so that UpdateSelectionProps also
        /// initializes the filter parameters. Callers that already hold LockRefresh pass false
        /// here, because resetting the flag at the end would release their lock early.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;

            if (lockRefresh)
                this.LockRefresh = true;

            // With an initial value, only items whose value string appears in it are checked. For
            // example, with items A, B and C and the initial value B, only B is checked and the
            // "All" box is cleared. If the initial value matches no item, every item is unchecked.
            if (!string.IsNullOrEmpty(this.ListBoxElement.InitialValue))
            {
                var values = StiListBoxHelper.GetInitialValues(this.ListBoxElement);

                for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
                {
                    var item = (StiWpfMultiListBoxItem)this.ListBoxControl.Items[index];
                    if (item.Content is StiListBoxItem objItem) item.IsChecked = values.Contains(objItem.Value?.ToString());
                }

                // Collects the list positions of the matched items; only whether any exist is used
                // below.
                var itc = this.ListBoxControl.Items.Cast<StiWpfMultiListBoxItem>().
                   Where(c => values.Contains((c.Content as StiListBoxItem).Value?.ToString())).
                   Select(c => this.ListBoxControl.Items.IndexOf(c)).Where(c => c != -1).ToList();

                if (itc.Any())
                {
                    if (this.AllCheckBox != null)
                    {
                        if (this.GetIsAllItemChecked())
                            this.AllCheckBox.IsChecked = true;
                        else
                            this.AllCheckBox.IsChecked = false;
                    }
                }
                else
                {
                    if (this.AllCheckBox != null)
                        this.AllCheckBox.IsChecked = false;

                    this.SetItemStates(false);
                }
            }
            else
            {
                // With no initial value, every item starts checked and so does the "All" box.
                if (this.AllCheckBox != null)
                    this.AllCheckBox.IsChecked = true;

                this.SetItemStates(true);
            }

            this.UpdateSelectionProps();
            this.UpdateTrackingProps();

            this.ShowToolTip();

            if (lockRefresh)
                this.LockRefresh = false;

            this.IsDefaultStateInit = false;
        }

        /// <summary>
        /// Rebuilds the list under LockRefresh, so that setting the default checks does not start a
        /// filter refresh for each item.
        /// </summary>
        protected override void RefreshChildControl(StiListBoxItem[] items)
        {
            this.LockRefresh = true;

            this.OriginItems = items.ToList();
            this.ListBoxControl.Items.Clear();

            foreach (var item in items)
            {
                this.ListBoxControl.Items.Add(new StiWpfMultiListBoxItem(item));
            }

            // The search box appears only for more than 10 items: 11 items show it and 10 hide it.
            this.SearchBox.Visibility = items != null && items.Length > 10 ? Visibility.Visible : Visibility.Collapsed;

            // Passes false because this method already holds LockRefresh and releases it itself
            // below.
            this.SetDefaultSelection(false);

            this.IsFirstInitialized = true;

            this.LockRefresh = false;
        }

        /// <summary>
        /// The grid is built once and reused, but the list control is recreated on every call to
        /// match the current orientation. Rows, top to bottom: the "All" box (row 0 by default,
        /// since no row is set on it), the search box (row 1) and the list, which takes the
        /// remaining height (row 2).
        /// </summary>
        public override void CreateChild()
        {
            if (this.rootGrid == null)
            {
                this.rootGrid = new Grid
                {
                    Margin = this.GetMargin()
                };

                this.rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                this.rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                this.rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                this.Content = this.rootGrid;
            }

            this.Child = this.ListBoxElement.Orientation == StiItemOrientation.Horizontal ? new StiWpfHorizontalListBox(this.GetColorCollection()) : new StiWpfListBox(this.GetColorCollection());
            this.Child.SetValue(Grid.RowProperty, 2);
            this.Child.IsVisibleChanged += this.Child_IsVisibleChanged;

            this.SearchBox = new StiWpfFilterBox(this.GetColorCollection())
            {
                Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
                Margin = new Thickness(0, 0, 0, 4),
                Visibility = Visibility.Collapsed
            };
            this.SearchBox.SetValue(Grid.RowProperty, 1);
            this.SearchBox.TextChanged += this.SearchBox_TextChanged;

            // The element font is copied with its size scaled by 1.4, so a 10 pt font becomes 14.
            if (this.Element is Stimulsoft.Report.Components.IStiFont font)
            {
                this.ListBoxControl.FontFamily = new FontFamily(font.Font.Name);
                this.ListBoxControl.FontSize = font.Font.Size * 1.4d;
            }

            this.rootGrid.Children.Add(this.Child);
            this.rootGrid.Children.Add(this.SearchBox);

            // Must run after rootGrid exists, because the "All" box is added to it.
            this.CreateSelectAllChild();

            // Preview events are used so that the item toggle happens before the list handles the
            // click; left and right clicks both toggle.
            this.ListBoxControl.PreviewMouseLeftButtonDown += this.ListBoxControl_MouseLeftButtonDown;
            this.ListBoxControl.PreviewMouseRightButtonDown += this.ListBoxControl_MouseRightButtonDown;
            this.ListBoxControl.CheckedChanged += this.ListBoxControl_CheckedChanged;
            this.ListBoxControl.TrackingIndexChanged += this.ListBoxControl_ItemTrackingChanged;
        }

        private void Child_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// LockRefresh prevents re-entry while filters are rebuilt. The expression comes from the
        /// key meter, or else the name meter; without either, filters are left unchanged, and the
        /// finally block still releases the lock.
        /// </summary>
        protected override void RefreshFilter()
        {
            if (this.LockRefresh) return;

            try
            {
                this.LockRefresh = true;

                var expression = this.GetKeyMeterExpression();

                if (expression == null) return;

                // All checked, which includes an empty list, means no filtering. None checked
                // gives a single IsFalse rule. Otherwise there is one equality rule per checked
                // value, and null values are dropped.
                if (this.GetIsAllItemChecked())
                {
                    this.ListBoxElement.UserFilters = new();
                }
                else if (this.GetIsAllItemUnchecked())
                {
                    this.ListBoxElement.UserFilters = new StiDataFilterRule(expression, StiDataFilterCondition.IsFalse).ToList();
                }
                else
                {
                    this.ListBoxElement.UserFilters = this.ListBoxControl.GetCheckedItems().Select(i => i.Value).
                        Where(i => i != null).Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i, expression, this.ListBoxElement)).ToList();
                }

                // Children and viewer data are refreshed only after UserFilters is replaced.
                this.RefreshAllChilds();
                this.RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            this.ListBoxElement.UserFilters = new();
        }
        #endregion

        #region Methods
        /// <summary>
        /// SelectedValue is an array when more than one item is checked, a single value when
        /// exactly one is, and null when none are.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (this.ListBoxElement == null) return;

            // The culture's list separator plus a space, for example ", " so that checked labels A
            // and B read "A, B".
            var listSeparator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";

            var items = this.ListBoxControl.Items.Cast<StiWpfMultiListBoxItem>().Where(i => i.IsChecked.GetValueOrDefault()).Select(x => x.Content as StiListBoxItem);

            this.ListBoxElement.SelectedValue = items.Count() > 1 ?
                items.Select(i => i.Value).ToArray() :
                items?.FirstOrDefault()?.Value;

            this.ListBoxElement.SelectedKey = this.GetSelectedKey(items != null ? items.ToList() : null);

            this.ListBoxElement.SelectedLabel = string.Join(listSeparator, items.Select(i => i.Label));
            // The index is that of the first checked item in the visible list, or -1 when nothing
            // is checked.
            this.ListBoxElement.SelectedIndex = items.Any() ? this.IndexOfItem(items.FirstOrDefault()) : -1;

            if (this.IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(this.Element, ((StiDashboardInteraction)this.Interaction).DrillDownParameters, this.GetConstants());
        }

        /// <summary>
        /// An index outside the item range gives no tracking item; the key then becomes an empty
        /// string and the label null, while the raw index is still stored.
        /// </summary>
        private void UpdateTrackingProps()
        {
            if (this.ListBoxElement == null) return;

            var trackingIndex = this.ListBoxControl != null ? this.ListBoxControl.TrackingIndex : -1;
            var trackingItem = trackingIndex >= 0 && trackingIndex < this.ListBoxControl.Items.Count ? this.ListBoxControl.Items[trackingIndex] as StiWpfMultiListBoxItem : null;

            this.ListBoxElement.TrackingKey = trackingItem?.Value != null ? trackingItem.Value.ToString() : "";
            this.ListBoxElement.TrackingLabel = trackingItem?.Label;
            this.ListBoxElement.TrackingIndex = trackingIndex;
        }

        /// <summary>
        /// The all-checked test comes first, so an empty list yields "ListAll()" rather than
        /// "ListNone()". With values 1 and 3 checked and a comma separator, the result is "List(1,
        /// 3)".
        /// </summary>
        private string GetSelectedKey(List<StiListBoxItem> items)
        {
            var listSeparator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";

            if (this.GetIsAllItemChecked())
            {
                return "ListAll()";
            }

            if (items == null || items.Count == 0)
            {
                return "ListNone()";
            }

            if (items != null && items.Count > 0)
            {
                return $"List({string.Join(listSeparator, items.Where(i => i != null).Select(i => $"{i.Value}"))})";
            }

            return string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the position of the wrapper whose Content is this exact object; the match is by
        /// reference, not by value.
        /// </summary>
        private int IndexOfItem(StiListBoxItem obj)
        {
            foreach (StiWpfMultiListBoxItem item in this.ListBoxControl.Items)
            {
                if (item.Content == obj) return this.ListBoxControl.Items.IndexOf(item);
            }

            return -1;
        }

        /// <summary>
        /// Only created when ShowAllValue is set. It starts checked, matching the all-checked
        /// default.
        /// </summary>
        private void CreateSelectAllChild()
        {
            if (!this.ShowAllValue) return;

            this.AllCheckBox = new StiWpfAllCheckBox(this.GetColorCollection())
            {
                Content = StiLocHelper.LocAll,
                Padding = new Thickness(4, 0, 2, 0),
                IsChecked = true
            };

            // Holds LockRefresh while pushing the box state to every item, so that the per-item
            // change handler does not react. A null (indeterminate) state is applied as unchecked.
            // StartRefreshingFilter is called while the lock is still held.
            this.AllCheckBox.CheckedChanged += (a, b) =>
            {

                if (this.LockRefresh) return;

                this.LockRefresh = true;

                this.SetItemStates(this.AllCheckBox.IsChecked.GetValueOrDefault());

                this.UpdateSelectionProps();
                this.StartRefreshingFilter();
                this.LockRefresh = false;
            };

            this.rootGrid.Children.Add(this.AllCheckBox);
        }

        private void SetItemStates(bool value)
        {
            for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
            {
                var item = (StiWpfMultiListBoxItem)this.ListBoxControl.Items[index];
                item.IsChecked = value;
            }
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to the nearest item wrapper, and
        /// returns null when the click was not inside an item.
        /// </summary>
        private StiWpfMultiListBoxItem GetItem(System.Windows.Input.MouseButtonEventArgs e)
        {
            StiWpfMultiListBoxItem item = null;

            var fe = e.OriginalSource as FrameworkElement;
            do
            {
                item = fe as StiWpfMultiListBoxItem;
                if (item != null) break;
                fe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
            } while (fe != null);

            return item;
        }

        /// <summary>
        /// The given item counts as checked only if it is explicitly true. Any other item fails
        /// only when it is explicitly false, so an indeterminate item does not break "all checked".
        /// </summary>
        private bool GetIsAllItemChecked(StiWpfMultiListBoxItem item)
        {
            var isChecked = item.IsChecked;
            if (!isChecked.GetValueOrDefault())
                return false;

            for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
            {
                var checkItem = (StiWpfMultiListBoxItem)ListBoxControl.Items[index];

                if (item != checkItem)
                {
                    isChecked = checkItem.IsChecked;
                    if (isChecked == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only an explicit false fails; null states count as checked, and an empty list returns
        /// true.
        /// </summary>
        private bool GetIsAllItemChecked()
        {
            for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
            {
                var checkItem = (StiWpfMultiListBoxItem)ListBoxControl.Items[index];

                if (checkItem.IsChecked == false)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// The given item must be exactly false. Any other item fails only when it is true, so null
        /// counts as unchecked.
        /// </summary>
        private bool GetIsAllItemUnchecked(StiWpfMultiListBoxItem item)
        {
            var isChecked = item.IsChecked;
            if (isChecked != false)
                return false;

            for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
            {
                var checkItem = (StiWpfMultiListBoxItem)this.ListBoxControl.Items[index];

                if (item != checkItem)
                {
                    isChecked = checkItem.IsChecked;
                    if (isChecked.GetValueOrDefault())
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only true fails; null counts as unchecked, and an empty list returns true.
        /// </summary>
        private bool GetIsAllItemUnchecked()
        {
            for (int index = 0; index < this.ListBoxControl.Items.Count; index++)
            {
                var checkItem = (StiWpfMultiListBoxItem)this.ListBoxControl.Items[index];

                if (checkItem.IsChecked.GetValueOrDefault())
                    return false;
            }

            return true;
        }


        private string GetKeyMeterExpression()
        {
            if (this.ListBoxElement.KeyMeter != null) return ((StiMeter)this.ListBoxElement.KeyMeter).Expression;
            if (this.ListBoxElement.NameMeter != null) return ((StiMeter)this.ListBoxElement.NameMeter).Expression;

            return null;
        }

        /// <summary>
        /// The toggle happens even while LockRefresh is held, and a null state toggles to checked.
        /// Only the syncing of the "All" box is skipped when locked.
        /// </summary>
        private void ItemClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = this.GetItem(e);
            if (item == null) return;

            item.IsChecked = !item.IsChecked.GetValueOrDefault();

            if (this.LockRefresh) return;

            try
            {
                this.LockRefresh = true;

                // The "All" box becomes checked, unchecked, or indeterminate (null) when the items
                // are mixed. The finally block updates the selection properties even on the early
                // returns; the filter refresh is not started here.
                var result = this.GetIsAllItemChecked(item);
                if (result && this.AllCheckBox != null)
                {
                    this.AllCheckBox.IsChecked = true;
                    return;
                }

                var result1 = this.GetIsAllItemUnchecked(item);
                if (result1 && this.AllCheckBox != null)
                {
                    this.AllCheckBox.IsChecked = false;
                    return;
                }

                if (this.AllCheckBox != null)
                    this.AllCheckBox.IsChecked = null;
            }
            finally
            {
                this.UpdateSelectionProps();
                this.LockRefresh = false;
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Matching is a case-insensitive substring test on Label, so "ab" matches "Cab". Empty
        /// text restores every original item.
        /// </summary>
        private void DoSearch()
        {
            var text = this.SearchBox.Text?.ToLowerInvariant();

            var filteredItems = !string.IsNullOrEmpty(text) ?
                this.OriginItems.Where(i => i.Label.ToLowerInvariant().Contains(text)) :
                this.OriginItems;

            this.ListBoxControl.Items.Clear();

            foreach (var item in filteredItems)
            {
                var wrap = new StiWpfMultiListBoxItem(item);

                // Check states come from each data item's Checked flag, not from the wrapper that
                // was shown before the rebuild.
                if (item != null && item.Checked)
                    wrap.IsChecked = true;

                this.ListBoxControl.Items.Add(wrap);
            }
        }
        #endregion

        #region Handlers
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.DoSearch();
            // Focus is returned to the search box after the list is rebuilt.
            this.SearchBox.Focus();
        }

        private void ListBoxControl_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ItemClick(e);
        }

        private void ListBoxControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ItemClick(e);
        }

        /// <summary>
        /// The filter refresh starts before the "All" box is synced, and only when the change was
        /// not made under LockRefresh. The "All" box is then set to true, false, or null for a
        /// mixed state.
        /// </summary>
        private void ListBoxControl_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh) return;

            this.StartRefreshingFilter();

            if (!this.ShowAllValue) return;

            try
            {
                this.LockRefresh = true;

                var cbItem = (StiWpfMultiListBoxItem)sender;

                if (this.GetIsAllItemChecked())
                {
                    this.AllCheckBox.IsChecked = true;
                    return;
                }

                if (this.GetIsAllItemUnchecked())
                {
                    this.AllCheckBox.IsChecked = false;
                    return;
                }

                this.AllCheckBox.IsChecked = null;
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Keeps the element's tracking key, label and index in step with the highlighted item, and
        /// refreshes the tooltip.
        /// </summary>
        private void ListBoxControl_ItemTrackingChanged(object sender, StiWpfListBoxTrackingIndexChangedEventArgs e)
        {
            this.UpdateTrackingProps();
            this.ShowToolTip();
        }
        #endregion

        #region ctor
        /// <summary>
        /// Adds no setup of its own; the controls are built later by CreateChild.
        /// </summary>
        public StiWpfMultiListBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
