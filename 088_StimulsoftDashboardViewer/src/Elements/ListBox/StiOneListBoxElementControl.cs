/*
 * Shows a dashboard list box element as a StiListBox child, with a search box and a separator
 * docked above it. RefreshChildControl fills the list from the data items, putting an All item
 * first when ShowAllValue is set. It keeps the full list in OriginItems so a search can filter it
 * and later restore it. A selection change copies the selected item's value, key, label and index
 * onto the element and starts a filter refresh. RefreshFilter then sets the element's user filters
 * to an equality rule on the key expression, or clears them for the All item, and refreshes the
 * other elements and the viewer data. LockRefresh stops filtering while the list is being filled,
 * and CreateChild must run before filling because it creates the search box and separator that
 * filling uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.ListBox;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox;

[ToolboxItem(false)]
public class StiOneListBoxElementControl : StiListBoxElementControl
{
    /// <summary>
    /// Set while DoSearch rebuilds the list, so a text change raised during that rebuild does not
    /// start another search.
    /// </summary>
    private bool lockSearch = false;

    /// <summary>
    /// The item chosen by the latest selection change; DoSearch falls back to it when the selection
    /// held before a search is not restored after the list is refilled.
    /// </summary>
    private object lastSelectedItem;

    public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
    {
        // Updates from other senders are ignored; only the element's own update reapplies the
        // theme colours to the list, separator and search box.
        if (sender == this.Element)
        {
            StiControlColorCollection colorCollection = this.GetColorCollection();

            if (this.ListBoxControl != null)
                this.ListBoxControl.Colors = colorCollection;

            if (this.SeparatorPanel != null)
                this.SeparatorPanel.BackColor = colorCollection.BackColor;

            if (this.SearchBox != null)
            {
                this.SearchBox.BackColor = colorCollection.BackColor;
                this.SearchBox.ForeColor = colorCollection.ForeColor;
                this.SearchBox.BorderColor = colorCollection.SeparatorColor;
            }
        }
    }

    #region Properties
    private StiListBox ListBoxControl => this.Child as StiListBox;

    private StiHintTextBox SearchBox { get; set; }

    private System.Windows.Forms.Panel SeparatorPanel { get; set; }

    /// <summary>
    /// The full item list, including the All item, from which search results are rebuilt; hidden
    /// from the designer and the property grid.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    protected internal List<StiListBoxItem> OriginItems { get; set; }
    #endregion

    public StiOneListBoxElementControl(IStiElement element) : base(element)
    {
    }

    #region Methods
    protected override void RefreshChildControl(StiListBoxItem[] items)
    {
        // LockRefresh stays set while items are swapped, so RefreshFilter returns at once for
        // selection changes made during the fill.
        this.LockRefresh = true;

        var itemList = items.ToList();
        // The All item is always at index 0, which GetSelectAllItem relies on.
        if (this.ShowAllValue)
            itemList.Insert(0, new StiListBoxItem(StiLocHelper.LocAll));

        this.OriginItems = itemList;

        this.ListBoxControl.BeginUpdate();
        this.ListBoxControl.Items.Clear();
        this.ListBoxControl.Items.AddRange(itemList.ToArray());
        // Without an All item, the lock is lifted before the default selection, so choosing the
        // initial or first value can filter other elements; with an All item, the default
        // selection is made while locked.
        if (!this.ShowAllValue)
            this.LockRefresh = false;

        this.SetDefaultSelection(false);

        // Search is offered only for more than ten data items, not counting the All item; for
        // example, 11 items show it and 10 hide it.
        this.SearchBox.Visible = this.SeparatorPanel.Visible = items != null && items.Length > 10;

        this.ListBoxControl.EndUpdate();
        this.IsFirstInitialized = true;
        this.LockRefresh = false;
    }

    public override void SetDefaultSelection(bool lockRefresh)
    {
        // IsDefaultStateInit marks this selection as the default one, which makes
        // UpdateSelectionProps also initialise the apply-filter parameters.
        this.IsDefaultStateInit = true;

        if (lockRefresh)
            this.LockRefresh = true;

        if (!string.IsNullOrEmpty(this.ListBoxElement.InitialValue))
        {
            // The first item whose value text is among the element's initial values is selected;
            // if none matches, the fallback below picks the first item, which is the All item when
            // it is shown.
            var initialValues = StiListBoxHelper.GetInitialValues(this.ListBoxElement);
            this.ListBoxControl.SelectedItem = this.ListBoxControl.Items.Cast<StiListBoxItem>()
                .FirstOrDefault(c => initialValues.Contains(c.Value?.ToString()));
        }

        if (this.ListBoxControl.SelectedItem == null)
            this.ListBoxControl.SelectedItem = this.ListBoxControl.Items.Cast<StiListBoxItem>().FirstOrDefault();

        this.UpdateSelectionProps();
        this.UpdateTrackingProps();

        if (lockRefresh)
            this.LockRefresh = false;

        this.IsDefaultStateInit = false;
    }

    public override void CreateChild()
    {
        // Radio buttons are shown only for single selection.
        this.Child = new StiListBox
        {
            Colors = this.GetColorCollection(),
            Dock = DockStyle.Fill,
            IsTransparent = this.IsTransparent,
            ShowRadioButtons = this.ListBoxElement.SelectionType == StiListBoxSelectionType.Single
        };

        // The list font is taken from the dashboard style only for control elements.
        if (this.Element is IStiControlElement controlElement)
            this.ListBoxControl.Font = StiDashboardStyleHelper.GetFont(controlElement);

        // WinForms docks controls in reverse z-order, so the fill list added first takes the space
        // left after the later top-docked controls, with the search box topmost and the separator
        // under it.
        this.Controls.Add(this.Child);
        this.CreateSearchBox();

        // The selection and tracking events keep the element's selected and tracking properties in
        // step with the list.
        this.ListBoxControl.SelectedIndexChanged += this.ListBoxControl_SelectedIndexChanged;
        this.ListBoxControl.TrackingIndexChanged += this.ListBoxControl_ItemTrackingChanged;

        this.ListBoxControl.MouseEnter += this.Interaction_MouseEnter;
        this.ListBoxControl.MouseLeave += this.Interaction_MouseLeave;
    }

    public override void DisposeChild()
    {
        // Handlers are removed before each control is disposed.
        base.DisposeChild();

        if (this.ListBoxControl != null)
        {
            this.ListBoxControl.SelectedIndexChanged -= this.ListBoxControl_SelectedIndexChanged;
            this.ListBoxControl.TrackingIndexChanged -= this.ListBoxControl_ItemTrackingChanged;

            this.ListBoxControl.MouseLeave -= this.Interaction_MouseLeave;
            this.ListBoxControl.MouseEnter -= this.Interaction_MouseEnter;

            this.ListBoxControl.Dispose();
        }

        this.SeparatorPanel?.Dispose();

        if (this.SearchBox != null)
        {
            this.SearchBox.TextChanged -= this.SearchBox_TextChanged;
            this.SearchBox.Dispose();
        }
    }

    public override void RefreshFilter()
    {
        // Locked calls return at once; the lock is held during the update and released in finally,
        // including when no key expression exists.
        if (this.LockRefresh)
            return;

        try
        {
            this.LockRefresh = true;

            string keyMember = StiListBoxHelper.GetKeyMeterExpression(this.ListBoxElement);
            if (keyMember == null)
                return;

            // The All item clears the user filters; with no All item, a null selection also equals
            // the null returned by GetSelectAllItem, so it clears them too.
            if (this.ListBoxControl.SelectedItem == this.GetSelectAllItem())
            {
                this.ListBoxElement.UserFilters = new List<StiDataFilterRule>();
            }
            else
            {
                // Otherwise the filter is an equality rule between the key expression and the
                // selected item's value.
                var value = ((StiListBoxItem)this.ListBoxControl.SelectedItem).Value;
                this.ListBoxElement.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(value, keyMember, this.Element as StiComponent).ToList();
            }

            // Other elements and the viewer data are refreshed only after the filters are set.
            this.RefreshAllChilds();
            this.RefreshViewerData();
        }
        finally
        {
            this.LockRefresh = false;
        }
    }

    public override void ResetFilter()
    {
        // Only clears the rules; the list selection is left unchanged and nothing is refreshed.
        this.ListBoxElement.UserFilters = new List<StiDataFilterRule>();
    }

    private StiListBoxItem GetSelectAllItem()
    {
        // Null without an All item; otherwise the first original item, which RefreshChildControl
        // inserted.
        if (!this.ShowAllValue)
            return null;

        return this.OriginItems.FirstOrDefault();
    }

    private void CreateSearchBox()
    {
        var colorCollection = this.GetColorCollection();

        // The separator and search box start hidden; RefreshChildControl shows them once the item
        // count is known.
        this.SeparatorPanel = new System.Windows.Forms.Panel
        {
            Height = StiScaleUI.I4,
            Dock = DockStyle.Top,
            Visible = false,
            BackColor = colorCollection.BackColor
        };
        this.Controls.Add(this.SeparatorPanel);

        this.SearchBox = new StiHintTextBox
        {
            Hint = Loc.GetCleaned("Editor", "TypeToSearch"),
            Dock = DockStyle.Top,
            Font = StiDashboardStyleHelper.GetFont((IStiControlElement)this.Element),
            BackColor = colorCollection.BackColor,
            ForeColor = colorCollection.ForeColor,
            BorderColor = colorCollection.SeparatorColor,
            Visible = false,
            Height = StiScaleUI.I(24)
        };
        this.SearchBox.TextChanged += this.SearchBox_TextChanged;
        this.Controls.Add(this.SearchBox);
    }

    private void DoSearch()
    {
        this.lockSearch = true;
        var selectAllItem = this.GetSelectAllItem();
        // Matching is a case-insensitive substring test on labels; for example, "ber" keeps
        // "Berlin". The All item always stays, and an empty search restores every original item.
        string search = this.SearchBox.Text?.ToLowerInvariant();
        var filteredItems = !string.IsNullOrEmpty(search)
            ? this.OriginItems.Where(i => i == selectAllItem || i.Label.ToLowerInvariant().Contains(search))
            : this.OriginItems;

        this.ListBoxControl.BeginUpdate();
        // The selection is carried across the rebuild; when it is not restored, the last item
        // chosen by the user is tried instead.
        var selectedItem = this.ListBoxControl.SelectedItem;
        this.ListBoxControl.Items.Clear();
        this.ListBoxControl.Items.AddRange(filteredItems.ToArray());
        this.ListBoxControl.SelectedItem = selectedItem;
        if (this.ListBoxControl.SelectedItem == null)
            this.ListBoxControl.SelectedItem = this.lastSelectedItem;
        this.ListBoxControl.EndUpdate();

        this.lockSearch = false;
    }

    private void UpdateSelectionProps()
    {
        if (this.ListBoxElement == null)
            return;

        var selectedItem = this.ListBoxControl?.SelectedItem as StiListBoxItem;
        this.ListBoxElement.SelectedValue = selectedItem?.Value;
        // A null value gives an empty key rather than null, and SelectedIndex is -1 when there is
        // no list control.
        this.ListBoxElement.SelectedKey = selectedItem?.Value != null ? selectedItem.Value.ToString() : string.Empty;
        this.ListBoxElement.SelectedLabel = selectedItem?.Label;
        this.ListBoxElement.SelectedIndex = this.ListBoxControl != null
                ? this.ListBoxControl.SelectedIndex
                : -1;

        // Drill-down parameters are initialised only while the default selection is being set.
        if (this.IsDefaultStateInit)
            StiApplyFilterParametersHelper.Init(this.Element, ((StiDashboardInteraction)this.Interaction).DrillDownParameters, this.GetConstants());
    }

    private void UpdateTrackingProps()
    {
        if (this.ListBoxElement == null)
            return;

        var trackingIndex = this.ListBoxControl != null ? this.ListBoxControl.TrackingIndex : -1;
        // An index outside the items, such as -1, gives no item: the key becomes empty and the
        // label null, while the raw index is still stored.
        var trackingItem = trackingIndex >= 0 && trackingIndex < this.ListBoxControl.Items.Count
            ? this.ListBoxControl.Items[trackingIndex] as StiListBoxItem
            : null;

        this.ListBoxElement.TrackingKey = trackingItem?.Value != null ? trackingItem.Value.ToString() : string.Empty;
        this.ListBoxElement.TrackingLabel = trackingItem?.Label;
        this.ListBoxElement.TrackingIndex = trackingIndex;
    }

    protected override void Dispose(bool disposing)
    {
        // DisposeChild runs on explicit disposal, so handlers are detached and the child controls
        // released.
        if (disposing)
            this.DisposeChild();

        base.Dispose(disposing);
    }
    #endregion

    #region EventsHandler
    private void SearchBox_TextChanged(object sender, EventArgs e)
    {
        if (this.lockSearch)
            return;

        this.DoSearch();
    }

    private void ListBoxControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The item is remembered before the filter refresh so a later search can restore it; a
        // tooltip is then shown for the new selection.
        this.lastSelectedItem = this.ListBoxControl.SelectedItem;
        this.UpdateSelectionProps();
        this.StartRefreshingFilter();
        this.ShowToolTip();
    }

    private void ListBoxControl_ItemTrackingChanged(object sender, StiListBoxTrackingIndexChangedEventArgs e)
    {
        // Hover tracking updates only the tracking properties and the tooltip; it never changes
        // the filters.
        this.UpdateTrackingProps();
        this.ShowToolTip();
    }
    #endregion
}
