/*
 * Binds a range slider to a range-selector element and keeps the element's user filter in step
 * with the selection. Moving either slider thumb copies the selection into the element's selected
 * properties and starts a filter refresh. RefreshFilter then writes a single Between rule built
 * from the formatted From and To values. RefreshChild applies the element's initial range and
 * stores the result, and SetDefaultSelection later restores those stored values. LockRefresh both
 * prevents re-entrant filtering and lets a default restore run without filtering.
 */
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Viewer.Controls.RangeSelector;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using System;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Viewer.Elements.RangeSelector
{
    [ToolboxItem(false)]
    internal class StiRangeSelectorElementControl : StiFilterElementControl
    {
        #region Properties

        /// <summary>
        /// An update for this element only refreshes the slider colors; the selection is left
        /// unchanged.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.RangeSelectorControl != null)
            {
                this.RangeSelectorControl.Colors = GetColorCollection();
            }
        }

        private StiRangeSelectorControl RangeSelectorControl => this.Child as StiRangeSelectorControl;

        protected StiRangeSelectorElement RangeSelectorElement => this.Element as StiRangeSelectorElement;

        /// <summary>
        /// Both selection bounds are formatted by the element's helper; these strings go into the
        /// filter rule and the selected key and label.
        /// </summary>
        private string SelectionFromStr => StiRangeSelectorHelper.FormatValue(this.RangeSelectorElement, this.RangeSelectorControl.SelectionFrom);

        private string SelectionToStr => StiRangeSelectorHelper.FormatValue(this.RangeSelectorElement, this.RangeSelectorControl.SelectionTo);

        #endregion

        #region Methods

        /// <summary>
        /// Selection captured after each RefreshChild; null until the first refresh, in which case
        /// SetDefaultSelection leaves that bound alone.
        /// </summary>
        private decimal? reservedFrom;
        private decimal? reservedTo;

        public override void CreateChild()
        {
            var sliderControl = new StiRangeSelectorControl(this.GetColorCollection(), this.RangeSelectorElement);
            this.Child = sliderControl;

            var element = this.Element as IStiControlElement;
            if (element != null)
                this.Child.Font = StiDashboardStyleHelper.GetFont(element);

            this.Controls.Add(this.Child);

            // The initial selection is copied to the element and a filter refresh starts before
            // the thumb-change handlers are attached.
            UpdateSelectionProps();
            this.StartRefreshingFilter();

            sliderControl.FromValueChanged += Slider_FromValueChanged;
            sliderControl.ToValueChanged += Slider_ToValueChanged;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;

            // With lockRefresh set, RefreshFilter returns early while the stored bounds are
            // restored, so no filter is applied until the flag is cleared.
            if (lockRefresh)
                this.LockRefresh = true;

            if (this.reservedFrom != null)
                RangeSelectorControl.SelectionFrom = this.reservedFrom ?? default;

            if (this.reservedTo != null)
                RangeSelectorControl.SelectionTo = this.reservedTo ?? default;

            if (lockRefresh)
                this.LockRefresh = false;

            this.IsDefaultStateInit = false;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (RangeSelectorControl != null)
            {
                RangeSelectorControl.FromValueChanged -= Slider_FromValueChanged;
                RangeSelectorControl.ToValueChanged -= Slider_ToValueChanged;
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.Child.Visible = true;

            // Only a DecimalRange initial value changes the slider; other values leave the current
            // selection.
            var initialValue = StiRangeSelectorHelper.GetRangeInitialValue(this.RangeSelectorElement);

            SetSelectionValue(initialValue);

            // The applied selection becomes the default that SetDefaultSelection restores.
            this.reservedFrom = this.RangeSelectorControl.SelectionFrom;
            this.reservedTo = this.RangeSelectorControl.SelectionTo;
            this.IsFirstInitialized = true;
        }

        public override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            // The lock blocks re-entry while viewer data refreshes. The finally block clears it
            // even when there is no meter expression and the method returns without filtering.
            try
            {
                this.LockRefresh = true;

                var actionMeterExpr = StiRangeSelectorHelper.GetValueMeterExpression(this.RangeSelectorElement);
                if (actionMeterExpr == null) return;

                // Replaces all user filters with one rule requiring the value meter to lie between
                // the From and To strings, inclusive or not as the Between condition defines.
                this.RangeSelectorElement.UserFilters = new StiDataFilterRule("", actionMeterExpr, StiDataFilterCondition.Between, this.SelectionFromStr, this.SelectionToStr).ToList();

                RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        public override void ResetFilter()
        {
            // Clears the filter by assigning an empty list rather than null.
            this.RangeSelectorElement.UserFilters = new System.Collections.Generic.List<StiDataFilterRule>();
        }

        private void UpdateSelectionProps()
        {
            if (this.RangeSelectorElement == null) return;

            // Only the From bound is mirrored into the selected value, key and label; the index is
            // -1 because a range has no list position.
            this.RangeSelectorElement.SelectedValue = this.RangeSelectorControl.SelectionFrom;
            this.RangeSelectorElement.SelectedKey = this.SelectionFromStr;
            this.RangeSelectorElement.SelectedLabel = this.SelectionFromStr;
            this.RangeSelectorElement.SelectedIndex = -1;
        }

        private void SetSelectionValue(object valueObj)
        {
            if (valueObj is DecimalRange decimalRange)
            {
                // To is set before From.
                this.RangeSelectorControl.SelectionTo = decimalRange.To;
                this.RangeSelectorControl.SelectionFrom = decimalRange.From;
            }
        }

        private void Slider_FromValueChanged(object sender, EventArgs e)
        {
            // Both thumbs follow the same path: update the element's selected properties, then
            // start a filter refresh.
            UpdateSelectionProps();
            this.StartRefreshingFilter();
        }

        private void Slider_ToValueChanged(object sender, EventArgs e)
        {
            UpdateSelectionProps();
            this.StartRefreshingFilter();
        }
        #endregion

        public StiRangeSelectorElementControl(IStiElement element) : base(element)
        {
        }
    }
}
