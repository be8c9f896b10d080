/*
 * Date filter element for the WPF dashboard viewer that shows a date slider. The slider's bounds
 * and selection come from one of three sources: a report variable bound as the value, the dates in
 * the first column of the data table, or the element's initial range setting. Every selection
 * change writes the selected value, key and label back to the element. It then either stores the
 * selection in the bound variable or replaces the element's user filters with a single date rule.
 * The range in reservedRange is captured on each data refresh and restored by SetDefaultSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Newtonsoft.Json;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.DatePicker;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Color = System.Drawing.Color;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.DatePicker
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiWpfSliderDatePickerElementControl : StiWpfFilterElementControl
    {
        /// <summary>
        /// Selection restored by SetDefaultSelection; set at the end of RefreshChild and whenever
        /// an auto or manual range is computed.
        /// </summary>
        private DateTimeRange reservedRange;

        /// <summary>
        /// Value of the bound variable seen at the last RefreshChild; RefreshStatus compares it by
        /// reference with the current value.
        /// </summary>
        private object oldVariableValue = null;

        /// <summary>
        /// Stays false until RefreshChild has recorded a variable value, so RefreshStatus applies
        /// nothing before the first data refresh.
        /// </summary>
        private bool isOldVariableValueSet = false;

        public StiWpfSliderDatePickerElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }

        #region Methods
        /// <summary>
        /// Only the slider colors are refreshed, and only when the update comes from this control's
        /// own element after the slider exists.
        /// </summary>
        public override void RefreshControl(object sender, Stimulsoft.Report.Events.StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.SliderControl != null)
                this.SliderControl.Colors = this.GetColorCollection();
        }

        #endregion

        #region Properies
        private StiWpfSliderDateControl SliderControl
        {
            get
            {
                return this.Child as StiWpfSliderDateControl;
            }
        }

        protected StiDatePickerElement DatePickerElement
        {
            get
            {
                return this.Element as StiDatePickerElement;
            }
        }

        /// <summary>
        /// Formatted start date; used both as the filter operand and as the selected key and label.
        /// </summary>
        private string SelectionStartStr 
        { 
            get
            {
                return StiDatePickerHelper.GetFormatedDate(this.SliderControl.SelectionStart);
            } 
        }

        private string SelectionEndStr
        {
            get
            {
                return StiDatePickerHelper.GetFormatedDate(this.SliderControl.SelectionEnd); 
            }
        }
        #endregion

        /// <summary>
        /// Bounds and selection both start from the initial value. With a single DateTime such as
        /// Jan 5 as the initial value, the minimum and start are Jan 5 while the maximum and end
        /// are today, because only a range supplies an end.
        /// </summary>
        public override void CreateChild()
        {
            StiDateSelectionMode selectionMode = this.DatePickerElement.SelectionMode;

            StiWpfSliderDateControl slider = new StiWpfSliderDateControl(this.GetColorCollection(), this.DatePickerElement);
            slider.SelectionMode = selectionMode;
            slider.Minimum = GetInitialStartValue();
            slider.Maximum = GetInitialEndValue();

            slider.SelectionStart = GetInitialStartValue();
            slider.SelectionEnd = GetInitialEndValue();
            
            slider.HorizontalAlignment = HorizontalAlignment.Stretch;
            slider.VerticalAlignment = VerticalAlignment.Stretch;
            slider.Margin = new Thickness(0);

            this.Child = slider;

            // With a bound variable, the variable's type decides between Range and Single and
            // overrides the element's SelectionMode on the slider.
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) as StiVariable;

                slider.SelectionMode = Stimulsoft.Report.Range.IsRangeType(variable?.Type)
                    ? StiDateSelectionMode.Range
                    : StiDateSelectionMode.Single;
            }

            if (this.Element is IStiControlElement element)
            {
                var font = StiDashboardStyleHelper.GetFont(element);
                if (font != null)
                {
                    // Any exception while applying the font is swallowed, so the slider keeps the
                    // font properties set before the failure.
                    try
                    {
                        slider.FontFamily = new FontFamily(font.FontFamily.Name);
                        slider.FontSize = font.Size;
                        slider.FontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
                        slider.FontWeight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
                    }
                    catch
                    {
                    }
                }
            }

            slider.MouseEnter += (a, b) => { this.RefreshActionButtons(); };
            slider.MouseLeave += (a, b) => { this.RefreshActionButtons(); };
            

            this.Content = this.Child;
            // The change handlers are attached only after this point, so the assignments above do
            // not trigger them; the selected properties and filter are pushed once here
            // explicitly.
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();

            slider.SelectionStartChanged += new EventHandler(this.Slider_SelectionStartChanged);
            slider.SelectionEndChanged += new EventHandler(this.Slider_SelectionEndChanged);
        }

        /// <summary>
        /// LockRefresh, when requested, makes RefreshFilter return at once while start and end are
        /// reassigned. If reservedRange is still null, the selection is left as it is.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;
            if (lockRefresh)
                this.LockRefresh = true;

            if (this.reservedRange != null)
            {
                this.SliderControl.SelectionStart = this.reservedRange.FromDate;
                this.SliderControl.SelectionEnd = this.reservedRange.ToDate;
            }

            if (lockRefresh)
                this.LockRefresh = false;
            this.IsDefaultStateInit = false;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (this.SliderControl != null)
            {
                // A new delegate for the same method and target equals the subscribed one, so this
                // removes the earlier subscriptions.
                this.SliderControl.SelectionStartChanged -= new EventHandler(this.Slider_SelectionStartChanged);
                this.SliderControl.SelectionEndChanged -= new EventHandler(this.Slider_SelectionEndChanged);
            }
        }

        /// <summary>
        /// Reapplies the bound variable's value when it is no longer the same object seen at the
        /// last RefreshChild. oldVariableValue is not updated here.
        /// </summary>
        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            var val = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);

            if (
                this.isOldVariableValueSet &&
                StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement) &&
                this.oldVariableValue != val)
            {
                this.SetSelectionValue(val);
            }
        }

        /// <summary>
        /// Fills the selection from the bound variable when there is one, otherwise from the data
        /// or the initial range. Then it records the resulting selection as the default to restore.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.Child.Visibility = Visibility.Visible;

            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                var val = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);
                this.SetSelectionValue(val);

                oldVariableValue = val;
                isOldVariableValueSet = true;
            }
            else
            {
                this.RefreshSelectionValue(dataTable);
            }

            this.reservedRange = this.SliderControl.SelectionRange;
            this.IsFirstInitialized = true;
        }

        /// <summary>
        /// LockRefresh guards against re-entry while the variable, the filters and the viewer data
        /// are updated. The finally block clears it even on the early return when there is no value
        /// expression.
        /// </summary>
        protected override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                // With a bound variable the selection goes into the variable and no user filter is
                // written.
                var vv = StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) as StiVariable;

                if (vv != null)
                {
                    ApplyToVariable(vv);
                }
                else
                {
                    var valueMeterExpression = StiDatePickerHelper.GetValueMeterExpression(this.DatePickerElement);
                    if (valueMeterExpression == null)
                        return;

                    // Single mode produces one rule with the element's condition on the start
                    // date. Range mode produces a Between rule from the start string to the end
                    // string. For example, with Jan 1 to Mar 31 the rule is Between those two
                    // formatted dates.
                    if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
                    {
                        this.DatePickerElement.UserFilters = new StiDataFilterRule(
                            valueMeterExpression,
                            StiDatePickerHelper.GetCondition(this.DatePickerElement),
                            this.SelectionStartStr).ToList();
                    }
                    else
                    {
                        this.DatePickerElement.UserFilters = new StiDataFilterRule(
                            "",
                            valueMeterExpression,
                            StiDataFilterCondition.Between,
                            this.SelectionStartStr,
                            this.SelectionEndStr, true, false).ToList();
                    }
                }

                this.RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            this.DatePickerElement.UserFilters = new List<StiDataFilterRule>();
        }

        /// <summary>
        /// A variable of type DateTimeRange receives the whole selected range; any other type
        /// receives only the start date.
        /// </summary>
        private void ApplyToVariable(StiVariable variable)
        {
            var value = variable.Type == typeof(Report.DateTimeRange)
                ? (object)this.SliderControl.SelectionRange
                : this.SliderControl.SelectionStart;

            StiVariableHelper.SetVariableValue(this.DatePickerElement.Report, variable, value);
            
            // For variables initialised by value, the value object is also overwritten, and the
            // report's cached data is then cleaned by report key.
            if (variable.InitBy == StiVariableInitBy.Value)
                variable.ValueObject = value;

            StiCacheCleaner.Clean(this.DatePickerElement.Report.Key);
        }

        /// <summary>
        /// Uses the element's SelectionMode, not the slider's. In range mode the key and label are
        /// "start - end". SelectedIndex is -1 because the value does not come from a list item.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (this.DatePickerElement == null)
                return;
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                this.DatePickerElement.SelectedValue = this.SliderControl.SelectionStart;
                this.DatePickerElement.SelectedKey = SelectionStartStr;
                this.DatePickerElement.SelectedLabel = SelectionStartStr;
            }
            else
            {
                this.DatePickerElement.SelectedValue = this.SliderControl.SelectionRange;
                this.DatePickerElement.SelectedKey = SelectionStartStr + " - " + SelectionEndStr;
                this.DatePickerElement.SelectedLabel = SelectionStartStr + " - " + SelectionEndStr;
            }
            this.DatePickerElement.SelectedIndex = -1;
        }

        /// <summary>
        /// A range switches the slider to Range and a DateTime switches it to Single. Any other
        /// value, including null, changes nothing.
        /// </summary>
        private void SetSelectionValue(object valueObj)
        {
            var range = valueObj as DateTimeRange;
            if (range != null)
            {
                this.SliderControl.SelectionRange = range;

                this.SliderControl.SelectionMode = StiDateSelectionMode.Range;
            }
            else if (valueObj is DateTime)
            {
                var date = (DateTime)valueObj;

                this.SliderControl.SelectionStart = date;

                this.SliderControl.SelectionMode = StiDateSelectionMode.Single;
            }
        }

        /// <summary>
        /// A DateTime is returned as is, a range gives its FromDate, and anything else gives today.
        /// </summary>
        private DateTime GetInitialStartValue()
        {
            var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);
            if (valueObj is DateTime)
            {
                return (DateTime)valueObj;
            }

            var range = valueObj as DateTimeRange;
            if (range != null)
            {
                return range.FromDate;
            }

            return DateTime.Today;
        }

        /// <summary>
        /// Only a range supplies an end date; a single DateTime or any other value gives today.
        /// </summary>
        private DateTime GetInitialEndValue()
        {
            var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);

            var range = valueObj as DateTimeRange;
            if (range != null)
            {
                return range.ToDate;
            }

            return DateTime.Today;
        }

        private void Slider_SelectionStartChanged(object sender, EventArgs e)
        {
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }

        private void Slider_SelectionEndChanged(object sender, EventArgs e)
        {
            // In Single mode only the start date matters, so end changes trigger no update.
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single) 
                return;

            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }

        /// <summary>
        /// AutoRange and Single both take their bounds from the data, Range from
        /// InitialRangeSelection. Any other mode leaves the slider unchanged.
        /// </summary>
        private void RefreshSelectionValue(StiDataTable dataTable)
        {
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.AutoRange
                || this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                this.RefreshSelectionValueRangeAuto(dataTable);
            }
            else if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Range)
            {
                this.RefreshSelectionValueRangeManual();
            }
        }
        /// <summary>
        /// Reads the first column of each row and skips non-DateTime values. For example, the rows
        /// Mar 1, null and Jan 15 give a minimum of Jan 15 and a maximum of Mar 1, with the whole
        /// span selected. With no dates, the bounds and the reserved range stay unchanged.
        /// </summary>
        private void RefreshSelectionValueRangeAuto(StiDataTable dataTable)
        {
            var allValues = dataTable.Rows.Select(r => r[0])
                .Where(d => d is DateTime);

            if (allValues.Any())
            {
                this.SliderControl.Minimum = allValues.Where(d => d is DateTime).Cast<DateTime>().Min();
                this.SliderControl.Maximum = allValues.Where(d => d is DateTime).Cast<DateTime>().Max();

                this.SliderControl.SelectionStart = this.SliderControl.Minimum;
                this.SliderControl.SelectionEnd = this.SliderControl.Maximum;

                this.reservedRange = this.SliderControl.SelectionRange;
            }
        }



        /// <summary>
        /// The bounds equal the computed range, so the full slider span is selected and kept as the
        /// default.
        /// </summary>
        private void RefreshSelectionValueRangeManual()
        {
            StiDatePickerHelper.CalculateRangeFromInitial(
                    this.DatePickerElement.InitialRangeSelection,
                    out DateTime from,
                    out DateTime to);

            this.SliderControl.Minimum = from;
            this.SliderControl.Maximum = to;

            this.SliderControl.SelectionStart = from;
            this.SliderControl.SelectionEnd = to;
            this.reservedRange = this.SliderControl.SelectionRange;
        }
    }
}
