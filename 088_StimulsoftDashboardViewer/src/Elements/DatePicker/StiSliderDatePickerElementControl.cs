/*
 * Hosts a date slider that drives a dashboard date filter, either as a StiDataFilterRule in the
 * element's user filters or as the value of a bound report variable. CreateChild builds the slider
 * with bounds and selection taken from the element's initial value, publishes that selection and
 * starts a filter refresh. The start and end change events repeat that pair. RefreshChild
 * re-derives the selection, and for data-driven modes the bounds, from the variable or the data
 * table, then stores the result in reservedRange for SetDefaultSelection to restore. RefreshFilter
 * holds LockRefresh while it runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Engine;

using Stimulsoft.Dashboard.Viewer.Controls.DatePicker;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Elements.DatePicker
{
    [ToolboxItem(false)]
    public class StiSliderDatePickerElementControl : StiFilterElementControl
    {
        #region Fields
        /// <summary>
        /// Holds the slider range stored at the end of each RefreshChild. Until then it is null and
        /// SetDefaultSelection changes nothing.
        /// </summary>
        private DateTimeRange reservedRange;
        /// <summary>
        /// Holds the initial value last applied by RefreshChild. RefreshStatus compares against it,
        /// and only RefreshChild updates it.
        /// </summary>
        private object oldVariableValue;
        private bool isOldVariableValueSet = false;
        #endregion

        #region Methods
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.SliderControl != null)
                this.SliderControl.Colors = this.GetColorCollection();
        }
        #endregion

        #region Properties
        private StiSliderDateControl SliderControl => this.Child as StiSliderDateControl;

        protected StiDatePickerElement DatePickerElement => this.Element as StiDatePickerElement;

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

        #region Methods.Override
        public override void CreateChild()
        {
            var selectionMode = this.DatePickerElement.SelectionMode;
            // Minimum and SelectionStart share one initial date, and Maximum and SelectionEnd
            // share another. With no initial value, both are today and the slider collapses to a
            // single point until RefreshChild sets real bounds.
            var sliderDateControl = new StiSliderDateControl(this.GetColorCollection(), this.DatePickerElement)
            {
                SelectionMode = selectionMode,
                Minimum = this.GetInitialStartValue(),
                Maximum = this.GetInitialEndValue(),
                SelectionStart = this.GetInitialStartValue(),
                SelectionEnd = this.GetInitialEndValue(),
                Dock = DockStyle.Fill
            };

            this.Child = sliderDateControl;

            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) as StiVariable;
                // A bound variable overrides the element's mode: a range-typed variable forces
                // Range, and anything else forces Single.
                sliderDateControl.SelectionMode = (variable?.Type).IsRangeType() ?
                    StiDateSelectionMode.Range :
                    StiDateSelectionMode.Single;
            }

            if (this.Element is IStiControlElement controlElement)
            {
                this.Child.Font = StiDashboardStyleHelper.GetFont(controlElement);
            }

            this.Controls.Add(this.Child);
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();

            // The change handlers are attached only after the initial publish and refresh.
            sliderDateControl.SelectionStartChanged += this.Slider_SelectionStartChanged;
            sliderDateControl.SelectionEndChanged += this.Slider_SelectionEndChanged;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            // IsDefaultStateInit stays raised for the whole restore, and LockRefresh is also held
            // when requested.
            this.IsDefaultStateInit = true;

            if (lockRefresh)
                this.LockRefresh = true;

            if (this.reservedRange != null)
            {
                // The start is set before the end. In single mode the end handler ignores its
                // event.
                this.SliderControl.SelectionStart = this.reservedRange.FromDate;
                this.SliderControl.SelectionEnd = this.reservedRange.ToDate;
            }
            
            if (lockRefresh)
                this.LockRefresh = false;

            this.IsDefaultStateInit = false;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();
            if(this.SliderControl != null)
            {
                this.SliderControl.SelectionStartChanged -= this.Slider_SelectionStartChanged;
                this.SliderControl.SelectionEndChanged -= this.Slider_SelectionEndChanged;
            }
        }

        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            // A changed initial value is re-applied on every status refresh until the next
            // RefreshChild, because SetSelectionValue does not update the baseline.
            var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);

            if (this.isOldVariableValueSet &&
                StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement) &&
                this.oldVariableValue != valueObj)
            {
                this.SetSelectionValue(valueObj);
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.Child.Visible = true;

            // A bound variable sets only the selection and mode. The bounds are left as they are.
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);

                this.SetSelectionValue(valueObj);
                this.oldVariableValue = valueObj;
                this.isOldVariableValueSet = true;
            }
            else
            {
                this.RefreshSelectionValue(dataTable);
            }

            // The range is captured after either path, so the restore point is whatever the slider
            // holds now, even when neither path changed it.
            this.reservedRange = this.SliderControl.SelectionRange;

            this.IsFirstInitialized = true;
        }

        public override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                // A bound StiVariable takes priority. Otherwise a filter rule is built from the
                // value meter expression, and a null expression skips the refresh.
                if (StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) is StiVariable variable)
                {
                    this.ApplyToVariable(variable);
                }
                else
                {
                    var valueExpr = StiDatePickerHelper.GetValueMeterExpression(this.DatePickerElement);
                    if (valueExpr == null)
                        return;

                    // Single mode filters with the element's condition against the start date.
                    // Every other mode uses a Between rule spanning the formatted start and end
                    // dates.
                    if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
                        this.DatePickerElement.UserFilters = new StiDataFilterRule(valueExpr, 
                                                                                   StiDatePickerHelper.GetCondition(this.DatePickerElement),
                                                                                   this.SelectionStartStr).ToList();
                    else
                        this.DatePickerElement.UserFilters = new StiDataFilterRule("",
                                                                                   valueExpr,
                                                                                   Data.Engine.StiDataFilterCondition.Between,
                                                                                   this.SelectionStartStr,
                                                                                   this.SelectionEndStr,
                                                                                   true,
                                                                                   false).ToList();
                }

                // Only the viewer data is refreshed here, and it runs while LockRefresh is still
                // held.
                this.RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        public override void ResetFilter()
        {
            this.DatePickerElement.UserFilters = new System.Collections.Generic.List<Data.Engine.StiDataFilterRule>();
        }

        private void ApplyToVariable(StiVariable variable)
        {
            // A DateTimeRange variable receives the slider's range, and any other variable type
            // receives only the start date.
            var value = variable.Type == typeof(DateTimeRange) ?
                        this.SliderControl.SelectionRange : 
                        (object)this.SliderControl.SelectionStart;

            StiVariableHelper.SetVariableValue(DatePickerElement.Report, variable, value);

            // Variables initialised by value also have ValueObject replaced. The report cache is
            // then cleaned by its key.
            if (variable.InitBy == StiVariableInitBy.Value)
                variable.ValueObject = value;

            StiCacheCleaner.Clean(this.DatePickerElement.Report.Key);
        }

        private void UpdateSelectionProps()
        {
            if (this.DatePickerElement == null)
                return;

            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                this.DatePickerElement.SelectedValue = this.SliderControl.SelectionStart;
                this.DatePickerElement.SelectedKey = this.SelectionStartStr;
                this.DatePickerElement.SelectedLabel = this.SelectionStartStr;
            }
            else
            {
                // In non-single modes the element's selected value is the slider's range, and the
                // key and label take the form "A - B".
                this.DatePickerElement.SelectedValue = this.SliderControl.SelectionRange;
                this.DatePickerElement.SelectedKey = this.SelectionStartStr + " - " + this.SelectionEndStr;
                this.DatePickerElement.SelectedLabel = this.SelectionStartStr + " - " + this.SelectionEndStr;
            }

            this.DatePickerElement.SelectedIndex = -1;
        }

        private void SetSelectionValue(object valueObj)
        {
            // A range switches the slider to Range mode and a single date switches it to Single.
            // Any other value, including null, leaves the slider as it was.
            if (valueObj is DateTimeRange range)
            {
                this.SliderControl.SelectionRange = range;
                this.SliderControl.SelectionMode = StiDateSelectionMode.Range;
            }
            else if (valueObj is DateTime dateTimeValue)
            {
                this.SliderControl.SelectionStart = dateTimeValue;
                this.SliderControl.SelectionMode = StiDateSelectionMode.Single;
            }
        }

        /// <summary>
        /// The start comes from a single date or from the range's FromDate, and otherwise falls
        /// back to today.
        /// </summary>
        private DateTime GetInitialStartValue()
        {
            var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);

            if (valueObj is DateTime dateTimeValue)
                return dateTimeValue;
            if (valueObj is DateTimeRange rangeValue)
                return rangeValue.FromDate;

            return DateTime.Today;
        }

        /// <summary>
        /// Only a range supplies an end. For a single initial date, Maximum becomes today while
        /// Minimum is that date.
        /// </summary>
        private DateTime GetInitialEndValue()
        {
            var valueObj = StiDatePickerHelper.GetInitialValue(this.DatePickerElement);
            if (valueObj is DateTimeRange rangeValue)
                return rangeValue.ToDate;

            return DateTime.Today;
        }
        #endregion

        #region Handlers
        private void Slider_SelectionStartChanged(object sender, EventArgs e)
        {
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }

        private void Slider_SelectionEndChanged(object sender, EventArgs e)
        {
            // In single mode only the start drives the selection, so end changes are ignored.
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
                return;
            
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }
        #endregion

        private void RefreshSelectionValue(StiDataTable dataTable)
        {
            // Single mode is handled like AutoRange, so its slider bounds also come from the data.
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.AutoRange || 
                this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                RefreshSelectionValueRangeAuto(dataTable);
            }
            else if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Range)
            {
                RefreshSelectionValueRangeManual();
            }
        }

        private void RefreshSelectionValueRangeAuto(StiDataTable dataTable)
        {
            // Bounds are set to the earliest and latest DateTime in the first column, and the
            // selection is reset to that full span. If no cell is a DateTime, the bounds,
            // selection and reservedRange are unchanged.
            var dataColumn = dataTable.Rows.Select(r => r[0]).Where(d => d is DateTime);
            if (dataColumn.Any())
            {
                this.SliderControl.Minimum = dataColumn.Where(d => d is DateTime).Cast<DateTime>().Min();
                this.SliderControl.Maximum = dataColumn.Where(d => d is DateTime).Cast<DateTime>().Max();

                this.SliderControl.SelectionStart = this.SliderControl.Minimum;
                this.SliderControl.SelectionEnd = this.SliderControl.Maximum;

                this.reservedRange = this.SliderControl.SelectionRange;
            }
        }

        private void RefreshSelectionValueRangeManual()
        {
            StiDatePickerHelper.CalculateRangeFromInitial(this.DatePickerElement.InitialRangeSelection, out var start, out var end);
            // In manual range mode the computed initial range becomes both the slider's bounds and
            // its selection, so the selection can only be narrowed within it.
            this.SliderControl.Minimum = start;
            this.SliderControl.Maximum = end;

            this.SliderControl.SelectionStart = start;
            this.SliderControl.SelectionEnd = end;
            this.reservedRange = this.SliderControl.SelectionRange;
        }

        #region Constructors
        public StiSliderDatePickerElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
