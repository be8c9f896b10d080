/*
 * Drives a multi-select horizontal list box: it rebuilds the checkbox items, applies a default
 * selection, keeps an optional "All" item at index 0 in step with the other items, and enforces
 * MaxSelectedItems when an item is checked. Each selection change writes SelectedValue,
 * SelectedKey, SelectedLabel and SelectedIndex back to the element and then starts a filter
 * refresh. RefreshFilter turns the checked items into user filter rules on the key column.
 * LockRefresh stops filter refreshes from re-entering while items are rebuilt or defaults are
 * applied, and LockRefreshItems does the same for the selection-change handler.
 */
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls.ListBox;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    [ToolboxItem(false)]
    public class StiMultiHorizontalListBoxElementControl : StiHorizontalListBoxElementControl
    {
        #region Methods.Override
        protected override void RefreshChildControl(StiListBoxItem[] items)
        {
            // RefreshFilter returns at once while LockRefresh is set, so changing items during the
            // rebuild cannot start filtering.
            LockRefresh = true;
            ListBoxControl.SuspendLayout();
            ListBoxControl.Items.Clear();

            // The "All" item goes at index 0, and SetDefaultSelection and the selection handler
            // rely on that index whenever ShowAllValue is true.
            if (ShowAllValue)
                ListBoxControl.Items.Add(new StiListBoxItem(StiLocHelper.LocAll, StiLocHelper.LocAll));

            ListBoxControl.Items.AddRange(items);

            // Without an "All" item, the lock is released before RefreshUI and the default
            // selection run; with one, it stays held until after both.
            if (!ShowAllValue)
                LockRefresh = false;

            ListBoxControl.RefreshUI();
            // Passing false means SetDefaultSelection leaves LockRefresh as this method set it.
            SetDefaultSelection(false);

            IsFirstInitialized = true;

            LockRefresh = false;
            ListBoxControl.ResumeLayout();
            ListBoxControl.Invalidate();
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;

            if (lockRefresh)
                LockRefresh = true;

            // Items are checked in list order when their value string is among the initial values,
            // and checking stops once MaxSelectedItems is reached (0 means no limit). Example:
            // with a limit of 2, values {a, b, c} and items a, b, c, only a and b end up checked.
            if (!string.IsNullOrEmpty(ListBoxElement.InitialValue))
            {
                var values = StiListBoxHelper.GetInitialValues(ListBoxElement);

                var count = 0;
                ListBoxControl.Items.ForEach(i =>
                {
                    i.Checked = (count < MaxSelectedItems || MaxSelectedItems == 0) && values.Contains(i.Value?.ToString());
                    if (i.Checked)
                        count += 1;
                });
            }
            else if (MaxSelectedItems > 0 && ListBoxControl.Items.Count > MaxSelectedItems)
            {
                // Example: with a limit of 2 and items [All, x, y, z], All is unchecked, x and y
                // are checked, and z is unchecked. The first loop checks up to the limit starting
                // at index 1, and the second clears everything from index 1 + limit onward.
                if (ShowAllValue)
                {
                    ListBoxControl.Items[0].Checked = false;
                    int indexChecked;
                    int indexUnchecked;

                    for (indexChecked = 0, indexUnchecked = 1; indexUnchecked < ListBoxControl.Items.Count && indexChecked < MaxSelectedItems; indexChecked++, indexUnchecked++)
                    {
                        ListBoxControl.Items[indexUnchecked].Checked = true;
                    }

                    for (indexUnchecked = 1 + MaxSelectedItems; indexUnchecked < ListBoxControl.Items.Count; indexUnchecked++)
                        ListBoxControl.Items[indexUnchecked].Checked = false;
                }
                else
                {
                    for (int i = 0; i < ListBoxControl.Items.Count; i++)
                    {
                        ListBoxControl.Items[i].Checked = i < MaxSelectedItems;
                    }

                }
            }
            else
            {
                // This branch runs when there is no initial value and no limit applies (the limit
                // is 0 or the item count is at most the limit), so every item is checked, "All"
                // included.
                ListBoxControl.SelectAllItems();
            }
            // While IsDefaultStateInit is true, this also initialises the filter parameters from
            // the drill-down parameters.
            UpdateSelectionProps();

            if (lockRefresh)
                LockRefresh = false;

            IsDefaultStateInit = false;
        }

        public override void RefreshFilter()
        {
            // The finally block resets the lock even when the method returns early because no key
            // column exists.
            if (LockRefresh) return;
            try
            {
                LockRefresh = true;
                var columnName = StiListBoxHelper.GetKeyMeterExpression(ListBoxElement);

                if (columnName == null)
                    return;

                // With every item checked there are no filter rules. With none checked, a single
                // rule with an Empty condition is set on the key column. Otherwise there is one
                // equality rule for each checked item that has a non-null value.
                if (GetIsAllItemChecked())
                    ListBoxElement.UserFilters = new List<StiDataFilterRule>();

                else if (GetIsAllItemUnchecked())
                    ListBoxElement.UserFilters = new StiDataFilterRule(columnName, Stimulsoft.Data.Engine.StiDataFilterCondition.Empty).ToList();

                else
                    ListBoxElement.UserFilters = ListBoxControl.Items
                        .Where(i => i.Checked && i.Value != null)
                        .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Value, columnName, ListBoxElement))
                        .ToList();

                // Dependent elements and the viewer data are refreshed only after the new filters
                // are set on the element.
                RefreshAllChilds();
                RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }


        #region Methods
        private bool GetIsAllItemChecked()
        {
            return ListBoxControl.Items.All(i => i.Checked);
        }

        private bool GetIsAllItemUnchecked()
        {
            return ListBoxControl.Items.All(i => !i.Checked);
        }

        private void UpdateSelectionProps()
        {
            if (ListBoxElement == null) return;

            // The separator is the UI culture's list separator plus a space, for example ", " when
            // the separator is a comma.
            var valueSeparator = string.Concat(Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator, " ");

            var selectedItems = ListBoxControl.Items.Where(i => i.Checked);

            // SelectedValue is a single value when one item is checked, an array when several are
            // checked, and null when none are. SelectedIndex is the index of the first checked
            // item, or -1 when nothing is checked.
            ListBoxElement.SelectedValue = selectedItems.Count() > 1 ? selectedItems.Select(i => i.Value).ToArray() : selectedItems?.FirstOrDefault()?.Value;
            ListBoxElement.SelectedKey = GetSelectedKey(selectedItems?.ToList());
            ListBoxElement.SelectedLabel = string.Join(valueSeparator, selectedItems.Select(i => i.Label));

            ListBoxElement.SelectedIndex = selectedItems.Any() ? ListBoxControl.Items.IndexOf(selectedItems.FirstOrDefault()) : -1;

            if (IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(Element, ((StiDashboardInteraction)Interaction).DrillDownParameters, GetConstants());
        }

        private string GetSelectedKey(List<StiListBoxItem> items)
        {
            var valueSeparator = string.Concat(Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator, " ");

            // "ListAll()" depends on every item in the control being checked, not on the list
            // passed in. Example: checked values 1 and 2 with a comma separator give "List(1, 2)".
            if (GetIsAllItemChecked())
                return "ListAll()";

            if (items == null || items.Count == 0)
                return "ListNone()";

            if (items != null && items.Count > 0)
                return $"List({string.Join(valueSeparator, items.Where(i => i != null).Select(i => i.Value?.ToString()))})";

            return string.Empty;
        }
        #endregion

        protected override void ListViewControl_ItemSelectionChanged(object sender, StiListBoxItemSelectionChangedEventArgs e)
        {
            // Events with no item index, or events raised while item handling is locked, are
            // ignored.
            if (LockRefreshItems || e.ItemIndex == -1) return;
            LockRefreshItems = true;

            if (ShowAllValue)
            {
                var items = ListBoxControl.Items;
                if (e.ItemIndex == 0)    //Selected ShowAll
                {
                    // If "All" was checked while a limit is set and any other item was already
                    // checked, every item is cleared, "All" included. Otherwise the first items up
                    // to the limit are checked, and "All" stays checked only if that covers every
                    // item. Example: with a limit of 2, items [All, a, b, c] and nothing checked,
                    // checking All leaves a and b checked and All unchecked.
                    bool isAll = items[0].Checked;
                    if ((MaxSelectedItems > 0) && isAll)
                    {
                        bool allItemsChecked = items.Skip(1).ToList().Any(i => i.Checked);
                        items.Skip(1).ToList().ForEach(i => i.Checked = false);
                        LockRefreshItems = true;
                        if (allItemsChecked)
                            items[0].Checked = false;
                        else
                        {
                            items.Skip(1).Take(MaxSelectedItems).ToList().ForEach(i => i.Checked = true);
                            if (MaxSelectedItems < items.Count - 1)
                                items[0].Checked = false;
                        }
                        LockRefreshItems = false;
                    }
                    else
                        items.Skip(1).ToList().ForEach(i => i.Checked = isAll);

                    Invalidate();
                }
                else
                {
                    // The count includes the item just checked, so going over the limit undoes
                    // that check. Returning early skips the selection update and the filter
                    // refresh. Example: with a limit of 2 and two items already checked, checking
                    // a third gives a count of 3, so the third is unchecked again.
                    if ((MaxSelectedItems > 0) && e.Item.Checked)
                    {
                        var countChecked = items.Skip(1).Count(i => i.Checked);
                        if (countChecked > MaxSelectedItems)
                        {
                            e.Item.Checked = false;
                            ListBoxControl.Invalidate();
                            LockRefreshItems = false;
                            return;
                        }
                    }

                    // The "All" item stays checked exactly when every other item is checked.
                    var val = items.Skip(1).All(i => i.Checked);

                    if (val != items[0].Checked)
                    {
                        items[0].Checked = val;
                        ListBoxControl.Invalidate();
                    }
                }

            }
            else
            {
                if ((MaxSelectedItems > 0) && e.Item.Checked)
                {
                    // Without an "All" item, every item counts toward the limit.
                    var itemsChecked = ListBoxControl.Items.Count(i => i.Checked);

                    if (itemsChecked > MaxSelectedItems)
                    {
                        e.Item.Checked = false;
                        ListBoxControl.Invalidate();
                        LockRefreshItems = false;
                        return;
                    }
                }
            }

            LockRefreshItems = false;
            UpdateSelectionProps();

            // A filter refresh starts only when the list holds at least one item.
            if (ListBoxControl.Items.Count > 0)
             StartRefreshingFilter();
        }
        #endregion

        public StiMultiHorizontalListBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
