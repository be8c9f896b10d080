/*
 * Drives a range slider that filters dashboard data with a Between rule on the element's value
 * meter. CreateChild builds the slider with the element's colors and font and shows it. It then
 * records the current selection on the element, calls StartRefreshingFilter, and subscribes to the
 * from and to change events, each of which repeats that record-and-refresh step. RefreshChild sets
 * the selection to the element's initial range and stores those bounds so SetDefaultSelection can
 * restore them later. RefreshFilter writes a single user filter and refreshes the viewer data,
 * using LockRefresh to block re-entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.RangeSelector;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.RangeSelector
{
    #region StiWpfRangeSelectorElementControl
    internal class StiWpfRangeSelectorElementControl : StiWpfFilterElementControl
    {
        #region IStiRefreshControl
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.RangeSelectorControl != null)
            {
                // On an update for this element only the colors are reapplied; the selection and
                // the filter stay as they are.
                this.RangeSelectorControl.Colors = GetColorCollection();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is null before CreateChild runs or when the child is another control type. The
        /// members that dereference it assume CreateChild has already run.
        /// </summary>
        private StiWpfRangeSelectorControl RangeSelectorControl => this.Child as StiWpfRangeSelectorControl;

        protected StiRangeSelectorElement RangeSelectorElement => this.Element as StiRangeSelectorElement;

        /// <summary>
        /// Both strings are formatted by the helper from the control's current decimal bounds, so
        /// they are recomputed on every read.
        /// </summary>
        private string SelectionFromStr => StiRangeSelectorHelper.FormatValue(this.RangeSelectorElement, this.RangeSelectorControl.SelectionFrom);

        private string SelectionToStr => StiRangeSelectorHelper.FormatValue(this.RangeSelectorElement, this.RangeSelectorControl.SelectionTo);
        #endregion

        #region CreateChild
        public override void CreateChild()
        {
            var rangeSelectorControl = new StiWpfRangeSelectorControl(this.GetColorCollection(), this.RangeSelectorElement);
            this.Child = rangeSelectorControl;

            if (this.Element is IStiControlElement element)
            {
                var font = StiDashboardStyleHelper.GetFont(element);
                rangeSelectorControl.FontFamily = new FontFamily(font.Name);
                // Multiplying by 4/3 converts points to WPF device-independent units at 96 per
                // inch, so a 12 point font becomes 16.
                rangeSelectorControl.FontSize = font.Size * 4 / 3;
            }

            this.Content = this.Child;

            // The selection is recorded before the handlers are attached, so this first write does
            // not pass through Slider_FromValueChanged.
            UpdateSelectionProps();

            StartRefreshingFilter();

            rangeSelectorControl.FromValueChanged += Slider_FromValueChanged;
            rangeSelectorControl.ToValueChanged += Slider_ToValueChanged;
        }
        #endregion

        #region ResetFilters
        public override void SetDefaultSelection(bool lockRefresh)
        {
            // IsDefaultStateInit stays true while the stored bounds are written back and is
            // cleared at the end.
            this.IsDefaultStateInit = true;
            if (lockRefresh)
            {
                // With lockRefresh set, RefreshFilter returns at once while the bounds change, so
                // restoring them applies no filter. The lock is cleared again afterwards.
                this.LockRefresh = true;
            }

            // A bound is restored only if RefreshChild stored one; before the first RefreshChild
            // both are null and the selection stays unchanged.
            if (this.reservedFrom.HasValue)
            {
                this.RangeSelectorControl.SelectionFrom = this.reservedFrom.Value;
            }

            if (this.reservedTo.HasValue)
            {
                this.RangeSelectorControl.SelectionTo = this.reservedTo.Value;
            }

            if (lockRefresh)
            {
                this.LockRefresh = false;
            }
            this.IsDefaultStateInit = false;
        }
        #endregion

        #region Methods.override
        public override void Dispose()
        {
            base.Dispose();
            if (this.RangeSelectorControl != null)
            {
                this.RangeSelectorControl.FromValueChanged -= Slider_FromValueChanged;
                this.RangeSelectorControl.ToValueChanged -= Slider_ToValueChanged;
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            this.Child.Visibility = Visibility.Visible;
            var value = StiRangeSelectorHelper.GetRangeInitialValue(this.RangeSelectorElement);
            // Only a DecimalRange changes the selection. Any other value leaves the current
            // bounds, which are then stored as the defaults anyway.
            SetSelectionValue(value);

            // These bounds are the ones SetDefaultSelection writes back.
            this.reservedFrom = this.RangeSelectorControl.SelectionFrom;
            this.reservedTo = this.RangeSelectorControl.SelectionTo;

            this.IsFirstInitialized = true;
        }

        protected override void RefreshFilter()
        {
            if (this.LockRefresh)
            {
                return;
            }

            try
            {
                // The lock is taken before the rule is built, so a nested refresh caused by
                // RefreshViewerData returns at once. The finally block releases it, including on
                // the early return.
                this.LockRefresh = true;
                var meterExpression = StiRangeSelectorHelper.GetValueMeterExpression(this.RangeSelectorElement);
                if (meterExpression == null)
                {
                    // Without a meter expression no rule is written and the existing user filters
                    // stay in place.
                    return;
                }

                // The from and to strings become the Between bounds, and the one-rule list
                // replaces any earlier user filters.
                var filterExpression = new StiDataFilterRule("", meterExpression, StiDataFilterCondition.Between, this.SelectionFromStr, this.SelectionToStr, true, false);
                this.RangeSelectorElement.UserFilters = filterExpression.ToList();

                RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            // An empty list is assigned rather than null.
            this.RangeSelectorElement.UserFilters = new List<StiDataFilterRule>();
        }
        #endregion

        #region Methods
        private void UpdateSelectionProps()
        {
            if (this.RangeSelectorElement == null)
            {
                return;
            }
            // SelectedKey and SelectedLabel both take the from bound's string and SelectedIndex is
            // set to -1. The to bound is not written to any of these properties.
            this.RangeSelectorElement.SelectedValue = this.RangeSelectorControl.SelectionFrom;
            this.RangeSelectorElement.SelectedKey = SelectionFromStr;
            this.RangeSelectorElement.SelectedLabel = SelectionFromStr;
            this.RangeSelectorElement.SelectedIndex = -1;
        }

        private void SetSelectionValue(object valueObj)
        {
            if (valueObj is DecimalRange value)
            {
                this.RangeSelectorControl.SelectionTo = value.To;
                this.RangeSelectorControl.SelectionFrom = value.From;
            }
        }

        private void Slider_FromValueChanged(object sender, EventArgs e)
        {
            // Both handlers do the same thing, so moving either end records the from bound and
            // restarts the filter refresh.
            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        private void Slider_ToValueChanged(object sender, EventArgs e)
        {
            UpdateSelectionProps();
            StartRefreshingFilter();
        }
        #endregion

        #region Fields
        /// <summary>
        /// These hold the bounds captured at the last RefreshChild and stay null until it runs.
        /// </summary>
        private decimal? reservedFrom;

        private decimal? reservedTo;
        #endregion

        #region Constructors
        public StiWpfRangeSelectorElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {

        }
        #endregion
    }
    #endregion
}
