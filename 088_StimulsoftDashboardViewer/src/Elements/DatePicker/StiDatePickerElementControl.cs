/*
 * Hosts a date-time picker that drives a dashboard date filter, either by writing a
 * StiDataFilterRule into the element's user filters or by assigning the selection to a report
 * variable. CreateChild builds the picker, publishes its initial selection to the element and
 * starts a filter refresh, and every DateChanged event repeats that publish-and-refresh pair.
 * RefreshChild sets the selection from the bound variable or from the data table and remembers it
 * in reservedStart and reservedEnd, which SetDefaultSelection restores. RefreshFilter holds
 * LockRefresh while it runs and returns at once when the flag is already set.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Data.Engine;

using Stimulsoft.Dashboard.Viewer.Controls.DatePicker;
using Stimulsoft.Dashboard.Components.DatePicker;

namespace Stimulsoft.Dashboard.Viewer.Elements.DatePicker
{
    [ToolboxItem(false)]
    public class StiDatePickerElementControl : StiFilterElementControl
    {
        #region Fields
        /// <summary>
        /// This is the selection captured by the last RefreshSelection path that set dates. While
        /// it is null, SetDefaultSelection leaves that end of the picker unchanged.
        /// </summary>
        private DateTime? reservedStart;
        private DateTime? reservedEnd;
        /// <summary>
        /// Holds the element's default value as seen by the last RefreshSelectionVariable.
        /// RefreshStatus re-applies the variable selection when the current default differs from
        /// it.
        /// </summary>
        private object oldVariableValue;
        /// <summary>
        /// Stays false until RefreshSelectionVariable has run once, so RefreshStatus does nothing
        /// before the first variable-based refresh.
        /// </summary>
        private bool isOldVariableValueSet = false;
        #endregion

        #region Methods
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Only updates raised by this control's own element recolour the picker, and only once
            // the child exists.
            if (sender == this.Element && this.DatePickerControl != null)
                this.DatePickerControl.Colors = this.GetColorCollection();
        }

        #endregion

        #region Properties
        /// <summary>
        /// This is null before CreateChild or when Child is not a StiDateTimePicker.
        /// </summary>
        private StiDateTimePicker DatePickerControl => this.Child as StiDateTimePicker;

        protected StiDatePickerElement DatePickerElement => this.Element as StiDatePickerElement;

        /// <summary>
        /// Both formatted strings read the live picker, so they can only be used after CreateChild
        /// has set Child.
        /// </summary>
        private string SelectionEndStr
        {
            get
            {
                return StiDatePickerHelper.GetFormatedDate(this.DatePickerControl.SelectionEnd);
            }
        }

        private string SelectionStartStr
        {
            get
            {
                return StiDatePickerHelper.GetFormatedDate(this.DatePickerControl.SelectionStart);
            }
        }
        #endregion

        #region Methods.Override
        public override void CreateChild()
        {
            #region Creating DatePicker control
            var datePickerControl = new StiDateTimePicker(this.DatePickerElement)
            {
                Colors = this.GetColorCollection(),
                SelectionMode = this.DatePickerElement.SelectionMode,
                IsTransparent = this.IsTransparent
            };

            this.Child = datePickerControl;

            // A bound variable overrides the element's SelectionMode: a range-typed variable
            // forces Range, and anything else forces Single.
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) as StiVariable;
                datePickerControl.SelectionMode = (variable?.Type).IsRangeType() ?
                    StiDateSelectionMode.Range :
                    StiDateSelectionMode.Single;
            }

            if (this.Element is IStiControlElement controlElement)
            {
                this.Child.Font = StiDashboardStyleHelper.GetFont(controlElement);
            }

            // The child is added and the element's selected value, key and label are published
            // before DateChanged is attached. The initial publish therefore comes only from this
            // call, not from the handler.
            this.Controls.Add(this.Child);
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();

            this.DatePickerControl.DateChanged += this.DatePickerControl_DateChanged;
            #endregion
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            // While LockRefresh is held, any RefreshFilter call made as the dates are restored
            // returns without filtering.
            if (lockRefresh)
                this.LockRefresh = true;

            if (this.reservedStart.HasValue)
                this.DatePickerControl.SelectionStart = this.reservedStart.Value;

            if (this.reservedEnd.HasValue)
                this.DatePickerControl.SelectionEnd = this.reservedEnd.Value;

            if (lockRefresh)
                this.LockRefresh = false;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();
            // Detaching the handler stops DateChanged events from the old picker from reaching
            // this control after disposal.
            if (this.DatePickerControl != null)
                this.DatePickerControl.DateChanged -= this.DatePickerControl_DateChanged;
        }

        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            // The variable is re-read only after a variable-based refresh has stored a baseline
            // and the element's default value no longer matches it.
            if (this.isOldVariableValueSet &&
                this.oldVariableValue != StiDatePickerHelper.GetDefaultValue(this.DatePickerElement))
            {
                this.RefreshSelectionVariable();
            }
        }

        public override void RefreshChild(Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            this.Child.Visible = true;

            // A bound variable takes priority over the data table when choosing the selection.
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this.DatePickerElement))
            {
                #region Refreshing selection variable
                this.RefreshSelectionVariable();
                #endregion
            }
            else
            {
                #region Refreshing selection value
                this.RefreshSelectionValue(dataTable);
                #endregion
            }

            this.IsFirstInitialized = true;
        }

        private void RefreshSelectionVariable()
        {
            var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) as StiVariable;
            // The range computed from InitialRangeSelection is used only for range-typed variables
            // whose initial source is Selection. Every other case takes the element's default
            // value.
            if ((variable?.Type).IsRangeType() && 
                this.DatePickerElement.InitialRangeSelectionSource == StiInitialDateRangeSelectionSource.Selection)
            {
                this.RefreshSelectionVariableRange();
            }
            else
            {
                this.RefreshSelectionVariableSingle();
            }

            // Records the baseline that RefreshStatus compares against on later status refreshes.
            this.oldVariableValue = StiDatePickerHelper.GetDefaultValue(this.DatePickerElement);
            this.isOldVariableValueSet = true;
        }

        private void RefreshSelectionVariableRange()
        {
            // The reserved dates are read back from the picker after assignment, so they match
            // what the picker actually holds.
            StiDatePickerHelper.CalculateRangeFromInitial(this.DatePickerElement.InitialRangeSelection, out var start, out var end);
            this.DatePickerControl.SelectionStart = start;
            this.DatePickerControl.SelectionEnd = end;
            this.reservedStart = this.DatePickerControl.SelectionStart;
            this.reservedEnd = this.DatePickerControl.SelectionEnd;
        }

        private void RefreshSelectionVariableSingle()
        {
            var defaultValue = StiDatePickerHelper.GetDefaultValue(this.DatePickerElement);
            // A null or non-date default matches neither branch and leaves the picker and the
            // reserved dates unchanged.
            if (defaultValue is DateTime ||  defaultValue is DateTime?)
            {
                this.DatePickerControl.SelectionStart = (DateTime)defaultValue;
                this.DatePickerControl.SelectionMode = StiDateSelectionMode.Single;
                this.reservedStart = this.DatePickerControl.SelectionStart;
                // Clearing reservedEnd makes SetDefaultSelection restore only the start date for a
                // single-date default.
                this.reservedEnd = null;
            }
            else if (defaultValue is DateTimeRange)
            {
                // On the range path both reserved dates are taken from the applied range, so a
                // reset restores it.
                this.DatePickerControl.SelectionRange = defaultValue as DateTimeRange;
                this.DatePickerControl.SelectionMode = StiDateSelectionMode.Range;
                this.reservedStart = this.DatePickerControl.SelectionStart;
                this.reservedEnd = this.DatePickerControl.SelectionEnd;
            }
        }

        private void RefreshSelectionValue(Data.Engine.StiDataTable dataTable)
        {
            // Single selection mode matches neither branch, so the picker keeps its current date
            // and the reserved dates are not updated.
            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.AutoRange)
            {
                RefreshSelectionValueRangeAuto(dataTable);
            }
            else if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Range)
            {
                RefreshSelectionValueRangeManual();
            }
        }

        private void RefreshSelectionValueRangeAuto(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            // Takes the first cell of each row and keeps only DateTime values. If no cell is a
            // DateTime, the picker and the reserved dates stay as they were.
            var dataColumn = dataTable.Rows.Select(r => r[0]).Where(d => d is DateTime);
            if (dataColumn.Any())
            {
                // The selection spans from the earliest to the latest date in that column. For
                // example, if three rows hold two dates and one text cell, only the two dates
                // count.
                this.DatePickerControl.SelectionStart = dataColumn.Where(d => d is DateTime).Cast<DateTime>().Min();
                this.DatePickerControl.SelectionEnd = dataColumn.Where(d => d is DateTime).Cast<DateTime>().Max();

                this.reservedStart = this.DatePickerControl.SelectionStart;
                this.reservedEnd = this.DatePickerControl.SelectionEnd;
            }
        }

        private void RefreshSelectionValueRangeManual()
        {
            StiDatePickerHelper.CalculateRangeFromInitial(this.DatePickerElement.InitialRangeSelection, out var start, out var end);
            this.DatePickerControl.SelectionStart = start;
            this.DatePickerControl.SelectionEnd = end;
            this.reservedStart = this.DatePickerControl.SelectionStart;
            this.reservedEnd = this.DatePickerControl.SelectionEnd;
        }

        public override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                // A bound StiVariable takes priority. Only without one is a data filter rule built
                // from the element's value meter expression.
                if (StiDatePickerHelper.GetVariableSpecifiedAsValue(this.DatePickerElement) is StiVariable variable)
                {
                    this.ApplyToVariable(variable);
                }
                else
                {
                    var valueExpr = StiDatePickerHelper.GetValueMeterExpression(this.DatePickerElement);
                    // Without a value expression nothing is filtered and the refresh calls below
                    // are skipped, but the finally block still releases LockRefresh.
                    if (valueExpr == null)
                        return;

                    // Single mode filters with the element's own condition against the start date.
                    // Every other mode builds a Between rule from the formatted start and end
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

                // Both refreshes run while LockRefresh is still set.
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
            this.DatePickerElement.UserFilters = new System.Collections.Generic.List<Data.Engine.StiDataFilterRule>();
        }

        private void ApplyToVariable(StiVariable variable)
        {
            // A DateTimeRange variable receives the whole picker range, and any other variable
            // type receives only the start date.
            var value = variable.Type == typeof(DateTimeRange) ? 
                        this.DatePickerControl.SelectionRange : 
                        (object)this.DatePickerControl.SelectionStart;

            StiVariableHelper.SetVariableValue(DatePickerElement.Report, variable, value);

            // Variables initialised by value also have ValueObject replaced. The report's cache is
            // then cleaned by its key.
            if (variable.InitBy == StiVariableInitBy.Value)
                variable.ValueObject = value;

            StiCacheCleaner.Clean(this.DatePickerElement.Report.Key);
        }

        private void UpdateSelectionProps()
        {
            if (this.DatePickerElement == null)
                return;

            // IsDefaultStateInit stays raised while the element's selection properties are written
            // and is lowered at the end.
            this.IsDefaultStateInit = true;

            if (this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                this.DatePickerElement.SelectedValue = this.DatePickerControl.SelectionStart;
                this.DatePickerElement.SelectedKey = this.SelectionStartStr;
                this.DatePickerElement.SelectedLabel = this.SelectionStartStr;
            }
            else
            {
                this.DatePickerElement.SelectedValue = new DateTimeRange(this.DatePickerControl.SelectionStart,
                                                                         this.DatePickerControl.SelectionEnd);
                // In non-single modes the key and label take the form "A - B", built from the two
                // formatted dates.
                this.DatePickerElement.SelectedKey = this.SelectionStartStr + " - " + this.SelectionEndStr;
                this.DatePickerElement.SelectedLabel = this.SelectionStartStr + " - " + this.SelectionEndStr;
            }

            // SelectedIndex is set to -1 for every date selection.
            this.DatePickerElement.SelectedIndex = -1;
            this.IsDefaultStateInit = false;
        }
        protected override void Dispose(bool disposing)
        {
            // The DateChanged handler is detached before base disposal, and only when disposing is
            // true.
            if (disposing)
                this.DisposeChild();

            base.Dispose(disposing);
        }
        #endregion

        #region Methods.Override.WinForms
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Child.Width = this.Width;
            this.Child.Top = (this.Height - this.Child.Height) / 2;
        }
        #endregion

        #region Handlers
        private void DatePickerControl_DateChanged(object sender, EventArgs e)
        {
            // Each date change republishes the selection to the element before a filter refresh is
            // started.
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }
        #endregion

        #region Constructors
        public StiDatePickerElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
