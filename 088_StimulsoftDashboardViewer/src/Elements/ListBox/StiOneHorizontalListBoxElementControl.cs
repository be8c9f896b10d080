/*
 * Drives a horizontal dashboard list-box element where one item is selected at a time, optionally
 * preceded by an "All" item. RefreshChildControl loads the items and applies the initial
 * selection. A selection change unchecks every other item, publishes the chosen item to the
 * element and starts a filter refresh. RefreshFilter then turns the selection into the element's
 * UserFilters, with the All item clearing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls.ListBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    [ToolboxItem(false)]
    public class StiOneHorizontalListBoxElementControl : StiHorizontalListBoxElementControl
    {
        #region Methods.Override

        public override void CreateChild()
        {
            base.CreateChild();
            // Radio buttons are shown only when the element's selection type is OneItem.
            ListBoxControl.ShowRadioButtons = ListBoxElement.SelectionType == StiListBoxSelectionType.OneItem;
        }

        /// <summary>
        /// The "All" item, when enabled, goes first, with its localized text as both label and
        /// value. Without it, the lock is released before the default selection is applied; with
        /// it, the lock stays until SetDefaultSelection has run.
        /// </summary>
        protected override void RefreshChildControl(StiListBoxItem[] items)
        {
            LockRefresh = true;

            ListBoxControl.Items.Clear();
            if (ShowAllValue)
            {
                ListBoxControl.Items.Add(new StiListBoxItem(StiLocHelper.LocAll, StiLocHelper.LocAll));
            }
            ListBoxControl.Items.AddRange(items);

            if (!ShowAllValue)
                LockRefresh = false;

            ListBoxControl.RefreshUI();

            SetDefaultSelection(false);
            IsFirstInitialized = true;

            LockRefresh = false;
            
            ListBoxControl.Invalidate();
        }

        /// <summary>
        /// With InitialValue set, only the first item whose value string is among the initial
        /// values is marked checked, so one item is selected even when several match. Other items
        /// are not changed here.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;

            if (lockRefresh)
                LockRefresh = true;

            if (!string.IsNullOrEmpty(ListBoxElement.InitialValue))
            {
                var values = StiListBoxHelper.GetInitialValues(ListBoxElement);

                bool selected = false;
                ListBoxControl.Items.ForEach(i =>
                {
                    var value = values.Contains(i.Value?.ToString());
                    if (!selected & value)
                    {
                        i.Checked = value;
                        selected = true;
                    }
                });
            }
            else
            {
                ListBoxControl.ResetAllItemsSelectionAndSelectFirstOnly();
            }

            UpdateSelectionProps();
            UpdateTrackingProps();

            if (lockRefresh)
                LockRefresh = false;

            IsDefaultStateInit = false;
        }

        #region Refresh
        /// <summary>
        /// Selecting the All item clears the filters; any other selection produces equality rules
        /// for its value on the key column. Returns early while locked or when no key column is
        /// found, and the finally block always releases the lock.
        /// </summary>
        public override void RefreshFilter()
        {
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                var columnName = StiListBoxHelper.GetKeyMeterExpression(ListBoxElement);
                if (columnName == null)
                    return;

                if (ListBoxControl.SelectedValue == GetSelectAllItem())
                    ListBoxElement.UserFilters = new List<Data.Engine.StiDataFilterRule>();
                else
                {
                    object value = ListBoxControl.SelectedValue;
                    ListBoxElement.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(value, columnName, Element as StiComponent).ToList();
                }

                RefreshAllChilds();
                RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }
        #endregion

        /// <summary>
        /// SelectedKey is the value's string form, or an empty string when nothing is selected or
        /// the value is null. SelectedIndex counts the All item when it is shown.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (ListBoxElement == null)
                return;

            var item = ListBoxControl.SelectedItem;
            ListBoxElement.SelectedValue = item?.Value;
            ListBoxElement.SelectedKey = item?.Value != null ? item?.Value.ToString() : "";
            ListBoxElement.SelectedLabel = item?.Label;
            ListBoxElement.SelectedIndex = ListBoxControl != null ? ListBoxControl.SelectedIndex : -1;

            if (IsDefaultStateInit)
                StiApplyFilterParametersHelper.Init(Element, ((StiDashboardInteraction)Interaction).DrillDownParameters, GetConstants());
        }

        /// <summary>
        /// Ignores changes raised while other items are being unchecked here, which
        /// LockRefreshItems marks, and changes that carry no item index.
        /// </summary>
        protected override void ListViewControl_ItemSelectionChanged(object sender, StiListBoxItemSelectionChangedEventArgs e)
        {
            if (LockRefreshItems || e.ItemIndex == -1)
                return;

            LockRefreshItems = true;

            // Unchecking every item except the one just changed keeps at most one item selected.
            ListBoxControl.Items.Where(i => i != e.Item).ToList().ForEach(i => { i.Checked = false; });

            LockRefreshItems = false;

            UpdateSelectionProps();

            // An empty list starts no filter refresh.
            if (ListBoxControl.Items.Count > 0)
                StartRefreshingFilter();

            ShowToolTip();
        }
        #endregion

        public StiOneHorizontalListBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
