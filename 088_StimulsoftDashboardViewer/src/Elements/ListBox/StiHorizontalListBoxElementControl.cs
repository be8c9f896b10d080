/*
 * Hosts a StiHorizontalListBox as the child of a list-box dashboard element and copies the child's
 * hover state back onto the element. CreateChild builds the child from the element's colors, font,
 * transparency and selection mode. It then wires the selection, tracking and mouse events, and
 * DisposeChild removes those same handlers before disposing the child. Hover changes go from the
 * child's TrackingIndexChanged through UpdateTrackingProps into the element's Tracking properties,
 * and then a tooltip is shown. Descendants handle selection changes through the abstract handler.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Viewer.Controls.ListBox;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    [ToolboxItem(false)]
    public abstract class StiHorizontalListBoxElementControl : StiListBoxElementControl
    {
        #region Methods
        /// <summary>
        /// Descendants decide how a selection change on the child list updates the element;
        /// CreateChild attaches this handler and DisposeChild detaches it.
        /// </summary>
        protected abstract void ListViewControl_ItemSelectionChanged(object sender, StiListBoxItemSelectionChangedEventArgs e);
        #endregion

        #region Events
        /// <summary>
        /// Called when the control is refreshed.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Handles only updates raised for this control's own element, and only once a child
            // exists; it re-reads the color set so the list follows style changes.
            if (sender == Element && ListBoxControl != null)
            {
                ListBoxControl.Colors = GetColorCollection();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the child control.
        /// </summary>
        protected StiHorizontalListBox ListBoxControl => Child as StiHorizontalListBox;

        protected bool LockRefreshItems { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Using in descendants to create the necessary child control.
        /// </summary>
        public override void CreateChild()
        {
            // MultiSelection is on only when the element's mode is Multiple; every other mode
            // gives a single-select list.
            Child = new StiHorizontalListBox
            {
                Colors = GetColorCollection(),
                Dock = DockStyle.Fill,
                MultiSelection = ListBoxElement.SelectionMode == StiItemSelectionMode.Multiple,
                IsTransparent = IsTransparent
            };

            if (Element is IStiControlElement controlElement)
                ListBoxControl.Font = StiDashboardStyleHelper.GetFont(controlElement);

            Controls.Add(Child);

            // The handlers are attached after the child is added to Controls; DisposeChild
            // detaches the same four handlers.
            ListBoxControl.ItemSelectionChanged += ListViewControl_ItemSelectionChanged;
            ListBoxControl.TrackingIndexChanged += ListBoxControl_ItemTrackingChanged;

            ListBoxControl.MouseEnter += Interaction_MouseEnter;
            ListBoxControl.MouseLeave += Interaction_MouseLeave;
        }

        /// <summary>
        /// Dispose all used child controls.
        /// </summary>
        public override void DisposeChild()
        {
            base.DisposeChild();

            // ListBoxControl is null if no child was created or the child is not a
            // StiHorizontalListBox, and then unsubscribing and disposing are skipped.
            if (ListBoxControl != null)
            {
                ListBoxControl.ItemSelectionChanged -= ListViewControl_ItemSelectionChanged;
                ListBoxControl.TrackingIndexChanged -= ListBoxControl_ItemTrackingChanged;

                ListBoxControl.MouseEnter -= Interaction_MouseEnter;
                ListBoxControl.MouseLeave -= Interaction_MouseLeave;

                ListBoxControl.Dispose();
            }
        }

        /// <summary>
        /// Called when the filter is reset.
        /// </summary>
        public override void ResetFilter()
        {
            // Replaces the element's filters with a new empty list and does not refresh the viewer
            // itself.
            ListBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        protected void UpdateTrackingProps()
        {
            if (ListBoxElement == null)
                return;

            // With no child the index is -1. Example: index 5 on a list of 3 items fails the range
            // check, so trackingItem is null, TrackingKey becomes empty, TrackingLabel becomes
            // null, and TrackingIndex still records 5.
            int trackingIndex = ListBoxControl?.TrackingIndex ?? -1;
            StiListBoxItem trackingItem = trackingIndex >= 0 && trackingIndex < ListBoxControl.Items.Count
                ? ListBoxControl.Items[trackingIndex]
                : null;

            // A missing item or a null value gives an empty key rather than null.
            ListBoxElement.TrackingKey = trackingItem?.Value != null ? trackingItem.Value.ToString() : "";
            ListBoxElement.TrackingLabel = trackingItem?.Label;
            ListBoxElement.TrackingIndex = trackingIndex;
        }

        private void ListBoxControl_ItemTrackingChanged(object sender, StiListBoxTrackingIndexChangedEventArgs e)
        {
            UpdateTrackingProps();
            // The element properties are updated first, so the tooltip shows after the new
            // tracking values are in place.
            ShowToolTip();
        }

        protected object GetSelectAllItem()
        {
            // Returns null when the show-all option is off. Otherwise it returns the first item's
            // value, or null for an empty list, and it needs an existing child.
            if (!ShowAllValue)
                return null;

            return ListBoxControl.Items.Cast<StiListBoxItem>().FirstOrDefault()?.Value;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The child is released only on explicit disposal, not during finalization.
            if (disposing)
            {
                DisposeChild();
            }
            base.Dispose(disposing);
        }
        #endregion

        public StiHorizontalListBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
