/*
 * Hosts a date picker inside a WPF dashboard viewer and turns the picked date or range into a
 * filter. CreateChild builds the picker, and RefreshChild seeds its selection from a bound
 * variable, the data's date span or an initial range, and stores that selection as the default.
 * When the user changes a date, the handler starts a filter refresh and copies the selection into
 * the element's Selected* properties. RefreshFilter then either writes the value into the bound
 * variable or replaces the element's user filters on the value column.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.DatePicker
{
    public class StiWpfDatePickerElementControl : StiWpfFilterElementControl
    {
        /// <summary>
        /// While true, DateChanged is ignored, so dates set by RefreshChild start no filter
        /// refresh.
        /// </summary>
        private bool lockChanges;
        /// <summary>
        /// Selection computed in RefreshChild and kept so SetDefaultSelection can restore it; null
        /// leaves that end of the control's selection unchanged.
        /// </summary>
        private DateTime? reservedStart;
        private DateTime? reservedEnd;

        /// <summary>
        /// Reapplies theme colors only when the update concerns this element and the picker already
        /// exists.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && DatePickerControl != null)
                DatePickerControl.UpdateTheme(GetColorCollection());
        }

        #region Properties

        /// <summary>
        /// Null before CreateChild assigns Child, or when Child is some other control type.
        /// </summary>
        private StiWpfDatePicker DatePickerControl => Child as StiWpfDatePicker;

        protected StiDatePickerElement DatePickerElement => Element as StiDatePickerElement;

        private string SelectionEndStr => StiDatePickerHelper.GetFormatedDate(DatePickerControl.SelectionEnd);

        /// <summary>
        /// The same formatted text is used for filter values and for the selected key and label.
        /// </summary>
        private string SelectionStartStr => StiDatePickerHelper.GetFormatedDate(DatePickerControl.SelectionStart);
        #endregion

        /// <summary>
        /// The horizontal inset is the larger corner radius on each side, less 5 when that radius
        /// is positive. For example, radii of 12 and 8 on the left give a left margin of 7.
        /// </summary>
        private Thickness GetMargin()
        {
            double left = Math.Max(DatePickerElement.CornerRadius.BottomLeft, DatePickerElement.CornerRadius.TopLeft);
            double right = Math.Max(DatePickerElement.CornerRadius.BottomRight, DatePickerElement.CornerRadius.TopRight);

            if (left > 0)
                left -= 5;
            if (right > 0)
                right -= 5;

            return new Thickness(left, 0d, right, 0d);
        }

        public override void CreateChild()
        {
            var container = new StiWpfDatePicker(GetColorCollection(), DatePickerElement.SelectionMode)
            {
                Margin = GetMargin(),
                TextFormat = DatePickerElement.TextFormat
            };
            // Child must be assigned before the font lines, because DatePickerControl reads it.
            Child = container;

            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(DatePickerElement))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(DatePickerElement) as StiVariable;
            }

            if (Element is IStiControlElement)
            {
                DatePickerControl.FontFamily = new FontFamily((Element as IStiFont).Font.Name);
                // The element's font size is scaled by 1.4, so a size of 10 becomes 14.
                DatePickerControl.FontSize = (Element as IStiFont).Font.Size * 1.4;
            }

            Content = Child;

            StartRefreshingFilter();

            // The element's selection properties are filled before the handler is attached, so
            // this initial setup does not raise the handler's work.
            UpdateSelectionProps();

            DatePickerControl.DateChanged += DatePickerControlDateChanged;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                LockRefresh = true;
            // Restores the range computed in RefreshChild. RefreshFilter returns at once while
            // LockRefresh is set.
            if (reservedStart.HasValue)
                DatePickerControl.SelectionStart = reservedStart.Value;
            if (reservedEnd.HasValue)
                DatePickerControl.SelectionEnd = reservedEnd.Value;
            if (lockRefresh)
                LockRefresh = false;
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            Child.Visibility = Visibility.Visible;

            // Every selection below is set while the change handler is muted. Modes other than
            // variable-bound, AutoRange and Range leave the selection as it was.
            lockChanges = true;

            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(DatePickerElement))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(DatePickerElement) as StiVariable;

                // A range-typed variable whose initial source is DateRange gets a computed start
                // and end. Any other variable takes its default value.
                if (Stimulsoft.Report.Range.IsRangeType(variable?.Type) && DatePickerElement.InitialRangeSelectionSource == StiInitialDateRangeSelectionSource.DateRange)
                {
                    DateTime start;
                    DateTime end;
                    StiDatePickerHelper.CalculateRangeFromInitial(DatePickerElement.InitialRangeSelection, out start, out end);

                    DatePickerControl.SelectionStart = start;
                    DatePickerControl.SelectionEnd = end;

                    reservedStart = DatePickerControl.SelectionStart;
                    reservedEnd = DatePickerControl.SelectionEnd;
                }
                else
                {
                    object value = StiDatePickerHelper.GetDefaultValue(DatePickerElement);

                    // A boxed DateTime? arrives as either a DateTime or null, so only a non-null
                    // date gets here. The reserved end is cleared so that no stale end is restored
                    // later.
                    if ((value is DateTime) || (value is DateTime?))
                    {
                        DatePickerControl.SelectionStart = (DateTime)value;
                        reservedStart = DatePickerControl.SelectionStart;
                        reservedEnd = null;
                    }
                    else if (value is DateTimeRange)
                    {
                    }
                }
            }
            else if (DatePickerElement.SelectionMode == StiDateSelectionMode.AutoRange)
            {
                // Only DateTime cells in the first column count. If there are none, the selection
                // and the reserved values keep their earlier state.
                var dates = dataTable.Rows.Select(r => r[0])
                                         .Where(d => d is DateTime);
                if (dates.Any())
                {
                    DatePickerControl.SelectionStart = dates.Where(d => d is DateTime).Cast<DateTime>().Min();
                    DatePickerControl.SelectionEnd = dates.Where(d => d is DateTime).Cast<DateTime>().Max();

                    reservedStart = DatePickerControl.SelectionStart;
                    reservedEnd = DatePickerControl.SelectionEnd;
                }
            }
            else if (DatePickerElement.SelectionMode == StiDateSelectionMode.Range)
            {
                DateTime start;
                DateTime end;
                StiDatePickerHelper.CalculateRangeFromInitial(DatePickerElement.InitialRangeSelection, out start, out end);
                DatePickerControl.SelectionStart = start;
                DatePickerControl.SelectionEnd = end;

                reservedStart = DatePickerControl.SelectionStart;
                reservedEnd = DatePickerControl.SelectionEnd;
            }

            lockChanges = false;

            IsFirstInitialized = true;
        }

        protected override void RefreshFilter()
        {
            // The guard stops re-entry. The finally block clears the flag even when the method
            // returns early or throws.
            if (LockRefresh)
                return;
            try
            {
                LockRefresh = true;
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(DatePickerElement) as StiVariable;

                if (variable != null)
                    ApplyToVariable(variable);

                else
                {
                    string dataColumnName = StiDatePickerHelper.GetValueMeterExpression(DatePickerElement);
                    // Without a value column nothing is filtered, and the viewer data is not
                    // refreshed.
                    if (dataColumnName == null) return;

                    // Single mode makes one rule with the helper's condition and the start date.
                    // Every other mode makes a Between rule from the start to the end.
                    if (DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
                        DatePickerElement.UserFilters =
                            new StiDataFilterRule(dataColumnName, StiDatePickerHelper.GetCondition(DatePickerElement), SelectionStartStr).ToList();
                    else
                        DatePickerElement.UserFilters =
                            new StiDataFilterRule
                                (
                                    "",
                                    dataColumnName,
                                    StiDataFilterCondition.Between,
                                    SelectionStartStr,
                                    SelectionEndStr,
                                    true,
                                    false
                                ).ToList();

                }

                RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            DatePickerElement.UserFilters = new System.Collections.Generic.List<StiDataFilterRule>();
        }

        private void ApplyToVariable(StiVariable variable)
        {
            object value = null;

            // A variable whose type is not DateTimeRange receives only the start date. A
            // DateTimeRange variable receives both ends.
            if (variable.Type != typeof(DateTimeRange))
                value = DatePickerControl.SelectionStart;
            else
                value = new DateTimeRange(DatePickerControl.SelectionStart, DatePickerControl.SelectionEnd);

            StiVariableHelper.SetVariableValue(DatePickerElement.Report, variable, value);

            // A variable initialized by value also gets ValueObject set, so it holds the new date
            // as well as the value set through the report.
            if (variable.InitBy == StiVariableInitBy.Value)
            {
                variable.ValueObject = value;
            }

            // Clears the cache entries tied to this report's key.
            StiCacheCleaner.Clean(DatePickerElement.Report.Key);
        }

        private void UpdateSelectionProps()
        {
            if (DatePickerElement == null)
                return;

            if (DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                DatePickerElement.SelectedValue = DatePickerControl.SelectionStart;
                DatePickerElement.SelectedKey = SelectionStartStr;
                DatePickerElement.SelectedLabel = SelectionStartStr;
            }
            else
            {
                DatePickerElement.SelectedValue = new DateTimeRange(DatePickerControl.SelectionStart, DatePickerControl.SelectionEnd);
                // The key and label for a range join the two formatted dates with " - ".
                DatePickerElement.SelectedKey = SelectionStartStr + " - " + SelectionEndStr;
                DatePickerElement.SelectedLabel = SelectionStartStr + " - " + SelectionEndStr;
            }
            // -1 is used because a date selection has no item index.
            DatePickerElement.SelectedIndex = -1;
        }

        private void DatePickerControlDateChanged(object sender, EventArgs e)
        {
            if (lockChanges)
                return;
            // The filter refresh starts first, and then the element's selection properties are
            // brought in line with the picker.
            StartRefreshingFilter();
            UpdateSelectionProps();
        }

        #region Ctor
        /// <summary>
        /// Only hands the viewer and element to the base class; this class adds no setup of its own
        /// here.
        /// </summary>
        public StiWpfDatePickerElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
