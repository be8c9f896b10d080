/*
 * Hosts a StiNumberBoxControl for a number-box dashboard element and turns its single value or
 * From–To range into either a data filter on the element or a report variable value. CreateChild
 * builds the child in Value or Range mode, publishes the initial selection and starts a filter
 * refresh, and only then hooks the From and To change events. RefreshChild loads the helper's
 * initial value into the child and reserves the resulting From and To so that SetDefaultSelection
 * can restore them. RefreshFilter runs under LockRefresh: it writes to the bound variable if there
 * is one, otherwise builds a comparison or Between rule, and then refreshes viewer data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Viewer.Controls.NumberBox;
using Stimulsoft.Dashboard.Drawing.Painters;

namespace Stimulsoft.Dashboard.Viewer.Elements.NumberBox
{
    /// <summary>
    /// Provides a numeric field control element that relates query values (unconditionally or by boundaries).
    /// </summary>
    [ToolboxItem(false)]
    public class StiNumberBoxElementControl : StiFilterElementControl
    {
        #region Fields
        /// <summary>
        /// Snapshot of the child's From and To taken at the end of RefreshChild;
        /// SetDefaultSelection writes back only those that have a value.
        /// </summary>
        private decimal? reservedFrom;
        private decimal? reservedTo;
        /// <summary>
        /// Initial value read during the last RefreshChild. RefreshStatus ignores it until
        /// isOldVariableValueSet becomes true.
        /// </summary>
        private object oldVariableValue;
        private bool isOldVariableValueSet;
        #endregion

        #region override
        /// <summary>
        /// Called when the control is refreshed.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Reacts only to updates for this element, and only once the child exists, by
            // reapplying the color set.
            if (sender == Element && NumberBoxControl != null)
            {
                NumberBoxControl.Colors = GetColorCollection();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the child control.
        /// </summary>
        private StiNumberBoxControl NumberBoxControl => Child as StiNumberBoxControl;

        /// <summary>
        /// Gets the numberBox element.
        /// </summary>
        protected StiNumberBoxElement NumberBoxElement => Element as StiNumberBoxElement;

        /// <summary>
        /// Gets the current numeric value From as a string.
        /// </summary>
        private string SelectionFromStr => StiNumberBoxElementGdiPainter.FormatValue(NumberBoxElement, NumberBoxControl.SelectionFrom);

        /// <summary>
        /// Gets the current numeric range value To as a string.
        /// </summary>
        private string SelectionToStr => StiNumberBoxElementGdiPainter.FormatValue(NumberBoxElement, NumberBoxControl.SelectionTo.GetValueOrDefault());
        #endregion

        #region Methods
        /// <summary>
        /// Using in descendants to create the necessary child control.
        /// </summary>
        public override void CreateChild()
        {
            // The helper decides Range mode; otherwise the child selects a single value.
            var selectionMode = StiNumberBoxHelper.IsRange(NumberBoxElement) ? StiNumberSelectionMode.Range : StiNumberSelectionMode.Value;
            var numberBoxControl = new StiNumberBoxControl(GetColorCollection(), NumberBoxElement, selectionMode);

            // Min/max bounds from the helper are applied only when no variable supplies the value;
            // a variable-bound box skips this step.
            if (!StiNumberBoxHelper.IsVariableSpecifiedAsValue(NumberBoxElement))
                numberBoxControl.SetMinMaxRange(StiNumberBoxHelper.GetMinMaxRange(NumberBoxElement));

            Child = numberBoxControl;

            if (Element is IStiControlElement controlElement)
                Child.Font = StiDashboardStyleHelper.GetFont(controlElement);

            // The font is set before the child is added to Controls.
            Controls.Add(Child);

            // The initial selection is published and a filter refresh started before the change
            // handlers are attached, so this first pass does not go through them.
            UpdateSelectionProps();
            StartRefreshingFilter();

            NumberBoxControl.FromValueChanged += NumberBoxControl_FromValueChanged;
            NumberBoxControl.ToValueChanged += NumberBoxControl_ToValueChanged;
        }

        /// <summary>
        /// Restores the selection reserved by RefreshChild. When lockRefresh is true, LockRefresh
        /// is held while From and To are written, so any RefreshFilter call in that window returns
        /// at once. IsDefaultStateInit is true only while the restore runs.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;

            if (lockRefresh)
                LockRefresh = true;

            if (reservedFrom.HasValue)
                NumberBoxControl.SelectionFrom = reservedFrom.Value;

            if (reservedTo.HasValue)
                NumberBoxControl.SelectionTo = reservedTo.Value;

            if (lockRefresh)
                LockRefresh = false;

            IsDefaultStateInit = false;
        }

        /// <summary>
        /// Dispose all used child controls.
        /// </summary>
        public override void DisposeChild()
        {
            base.DisposeChild();

            // This override only detaches the handlers; it does not dispose the child.
            if (NumberBoxControl != null)
            {
                NumberBoxControl.FromValueChanged -= NumberBoxControl_FromValueChanged;
                NumberBoxControl.ToValueChanged -= NumberBoxControl_ToValueChanged;
            }
        }

        /// <summary>
        /// Refresh child control after changing private refresh or common refresh.
        /// </summary>
        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            var initialValueObj = StiNumberBoxHelper.GetInitialValue(NumberBoxElement);

            // Re-applies the initial value only after RefreshChild has stored one, only for a
            // variable-bound box, and only when the helper's current value differs from the stored
            // object. oldVariableValue itself is not updated here.
            if (isOldVariableValueSet && StiNumberBoxHelper.IsVariableSpecifiedAsValue(NumberBoxElement) && oldVariableValue != initialValueObj)
                NumberBoxControl.SetSelectionValue(initialValueObj);
        }

        /// <summary>
        /// Refresh the child control.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // The child is made visible on every data refresh.
            Child.Visible = true;

            var initialValueObj = StiNumberBoxHelper.GetInitialValue(NumberBoxElement);

            // The initial value goes into the child before From and To are reserved, so the
            // reserved pair reflects it.
            NumberBoxControl.SetSelectionValue(initialValueObj);

            oldVariableValue = initialValueObj;
            isOldVariableValueSet = true;

            reservedFrom = NumberBoxControl.SelectionFrom;
            reservedTo = NumberBoxControl.SelectionTo;

            IsFirstInitialized = true;
        }

        /// <summary>
        /// Called when the filter is refreshed.
        /// </summary>
        public override void RefreshFilter()
        {
            // Re-entry guard: a call made while LockRefresh is set, including the window opened by
            // SetDefaultSelection, does nothing.
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                // A bound variable takes priority: the selection is written to the variable and no
                // user filter is built.
                if (StiNumberBoxHelper.GetVariableSpecifiedAsValue(NumberBoxElement) is StiVariable variable)
                {
                    ApplyToVariable(variable);
                }
                else
                {
                    var valueExpression = StiNumberBoxHelper.GetValueMeterExpression(NumberBoxElement);

                    // With no value expression the method leaves through finally. LockRefresh is
                    // still cleared, but RefreshViewerData is skipped and the filters keep their
                    // old content.
                    if (valueExpression == null)
                        return;

                    // Value mode builds one rule that compares the expression with the formatted
                    // From using the element's condition. Range mode builds a Between rule from
                    // From to To.
                    if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Value)
                    {
                        NumberBoxElement.UserFilters = new StiDataFilterRule(
                            valueExpression, 
                            StiNumberBoxHelper.GetCondition(NumberBoxElement), 
                            SelectionFromStr).ToList();
                    }
                    else
                    {
                        NumberBoxElement.UserFilters = new StiDataFilterRule(
                            "",
                            valueExpression,
                            StiDataFilterCondition.Between,
                            SelectionFromStr,
                            SelectionToStr, 
                            true, false).ToList();
                    }
                }

                RefreshViewerData();
            }
            finally
            {
                // Runs on every exit, including exceptions and the early return above.
                LockRefresh = false;
            }
        }

        /// <summary>
        /// Called when the filter is reset.
        /// </summary>
        public override void ResetFilter()
        {
            NumberBoxElement.UserFilters = new List<StiDataFilterRule>();
        }
        #endregion

        #region Variable
        private void ApplyToVariable(StiVariable variable)
        {
            // Range-typed variables receive the whole SelectionRange; any other type receives From
            // alone.
            object valueObj = variable.Type.IsNumericRangeType()
                ? NumberBoxControl.SelectionRange
                : NumberBoxControl.SelectionFrom;

            StiVariableHelper.SetVariableValue(NumberBoxElement.Report, variable, valueObj);

            // A variable initialised by value also has its stored ValueObject replaced, in
            // addition to the report-level value set above.
            if (variable.InitBy == StiVariableInitBy.Value)
                variable.ValueObject = valueObj;

            // Cached data for this report is cleared by its key after the variable changes.
            StiCacheCleaner.Clean(NumberBoxElement.Report.Key);
        }
        #endregion

        #region Selection
        private void UpdateSelectionProps()
        {
            if (NumberBoxElement == null)
                return;

            // In Value mode, value, key and label all come from From. In Range mode, key and label
            // read "From - To" with both ends formatted, so 10 and 20 give "10 - 20" when the
            // formatter prints them plainly; a missing To formats as 0.
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Value)
            {
                NumberBoxElement.SelectedValue = NumberBoxControl.SelectionFrom;
                NumberBoxElement.SelectedKey = SelectionFromStr;
                NumberBoxElement.SelectedLabel = SelectionFromStr;
            }
            else
            {
                NumberBoxElement.SelectedValue = NumberBoxControl.SelectionRange;
                NumberBoxElement.SelectedKey = $"{SelectionFromStr} - {SelectionToStr}";
                NumberBoxElement.SelectedLabel = $"{SelectionFromStr} - {SelectionToStr}";
            }

            // A number box has no item position, so the index is set to -1.
            NumberBoxElement.SelectedIndex = -1;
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

        /// <summary>
        /// Fires the OnSizeChanged event.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The child spans the full width and is centred vertically: a Height of 100 with a
            // 30-pixel child gives Top 35. The child must already exist.
            Child.Width = Width;
            Child.Top = (Height - Child.Height) / 2;
        }

        private void NumberBoxControl_FromValueChanged(object sender, EventArgs e)
        {
            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        private void NumberBoxControl_ToValueChanged(object sender, EventArgs e)
        {
            // In Value mode only From matters, so changes to To are ignored.
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Value)
                return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        public StiNumberBoxElementControl(IStiElement element) 
            : base(element)
        {
        }
    }

}
