/*
 * Shows a pair of From/To pickers that let the user enter a date-time range or a time-of-day range
 * for a report variable, and turns them back into a range value. The constructor picks the mode
 * from the variable's type, sizes the control, loads preset ranges into the drop-down button,
 * applies picker formats, and then fills the pickers from the variable's current value or its
 * evaluated expression. Two flags, isNotAssignedFrom and isNotAssignedTo, record that a bound is
 * empty. The format helpers and the picker event handlers clear them, the constructor sets them
 * for null bounds, and the Value getter reads them to leave that bound null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.ComponentModel;
using System.Linq;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeDateTimeItemControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRangeDateTimeItemControl : UserControl, IStiRangeItemControl
    {
        #region IStiItemControl
        /// <summary>
        /// Builds a DateTimeRange in date mode and a TimeSpanRange in time mode. A bound whose
        /// not-assigned flag is set stays null.
        /// </summary>
        public object Value
        {
            get
            {
                DateTime? from = null, to = null;
                if (this.isDateTime)
                {
                    if (!this.isNotAssignedFrom)
                    {
                        // In Date mode the From bound is cut back to midnight. The To bound is
                        // pushed to the last tick of its day, so a To pick at 14:30 becomes
                        // 23:59:59.9999999 of that day and the whole day falls inside the range.
                        if (this.variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            from = this.dateTimeFrom.CurrentlySelectedDate.Date;
                        else
                            from = this.dateTimeFrom.CurrentlySelectedDate;
                    }

                    if (!this.isNotAssignedTo)
                    {
                        if (this.variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            to = this.dateTimeTo.CurrentlySelectedDate.Date.AddDays(1).AddTicks(-1);
                        else
                            to = this.dateTimeTo.CurrentlySelectedDate;
                    }

                    return new DateTimeRange(from, to);
                }
                else
                {
                    // Time mode keeps only the time of day of each picker. The date part the
                    // pickers carry is dropped.
                    TimeSpan? fromSpan = null, toSpan = null;
                    if (!this.isNotAssignedFrom)
                    {
                        fromSpan = this.dateTimeFrom.CurrentlySelectedDate.TimeOfDay;
                    }
                    if (!this.isNotAssignedTo)
                    {
                        toSpan = this.dateTimeTo.CurrentlySelectedDate.TimeOfDay;
                    }
                    return new TimeSpanRange(fromSpan, toSpan);
                }
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                return StiRequestFromUserType.RangeDateTime;
            }
        }
        #endregion

        #region Methods 
        /// <summary>
        /// Packs a TimeSpan into a DateTime with a fixed year and month so a picker can show it.
        /// The day is raised to at least 1 and each time part is clamped to its valid range, so
        /// 1.02:30:15 gives day 1 at 02:30:15 and a negative span gives day 1 at midnight. Anything
        /// that is not a TimeSpan, null included, yields the current time.
        /// </summary>
        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                var val = (TimeSpan)obj;
                return new DateTime(2000, 1, Math.Max(1, val.Days), Math.Min(23, Math.Max(0, val.Hours)), Math.Min(59, Math.Max(0, val.Minutes)), Math.Min(59, Math.Max(0, val.Seconds)), Math.Min(999, Math.Max(0, val.Milliseconds)));
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Applies the From picker's display format: the helper sets it from the variable's
        /// date-time type and mask in date mode, and time mode uses a plain time format. Clearing
        /// isNotAssignedFrom here means any call marks the From bound as assigned again.
        /// </summary>
        private void SetCustomFormatFrom(StiVariable variable)
        {
            if (this.isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimeFrom, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;

            this.isNotAssignedFrom = false;
        }

        /// <summary>
        /// Applies the To picker's format in the same way as SetCustomFormatFrom, and marks the To
        /// bound as assigned.
        /// </summary>
        private void SetCustomFormatTo(StiVariable variable)
        {
            if (this.isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimeTo, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;

            this.isNotAssignedTo = false;
        }

        /// <summary>
        /// Date mode casts the preset bounds straight to DateTime. Time mode uses a DateTime bound
        /// as is and converts any other bound through ConvertTimeSpanToDateTime.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                if (this.isDateTime)
                {
                    this.dateTimeFrom.CurrentlySelectedDate = (DateTime)range.From;
                    this.dateTimeTo.CurrentlySelectedDate = (DateTime)range.To;
                }
                else
                {
                    this.dateTimeFrom.CurrentlySelectedDate = range.From is DateTime ? (DateTime)range.From : this.ConvertTimeSpanToDateTime(range.From);
                    this.dateTimeTo.CurrentlySelectedDate = range.To is DateTime ? (DateTime)range.To : this.ConvertTimeSpanToDateTime(range.To);
                }
            }
        }
        #endregion

        /// <summary>
        /// The variable and the mode are stored before InitializeComponent, so any picker event
        /// raised from then on finds them set.
        /// </summary>
        public StiRangeDateTimeItemControl(Dictionary<string, object> DataColumnsVariables, StiVariable variable, StiReport report)
        {
            this.variable = variable;

            // Only a DateTimeRange variable gets date mode. Every other type is handled as a
            // TimeSpanRange with time pickers.
            this.isDateTime = variable.Type == typeof(DateTimeRange);

            InitializeComponent();

            #region Set Horizontal Alignment
            switch (report.ParameterAlignment)
            {
                case StiHorAlignment.Left:
                    dateTimeFrom.TextAlignment = TextAlignment.Left;
                    dateTimeTo.TextAlignment = TextAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    dateTimeFrom.TextAlignment = TextAlignment.Center;
                    dateTimeTo.TextAlignment = TextAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    dateTimeFrom.TextAlignment = TextAlignment.Right;
                    dateTimeTo.TextAlignment = TextAlignment.Right;
                    break;
            }
            #endregion

            // DateAndTime needs room for both parts, so the default width is 350 rather than 230.
            // A positive ParameterWidth on the report overrides either default.
            int defaultWidth = variable.DialogInfo.DateTimeType == StiDateTimeType.DateAndTime ? 350 : 230;
            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : defaultWidth;
            this.Height = 28;

            var creator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            creator.ItemChanged += this.DropDownButton_ItemChanged;

            List<StiDialogInfoRange> range = new List<StiDialogInfoRange>();
            // Rows from data columns take priority over the variable's own dialog items. Each row
            // is read as [from, label, to], and a bound that fails to parse falls back to the
            // current time.
            if (DataColumnsVariables != null && DataColumnsVariables.ContainsKey(variable.Name))
            {
                var listStrings = DataColumnsVariables[variable.Name] as List<string[]>;
                if (listStrings != null && listStrings.Count > 0)
                {
                    range = new List<StiDialogInfoRange>();
                    foreach (var values in listStrings)
                    {
                        DateTime valueFrom;
                        if (!DateTime.TryParse(values[0], out valueFrom))
                        {
                            valueFrom = DateTime.Now;
                        }

                        DateTime valueTo;
                        if (!DateTime.TryParse(values[2], out valueTo))
                        {
                            valueTo = DateTime.Now;
                        }

                        StiDialogInfoRange val = new StiDialogInfoRange(valueFrom, valueTo, values[1]);
                        range.Add(val);
                    }
                }
            }
            else
            {
                // Without data-column rows, the presets come from the variable's dialog items of
                // the matching range type, and each item is cast to that mode's item class.
                var listItems = this.isDateTime
                        ? variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeRange))
                        : variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanRange));

                foreach (var item in listItems)
                {
                    if (this.isDateTime)
                    {
                        var it = (StiDateTimeRangeDialogInfoItem)item;
                        range.Add(new StiDialogInfoRange(it.From, it.To, it.Value));
                    }
                    else
                    {
                        var it = (StiTimeSpanRangeDialogInfoItem)item;
                        range.Add(new StiDialogInfoRange(it.From, it.To, it.Value));
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListRanges(range);

            // Formats are applied before the value is loaded. The null-bound handling below must
            // come after this, because these calls reset both not-assigned flags to false.
            this.SetCustomFormatFrom(variable);
            this.SetCustomFormatTo(variable);

            // When the helper left a custom format string, the picker is switched to Custom so
            // that string is used.
            if (this.dateTimeFrom.CustomFormat != null)
            {
                this.dateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            }
            if (this.dateTimeTo.CustomFormat != null)
            {
                this.dateTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            }

            // The preset drop-down is hidden when no preset ranges were found.
            this.dropDownButton.Visibility = this.dropDownButton.Visibility = range.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            // When user values are not allowed, the pickers are disabled, so values can only come
            // from the drop-down presets.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.dateTimeFrom.IsEnabled = false;
                this.dateTimeTo.IsEnabled = false;
            }

            var valRange = variable.ValueObject as Stimulsoft.Report.Range;
            if (valRange != null)
            {
                if (this.isDateTime)
                {
                    // A bound that is not a DateTime leaves the picker's current date in place.
                    this.dateTimeFrom.CurrentlySelectedDate = valRange.FromObject is DateTime ? (DateTime)valRange.FromObject : this.dateTimeFrom.CurrentlySelectedDate;
                    this.dateTimeTo.CurrentlySelectedDate = valRange.ToObject is DateTime ? (DateTime)valRange.ToObject : this.dateTimeTo.CurrentlySelectedDate;
                }
                else
                {
                    this.dateTimeFrom.CurrentlySelectedDate = this.ConvertTimeSpanToDateTime(valRange.FromObject);
                    this.dateTimeTo.CurrentlySelectedDate = this.ConvertTimeSpanToDateTime(valRange.ToObject);
                }

                // A null bound is shown as blank through a single-space custom format and marked
                // not assigned. IsNullState false goes with not assigned here, matching the
                // IsNullStateChanged handlers.
                if (valRange.FromObject == null)
                {
                    this.dateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                    this.dateTimeFrom.CustomFormat = " ";
                    this.dateTimeFrom.ShowNullState = Visibility.Visible;
                    this.dateTimeFrom.IsNullState = false;
                    this.isNotAssignedFrom = true;
                }

                if (valRange.ToObject == null)
                {
                    this.dateTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                    this.dateTimeTo.CustomFormat = " ";
                    this.dateTimeTo.ShowNullState = Visibility.Visible;
                    this.dateTimeTo.IsNullState = false;
                    this.isNotAssignedTo = true;
                }
            }
            else
            {
                string valString = variable.ValueObject as string;
                // An expression-initialised value is not parsed from its text. The report
                // evaluates the variable, and its range result is used.
                if (!string.IsNullOrEmpty(valString) && valString.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    // The indexer's result is used only if it is a Range. In date mode it is read
                    // as a DateTimeRange.
                    var range1 = report[variable.Name] as Stimulsoft.Report.Range;
                    if (range1 != null)
                    {
                        if (this.isDateTime)
                        {
                            this.dateTimeFrom.CurrentlySelectedDate = ((DateTimeRange)range1).FromDate;
                            this.dateTimeTo.CurrentlySelectedDate = ((DateTimeRange)range1).ToDate;
                        }
                        else
                        {
                            this.dateTimeFrom.CurrentlySelectedDate = this.ConvertTimeSpanToDateTime(range1.FromObject);
                            this.dateTimeTo.CurrentlySelectedDate = this.ConvertTimeSpanToDateTime(range1.ToObject);
                        }
                    }
                }
            }

            //StiNewRequestFromUserDialogCreating
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            // Global handlers can change the final width through the event arguments.
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }

        /// <summary>
        /// Chosen once in the constructor. It decides the Value result type, the picker formats and
        /// how preset bounds are converted.
        /// </summary>
        private bool isDateTime;

        #region Nullable
        /// <summary>
        /// Indicates whether value is not assigned.
        /// </summary>
        private bool isNotAssignedFrom;

        /// <summary>
        /// Indicates whether value is not assigned.
        /// </summary>
        private bool isNotAssignedTo;
        #endregion

        /// <summary>
        /// Kept so the picker event handlers can re-apply formats after construction.
        /// </summary>
        private StiVariable variable;

        /// <summary>
        /// Picking a date re-applies the normal format, which replaces the blank single-space
        /// format and clears the From not-assigned flag.
        /// </summary>
        private void DateTimeFrom_SelectedDateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            this.SetCustomFormatFrom(this.variable);
        }

        private void DateTimeTo_SelectedDateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            this.SetCustomFormatTo(this.variable);
        }

        /// <summary>
        /// The From bound counts as not assigned exactly when the picker's IsNullState is false.
        /// Turning it on restores the normal format.
        /// </summary>
        private void DateTimeFrom_IsNullStateChanged(object sender, EventArgs e)
        {
            this.isNotAssignedFrom = !this.dateTimeFrom.IsNullState;

            if (this.dateTimeFrom.IsNullState)
            {
                this.SetCustomFormatFrom(this.variable);
            }
        }

        /// <summary>
        /// Mirrors the From handler for the To bound.
        /// </summary>
        private void DateTimeTo_IsNullStateChanged(object sender, EventArgs e)
        {
            this.isNotAssignedTo = !this.dateTimeTo.IsNullState;

            if (this.dateTimeTo.IsNullState)
            {
                this.SetCustomFormatTo(this.variable);
            }
        }
    }
}
