/*
 * Drives a dashboard list-box element as a multi-select checked list, with an optional "all" check
 * box and a search box. RefreshChildControl loads the items and keeps the full list in
 * OriginItems. The visible list may be a search-filtered subset of it, while each item's Checked
 * flag holds the selection across searches. Check changes from the list or the all box update
 * those flags, publish the selection to the element's Selected* properties and start a filter
 * refresh. RefreshFilter then turns the flags into the element's UserFilters. LockRefresh stops
 * these paths from re-entering one another, and lockSearch does the same for the search box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.ListBox;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    [ToolboxItem(false)]
    public class StiMultiListBoxElementControl : StiListBoxElementControl
    {
        #region Fields

        /// <summary>
        /// Set while DoSearch rebuilds the list, so a text change during the rebuild does not start
        /// a second rebuild.
        /// </summary>
        private bool lockSearch;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Reapplies the current colour set to the list, the all box and the search box, but only
        /// when the update comes from this control's own element.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                var colors = GetColorCollection();
                if (ListBoxControl != null)
                    ListBoxControl.Colors = colors;

                if (AllCheckBox != null)
                    AllCheckBox.Colors = colors;

                if (SearchBox != null)
                {
                    SearchBox.BackColor = colors.BackColor;
                    SearchBox.ForeColor = colors.ForeColor;
                    SearchBox.BorderColor = colors.SeparatorColor;
                }
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Null until CreateChild has run, or when Child holds a control of another type.
        /// </summary>
        private StiCheckedListBox ListBoxControl => Child as StiCheckedListBox;

        /// <summary>
        /// The full, unfiltered item list from the last refresh. Its Checked flags are the
        /// selection source for filters, keys and the all box, even for items hidden by a search.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal List<StiListBoxItem> OriginItems { get; set; }

        private StiAllCheckBox AllCheckBox { get; set; }

        private StiHintTextBox SearchBox { get; set; }


        #endregion

        #region Methods

        /// <summary>
        /// LockRefresh is held throughout, so the check handlers return early while the items are
        /// replaced and the default selection is applied.
        /// </summary>
        protected override void RefreshChildControl(StiListBoxItem[] items)
        {
            LockRefresh = true;

            OriginItems = items.ToList();
            ListBoxControl.BeginUpdate();
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(items);

            SetDefaultSelection(false);
            IsFirstInitialized = true;

            // The search box appears only for more than ten items: 11 items show it, while 10 or
            // fewer hide it.
            SearchBox.Visible = items != null && items.Length > 10;

            ListBoxControl.EndUpdate();
            LockRefresh = false;
        }

        /// <summary>
        /// Builds the checked list to fill the control, then adds the optional all box and the
        /// search box, and only then subscribes the list's events.
        /// </summary>
        public override void CreateChild()
        {
            Child = new StiCheckedListBox
            {
                Colors = GetColorCollection(),
                Dock = DockStyle.Fill,
                IsTransparent = IsTransparent
            };

            // The font comes from the element's style only when the element is a control element;
            // otherwise the list keeps its default font.
            if (Element is IStiControlElement controlElement)
                ListBoxControl.Font = StiDashboardStyleHelper.GetFont(controlElement);

            Controls.Add(Child);

            CreateSelectAllChild();
            CreateSearchBox();

            ListBoxControl.ItemCheck += ListBoxControl_ItemCheck;
            ListBoxControl.TrackingIndexChanged += ListBoxControl_ItemTrackingChanged;

            ListBoxControl.MouseEnter += Interaction_MouseEnter;
            ListBoxControl.MouseLeave += Interaction_MouseLeave;
        }

        /// <summary>
        /// Unsubscribes each handler before disposing its control; a child that was never created
        /// is skipped.
        /// </summary>
        public override void DisposeChild()
        {
            base.DisposeChild();
            
            if (ListBoxControl != null)
            {
                ListBoxControl.ItemCheck -= ListBoxControl_ItemCheck;
                ListBoxControl.TrackingIndexChanged -= ListBoxControl_ItemTrackingChanged;

                ListBoxControl.MouseEnter -= Interaction_MouseEnter;
                ListBoxControl.MouseLeave -= Interaction_MouseLeave;

                ListBoxControl.Dispose();
            }

            if (AllCheckBox != null)
            {
                AllCheckBox.CheckedChanged -= AllCheckBox_CheckedChanged;
                AllCheckBox.Dispose();
            }

            if (SearchBox != null)
            {
                SearchBox.TextChanged -= SearchBox_TextChanged;
                SearchBox.Dispose();
            }
        }

        #region Refresh
        /// <summary>
        /// Translates the checked flags into UserFilters. All items checked clears the filters,
        /// none checked sets a single EqualTo rule on the key column built without a value, and a
        /// partial selection gets one equality rule per checked item with a non-null value. Returns
        /// early while another refresh holds LockRefresh or when the element has neither meter; the
        /// finally block releases the lock on every path.
        /// </summary>
        public override void RefreshFilter()
        {
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                var columnName = GetKeyMeterExpression();
                if (columnName == null)
                    return;

                if (GetIsAllItemChecked())
                {
                    // Example: with three items all checked the rule list is emptied, so no filter
                    // applies.
                    ListBoxElement.UserFilters = new List<StiDataFilterRule>();
                }
                else if (GetIsAllItemUnchecked())
                {
                    ListBoxElement.UserFilters = new StiDataFilterRule(columnName, StiDataFilterCondition.EqualTo).ToList();
                }
                else
                {
                    // Example: items A, B and C with A and C checked give two rules, one for A's
                    // value and one for C's.
                    ListBoxElement.UserFilters = OriginItems
                        .Where(i => i.Checked && i.Value != null)
                        .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Value, columnName, ListBoxElement))
                        .ToList();
                }

                RefreshAllChilds();
                RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }

        public override void ResetFilter()
        {
            ListBoxElement.UserFilters = new List<StiDataFilterRule>();
        }
        #endregion

        /// <summary>
        /// With InitialValue set, items whose value string matches one of the initial values are
        /// checked, capped at MaxSelectedItems, and if nothing matches everything is unchecked.
        /// With no InitialValue, all items are checked, or only the first MaxSelectedItems of them.
        /// IsDefaultStateInit stays true for the whole call, so UpdateSelectionProps also
        /// initializes the apply-filter parameters.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;

            if (lockRefresh)
                LockRefresh = true;

            if (!string.IsNullOrEmpty(ListBoxElement.InitialValue))
            {
                var values = StiListBoxHelper.GetInitialValues(ListBoxElement);
                // Matching compares each value's string form with the parsed initial values; the
                // indices refer to the list as currently shown.
                var indices = ListBoxControl.Items
                    .Cast<StiListBoxItem>()
                    .Where(c => values.Contains(c.Value?.ToString()))
                    .Select(c => ListBoxControl.Items.IndexOf(c))
                    .Where(c => c != -1)
                    .ToList();

                if (indices.Any())
                {
                    // Если удалось определить первый пункт из initialValue, то определяем какие из оставшихся также доступны из параметра MaxSelectedItems
                    if (MaxSelectedItems > 0 && indices.Count > MaxSelectedItems)
                        indices = indices.Take(MaxSelectedItems).ToList();

                    // With MaxSelectedItems 2 and matches at indices 0, 3 and 5, only indices 0
                    // and 3 are checked here.
                    foreach (int index in indices)
                    {
                        ListBoxControl.SetItemChecked(index, true);
                    }

                    // This branch sets only the list's marks; the all box state is then derived
                    // from the Checked flags in OriginItems.
                    RefreshAllItemState();
                }
                else
                {
                    if (AllCheckBox != null)
                        AllCheckBox.CheckState = CheckState.Unchecked;

                    SetItemStates(false);
                }
            }
            else
            {
                SetItemStates(true);
                RefreshAllItemState();
            }

            UpdateSelectionProps();
            UpdateTrackingProps();
            ShowToolTip();

            if (lockRefresh)
                LockRefresh = false;

            IsDefaultStateInit = false;
        }

        /// <summary>
        /// Mirrors OriginItems onto the all box: checked when every item is checked, unchecked when
        /// none is, indeterminate otherwise. For an empty list both tests are true and the first
        /// wins, giving Checked.
        /// </summary>
        private void RefreshAllItemState()
        {
            if (AllCheckBox == null)
                return;

            if (GetIsAllItemChecked())
            {
                AllCheckBox.CheckState = CheckState.Checked;
            }
            else if (GetIsAllItemUnchecked())
            {
                AllCheckBox.CheckState = CheckState.Unchecked;
            }
            else
            {
                AllCheckBox.CheckState = CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// The all box exists only when ShowAllValue is set, so every use of AllCheckBox must allow
        /// for null.
        /// </summary>
        private void CreateSelectAllChild()
        {
            if (!ShowAllValue)
                return;

            AllCheckBox = new StiAllCheckBox
            {
                Dock = DockStyle.Top,
                Colors = GetColorCollection(),
                Font = StiDashboardStyleHelper.GetFont((IStiControlElement) Element)
            };

            AllCheckBox.CheckedChanged += AllCheckBox_CheckedChanged;
            Controls.Add(AllCheckBox);
        }

        /// <summary>
        /// The search box is created hidden; RefreshChildControl shows it once the list is long
        /// enough.
        /// </summary>
        private void CreateSearchBox()
        {
            var colors = GetColorCollection();

            SearchBox = new StiHintTextBox
            {
                Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
                Dock = DockStyle.Top,
                Font = StiDashboardStyleHelper.GetFont((IStiControlElement) Element),
                BackColor = colors.BackColor,
                ForeColor = colors.ForeColor,
                BorderColor = colors.SeparatorColor,
                Visible = false,
                Height = Base.StiScaleUI.I(24)
            };

            SearchBox.TextChanged += SearchBox_TextChanged;
            Controls.Add(SearchBox);
        }

        /// <summary>
        /// Checks or unchecks every item. When checking under a MaxSelectedItems limit, only the
        /// first MaxSelectedItems shown items are checked and the rest of the shown list is
        /// unchecked, setting both the list mark and the item's Checked flag. Example: five items
        /// and a limit of 3 check indices 0 to 2, uncheck 3 and 4, and set the all box to
        /// Indeterminate.
        /// </summary>
        private void SetItemStates(bool value)
        {
            if (value && MaxSelectedItems > 0)
            {
                int checkedCount = 0;          
                int uncheckedCount;

                // checkedCount rises with i, so after the loop it equals the number of items
                // checked and the next loop starts right after them.
                for (int i = 0; i < ListBoxControl.Items.Count && checkedCount < MaxSelectedItems; i++, checkedCount++)
                {
                    ListBoxControl.SetItemChecked(i, true);
                    if (ListBoxControl.Items[i] is StiListBoxItem item)
                        item.Checked = true;
                }

                uncheckedCount = 0;
                for (int i = checkedCount; i < ListBoxControl.Items.Count; i++)
                {
                    ListBoxControl.SetItemChecked(i, false);
                    if (ListBoxControl.Items[i] is StiListBoxItem item)
                    {
                        item.Checked = false;
                        uncheckedCount++;
                    }
                }

                // LockRefresh is raised around the all box update, so its CheckedChanged handler
                // returns early instead of running this method again.
                LockRefresh = true;
                if (AllCheckBox != null)
                    AllCheckBox.CheckState = uncheckedCount > 0 ? CheckState.Indeterminate : CheckState.Checked;
                LockRefresh = false;

                return;
            }

            for (int i = 0; i < ListBoxControl.Items.Count; i++)
            {
                ListBoxControl.SetItemChecked(i, value);
            }

            // Without a limit, the flags in OriginItems are also set, including those of items
            // hidden by a search.
            OriginItems?.ForEach(c => { c.Checked = value; });
        }

        /// <summary>
        /// Both this and GetIsAllItemUnchecked are true for an empty list, since All returns true
        /// when there are no elements.
        /// </summary>
        private bool GetIsAllItemChecked() => OriginItems.All(i => i.Checked);

        private bool GetIsAllItemUnchecked() => OriginItems.All(i => !i.Checked);

        /// <summary>
        /// Prefers the key meter's expression and falls back to the name meter; null means there is
        /// no column to filter on.
        /// </summary>
        private string GetKeyMeterExpression()
        {
            if (ListBoxElement.KeyMeter != null)
                return ListBoxElement.KeyMeter.Expression;

            if (ListBoxElement.NameMeter != null)
                return ListBoxElement.NameMeter.Expression;

            return null;
        }

        /// <summary>
        /// Rebuilds the shown list from OriginItems, keeping items whose label contains the search
        /// text ignoring case, or all items when the box is empty. Clearing the list drops its
        /// check marks, so they are restored from each item's Checked flag; the order follows
        /// OriginItems.
        /// </summary>
        private void DoSearch()
        {
            lockSearch = true;

            string upperText = SearchBox.Text?.ToLowerInvariant();
            var items = !string.IsNullOrEmpty(upperText) ? OriginItems.Where(i => i.Label.ToLowerInvariant().Contains(upperText)) : OriginItems;

            ListBoxControl.BeginUpdate();
            ListBoxControl.Items.Clear();
            ListBoxControl.Items.AddRange(items.ToArray());

            for (int index = 0; index < ListBoxControl.Items.Count; index++)
            {
                if (ListBoxControl.Items[index] is StiListBoxItem item && item.Checked)
                {
                    ListBoxControl.SetItemChecked(index, true);
                }
            }
            ListBoxControl.EndUpdate();

            lockSearch = false;
        }

        /// <summary>
        /// Publishes the items checked in OriginItems to the element. SelectedValue is an array of
        /// values when more than one is checked, the single value for one, and null for none.
        /// SelectedLabel joins the labels with the UI culture's list separator plus a space.
        /// SelectedIndex is the first checked item's position in OriginItems, not in the filtered
        /// list, or -1.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (ListBoxElement == null)
                return;

            string separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " "; 
            var checkedItems = OriginItems.Where(i => i.Checked);

            ListBoxElement.SelectedValue = checkedItems.Count() > 1
              ? checkedItems.Select(i => i.Value).ToArray() 
              : checkedItems?.FirstOrDefault()?.Value;

            ListBoxElement.SelectedKey = GetSelectedKey(checkedItems?.ToList());
            ListBoxElement.SelectedLabel = string.Join(separator, checkedItems.Select(i => i.Label));

            var item = checkedItems?.FirstOrDefault();
            ListBoxElement.SelectedIndex = item != null ? OriginItems.IndexOf(item) : -1;

            if(IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(Element, ((StiDashboardInteraction)Interaction).DrillDownParameters, GetConstants());
        }

        /// <summary>
        /// TrackingIndex refers to the shown list, so during a search the key and label come from
        /// the filtered view. An out-of-range index gives an empty key and a null label, while the
        /// raw index is still stored.
        /// </summary>
        private void UpdateTrackingProps()
        {
            if (ListBoxElement == null)
                return;

            int index = ListBoxControl != null ? ListBoxControl.TrackingIndex : -1;
            var item = index >= 0 && index < ListBoxControl.Items.Count ? ListBoxControl.Items[index] as StiListBoxItem : null;

            ListBoxElement.TrackingKey = item?.Value != null ? item?.Value.ToString() : "";
            ListBoxElement.TrackingLabel = item?.Label;
            ListBoxElement.TrackingIndex = index;
        }

        /// <summary>
        /// Returns "ListAll()" when every item is checked, "ListNone()" when the given list is null
        /// or empty, and otherwise List(...) of the values. Example: checked values 1 and 2 with a
        /// list separator of "," give "List(1, 2)".
        /// </summary>
        private string GetSelectedKey(List<StiListBoxItem> items)
        {
            string separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";

            if (GetIsAllItemChecked())
                return "ListAll()";
            if (items == null || items.Count == 0)
                return "ListNone()";
            else if (items?.Count > 0)
                return $"List({string.Join(separator, items.Where(i => i != null).Select(i => $"{i.Value}"))})";

            return string.Empty;
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// On an explicit dispose, unhooks and disposes the child controls before the base class
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeChild();
           
            base.Dispose(disposing);
        }

        #endregion

        #region Handlers
        private void SearchBox_TextChanged(object sender, System.EventArgs e)
        {
            if (lockSearch)
                return;

            DoSearch();
        }

        /// <summary>
        /// Checks or unchecks all items to match the all box, then publishes the selection, starts
        /// a filter refresh and updates the tooltip. It is ignored while LockRefresh is held, which
        /// covers the times the box's state is set from the item handlers.
        /// </summary>
        private void AllCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (LockRefresh)
                return;

            LockRefresh = true;

            SetItemStates(AllCheckBox.Checked);
            UpdateSelectionProps();

            StartRefreshingFilter();
            ShowToolTip();

            LockRefresh = false;
        }

        /// <summary>
        /// Records a user's check change on the item's Checked flag and refreshes the all box.
        /// After the lock check, the finally block publishes the selection, starts a filter refresh
        /// and updates the tooltip on every path, a rejected check included.
        /// </summary>
        private void ListBoxControl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                var item = ListBoxControl.Items[e.Index] as StiListBoxItem;
                if (MaxSelectedItems > 0 && e.NewValue == CheckState.Checked)
                {
                    // Hidden checked items count too; the item itself does not, so a search can
                    // restore its mark.
                    var checkedCount = OriginItems.Count(i => i.Checked && i != item);

                    // Example: with a limit of 2 and two other items checked, checking a third
                    // unchecked item resets NewValue to Unchecked, so the mark never appears and
                    // the flag stays false.
                    if (e.CurrentValue == CheckState.Unchecked && checkedCount >= MaxSelectedItems)
                    {
                        e.NewValue = e.CurrentValue;
                        LockRefresh = false;
                        return;
                    }
                }
                
                item.Checked = e.NewValue == CheckState.Checked;

                // Without the all box there is nothing more to update here; the finally block
                // still runs.
                if (!ShowAllValue)
                    return;

                RefreshAllItemState();
            }
            finally
            {
                LockRefresh = false;
                UpdateSelectionProps();

                StartRefreshingFilter();
                ShowToolTip();
            }
        }

        /// <summary>
        /// Moving the hover to a different item republishes the tracking properties and refreshes
        /// the tooltip.
        /// </summary>
        private void ListBoxControl_ItemTrackingChanged(object sender, StiListBoxTrackingIndexChangedEventArgs e)
        {
            UpdateTrackingProps();
            ShowToolTip();
        }
        #endregion

        public StiMultiListBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
