/*
 * Hosts a StiSliderNumberBoxControl for a number-box dashboard element and turns the slider's
 * value or From–To range into a data filter or a report variable value. CreateChild takes the
 * slider's bounds and starting positions from the element's Min, Max, InitialValue and
 * InitialToValue strings, and swaps the bounds if they are inverted. After data arrives,
 * RefreshChild applies the helper's initial value through SetSelectionValue, which can also change
 * the slider's mode, and reserves From and To for SetDefaultSelection. RefreshFilter, guarded by
 * LockRefresh, either writes to the bound variable or builds a comparison or Between rule, and
 * then refreshes viewer data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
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
    /// Provides a slider control element that relates query values (unconditionally or by boundaries).
    /// </summary>
    [ToolboxItem(false)]
    public class StiSliderNumberBoxElementControl : StiFilterElementControl
    {
        #region Fields
        /// <summary>
        /// Values captured at the end of RefreshChild; SetDefaultSelection restores only those that
        /// have a value.
        /// </summary>
        private decimal? reservedFrom;
        private decimal? reservedTo;
        /// <summary>
        /// Helper value seen by the last RefreshChild, compared in RefreshStatus once
        /// isOldVariableValueSet is true.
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
            // Only updates for this element, and only once the slider exists, reapply the color
            // set.
            if (sender == Element && SliderControl != null)
            {
                SliderControl.Colors = GetColorCollection();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the child control.
        /// </summary>
        private StiSliderNumberBoxControl SliderControl => Child as StiSliderNumberBoxControl;

        /// <summary>
        /// Gets the numberBox element.
        /// </summary>
        protected StiNumberBoxElement NumberBoxElement => Element as StiNumberBoxElement;

        /// <summary>
        /// Gets the current numeric value From as a string.
        /// </summary>
        private string SelectionFromStr => StiNumberBoxElementGdiPainter.FormatValue(NumberBoxElement, SliderControl.SelectionFrom);

        /// <summary>
        /// Gets the current numeric range value To as a string.
        /// </summary>
        private string SelectionToStr => StiNumberBoxElementGdiPainter.FormatValue(NumberBoxElement, SliderControl.SelectionTo.GetValueOrDefault());
        #endregion

        #region Methods
        /// <summary>
        /// Using in descendants to create the necessary child control.
        /// </summary>
        public override void CreateChild()
        {
            var selectionMode = StiNumberBoxHelper.IsRange(NumberBoxElement) ? StiNumberSelectionMode.Range : StiNumberSelectionMode.Value;
            // Properties are assigned in order: mode, Minimum, Maximum, then From and To. From
            // falls back to the parsed Min and To to the parsed Max when their own strings do not
            // parse.
            var sliderControl = new StiSliderNumberBoxControl(GetColorCollection(), NumberBoxElement)
            { 
                SelectionMode = selectionMode,
                Minimum = GetMinValue(),
                Maximum = GetMaxValue(),
                SelectionFrom = GetInitialFromValue(),
                SelectionTo = GetInitialToValue(),
                Dock = DockStyle.Fill
            };
            // Only the bounds are swapped; From and To keep the values assigned above. Example:
            // Min "50" and Max "10" give Minimum 10 and Maximum 50.
            CheckMinMaxValues(sliderControl);

            // Helper bounds are applied only when no variable supplies the value.
            if (!StiNumberBoxHelper.IsVariableSpecifiedAsValue(NumberBoxElement))
                sliderControl.SetMinMaxRange(StiNumberBoxHelper.GetMinMaxRange(NumberBoxElement));

            Child = sliderControl;

            if (Element is IStiControlElement controlElement)
                Child.Font = StiDashboardStyleHelper.GetFont(controlElement);

            Controls.Add(Child);

            // The initial selection is published and a refresh started before the slider's events
            // are hooked, so the handlers do not run for this first pass.
            UpdateSelectionProps();
            StartRefreshingFilter();

            sliderControl.FromValueChanged += Slider_FromValueChanged;
            sliderControl.ToValueChanged += Slider_ToValueChanged;
        }

        /// <summary>
        /// Restores the reserved From and To. With lockRefresh true, any RefreshFilter call made
        /// during the restore returns at once because LockRefresh is set.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;

            if (lockRefresh)
                LockRefresh = true;

            if (reservedFrom.HasValue)
                SliderControl.SelectionFrom = reservedFrom.Value;

            if (reservedTo.HasValue)
                SliderControl.SelectionTo = reservedTo.Value;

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

            // Detaches the handlers only; the slider is not disposed by this override.
            if (SliderControl != null)
            {
                SliderControl.FromValueChanged -= Slider_FromValueChanged;
                SliderControl.ToValueChanged -= Slider_ToValueChanged;
            }
        }

        /// <summary>
        /// Refresh child control after changing private refresh or common refresh.
        /// </summary>
        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            var initialValueObj = StiNumberBoxHelper.GetInitialValue(NumberBoxElement);

            // The value is reapplied only after RefreshChild has stored one, only when a variable
            // supplies it, and only when the helper's current value differs from the stored
            // object.
            if (isOldVariableValueSet && StiNumberBoxHelper.IsVariableSpecifiedAsValue(NumberBoxElement) && oldVariableValue != initialValueObj)
                SetSelectionValue(initialValueObj);
        }

        /// <summary>
        /// Refresh the child control.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            Child.Visible = true;

            var initialValueObj = StiNumberBoxHelper.GetInitialValue(NumberBoxElement);

            // Unlike a direct assignment, SetSelectionValue can also switch the slider between
            // Range and Value mode.
            SetSelectionValue(initialValueObj);

            oldVariableValue = initialValueObj;
            isOldVariableValueSet = true;

            // Reserved after the initial value is applied, so SetDefaultSelection returns to this
            // post-load state.
            reservedFrom = SliderControl.SelectionFrom;
            reservedTo = SliderControl.SelectionTo;

            IsFirstInitialized = true;
        }

        /// <summary>
        /// Called when the filter is refreshed.
        /// </summary>
        public override void RefreshFilter()
        {
            // Calls made while LockRefresh is set do nothing; this is the re-entry guard also used
            // by SetDefaultSelection.
            if (LockRefresh)
                return;

            try
            {
                LockRefresh = true;

                // When a variable is bound, the slider's selection goes into it and no user filter
                // is written.
                if (StiNumberBoxHelper.GetVariableSpecifiedAsValue(NumberBoxElement) is StiVariable variable)
                {
                    ApplyToVariable(variable);
                }
                else
                {
                    var valueExpression = StiNumberBoxHelper.GetValueMeterExpression(NumberBoxElement);

                    // Leaving here still clears LockRefresh through finally, but it skips
                    // RefreshViewerData and leaves the filters as they were.
                    if (valueExpression == null)
                        return;

                    // Value mode compares the expression with the formatted From using the
                    // element's condition; Range mode uses Between with the formatted From and To.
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
                // Cleared on every exit, including exceptions and the early return.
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
            // A range-typed variable takes SelectionRange and any other type takes From.
            object valueObj = variable.Type.IsNumericRangeType()
                ? SliderControl.SelectionRange
                : SliderControl.SelectionFrom;

            StiVariableHelper.SetVariableValue(NumberBoxElement.Report, variable, valueObj);

            // Variables initialised by value also get their stored ValueObject replaced.
            if (variable.InitBy == StiVariableInitBy.Value)
                variable.ValueObject = valueObj;

            // The report's cached data is cleared by report key after the variable is set.
            StiCacheCleaner.Clean(NumberBoxElement.Report.Key);
        }
        #endregion

        #region Selection
        private void UpdateSelectionProps()
        {
            if (NumberBoxElement == null)
                return;

            // Value mode fills value, key and label from From. Range mode stores the range and a
            // "From - To" key and label built from the formatted ends; an unset To formats as 0.
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Value)
            {
                NumberBoxElement.SelectedValue = SliderControl.SelectionFrom;
                NumberBoxElement.SelectedKey = SelectionFromStr;
                NumberBoxElement.SelectedLabel = SelectionFromStr;
            }
            else
            {
                NumberBoxElement.SelectedValue = SliderControl.SelectionRange;
                NumberBoxElement.SelectedKey = $"{SelectionFromStr} - {SelectionToStr}";
                NumberBoxElement.SelectedLabel = $"{SelectionFromStr} - {SelectionToStr}";
            }

            // A slider has no item position, so the index is set to -1.
            NumberBoxElement.SelectedIndex = -1;
        }

        private void SetSelectionValue(object valueObj)
        {
            // A DecimalRange sets both ends and switches to Range mode. Any numeric or integer
            // value sets From and switches to Value mode. Null or any other type leaves the slider
            // unchanged.
            if (valueObj is DecimalRange range)
            {
                SliderControl.SelectionRange = range;
                SliderControl.SelectionMode = StiNumberSelectionMode.Range;
            }
            else if (valueObj != null && valueObj.GetType().IsNumericOrIntegerType())
            {
                SliderControl.SelectionFrom = valueObj.TryToDecimal();
                SliderControl.SelectionMode = StiNumberSelectionMode.Value;
            }
        }
        #endregion

        #region MinMax
        private decimal GetMinValue()
        {
            // decimal.TryParse uses the current culture and sets the out value to 0 on failure, so
            // a missing or non-numeric Min gives 0.
            decimal.TryParse(NumberBoxElement.Min, out decimal value);
            return value;
        }

        private decimal GetMaxValue()
        {
            // Falls back to 100 when Max is null or not numeric.
            var value = 100M;
            if (decimal.TryParse(NumberBoxElement.Max, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private decimal GetInitialFromValue()
        {
            // An unparsable InitialValue puts From at the parsed lower bound.
            var value = GetMinValue();
            if (decimal.TryParse(NumberBoxElement.InitialValue, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private decimal GetInitialToValue()
        {
            // To falls back to the parsed Max, for example 100 when neither Max nor InitialToValue
            // parses.
            var value = GetMaxValue();
            if (decimal.TryParse(NumberBoxElement.InitialToValue, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private void CheckMinMaxValues(StiSliderNumberBoxControl slider)
        {
            // Equal bounds are left unchanged; only a strictly inverted pair is swapped.
            if (slider.Minimum > slider.Maximum)
            {
                var value = slider.Minimum;
                slider.Minimum = slider.Maximum;
                slider.Maximum = value;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The slider's handlers are detached only on explicit disposal.
            if (disposing)
            {
                DisposeChild();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void Slider_FromValueChanged(object sender, EventArgs e)
        {
            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        private void Slider_ToValueChanged(object sender, EventArgs e)
        {
            // In Value mode the To thumb does not affect the selection, so its changes are
            // ignored.
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Value)
                return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        public StiSliderNumberBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
