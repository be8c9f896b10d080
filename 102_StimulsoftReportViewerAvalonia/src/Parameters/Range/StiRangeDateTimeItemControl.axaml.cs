/*
 * Hosts a pair of pickers that edit a report variable's range value, either a date range or, for
 * any other variable type, a time-of-day range. The constructor loads the markup, fills the
 * drop-down with the variable's preset ranges and sets the pickers from the variable's current
 * value or its evaluated expression. Preset choices and direct edits both end up in the two
 * pickers, and Value reads them back into a new range object each time it is asked. Time spans are
 * shown by turning them into a date-time and read back as the time of day.
 */
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    /// <summary>
    /// Implements the range item contract so a parameter panel can read the edited range through
    /// Value.
    /// </summary>
    public class StiRangeDateTimeItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        /// <summary>
        /// True only when the variable's type is DateTimeRange; every other type takes the
        /// time-span branches.
        /// </summary>
        bool isDateTime;
        /// <summary>
        /// When set, the matching bound is returned as null by Value; the format setters clear it.
        /// </summary>
        bool isNotAssignedFrom;
        bool isNotAssignedTo;
        StiVariable variable;

        internal TextBlock labelFrom;
        internal StiDatePicker dateTimeFrom;
        internal TextBlock labelTo;
        internal StiDatePicker dateTimeTo;
        internal StiDropDownButton dropDownButton;

        /// <summary>
        /// Builds a new range from the pickers on each read; an empty picker yields the default
        /// DateTimeOffset rather than null.
        /// </summary>
        public object Value
        {
            get
            {
                if (isDateTime)
                {
                    DateTime? fromDate = null;
                    DateTime? toDate = null;
                        
                    if (!isNotAssignedFrom)
                    {
                        // Both branches keep only the date, so the lower bound always starts at
                        // midnight.
                        if (variable.DialogInfo.DateTimeType == StiDateTimeType.DateAndTime)
                            fromDate = dateTimeFrom.SelectedDate.GetValueOrDefault().Date;

                        else
                            fromDate = dateTimeFrom.SelectedDate.GetValueOrDefault().Date;
                    }

                    if (!isNotAssignedTo)
                    {
                        // For date-and-time variables the upper bound is stretched to the last
                        // tick of the chosen day, so picking day D gives D 23:59:59.9999999 and
                        // the whole day falls inside the range.
                        if (variable.DialogInfo.DateTimeType == StiDateTimeType.DateAndTime)
                        {
                            var value = dateTimeTo.SelectedDate.GetValueOrDefault().Date;
                            value = value.AddDays(1);

                            toDate = value.AddTicks(-1);
                        }
                        else
                            toDate = dateTimeTo.SelectedDate.GetValueOrDefault().Date;
                    }

                    return new DateTimeRange(fromDate, toDate);
                }

                // Time-span variables keep only the picker's time of day, so any day part set by
                // ConvertTimeSpanToDateTime is not read back.
                TimeSpan? fromTimeSpan = null;
                TimeSpan? toTimeSpan = null;

                if (!isNotAssignedFrom)
                    fromTimeSpan = dateTimeFrom.SelectedDate.GetValueOrDefault().TimeOfDay;

                if (!isNotAssignedTo)
                    toTimeSpan = dateTimeTo.SelectedDate.GetValueOrDefault().TimeOfDay;

                return new TimeSpanRange(fromTimeSpan, toTimeSpan);

            }
        }


        /// <summary>
        /// Converts the TimeSpan object to the DateTime object.
        /// </summary>
        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                var timeSpan = (TimeSpan) obj;
                return new DateTime(2000, 1, Math.Max(1, timeSpan.Days), Math.Min(23, Math.Max(0, timeSpan.Hours)),
                    Math.Min(59, Math.Max(0, timeSpan.Minutes)), Math.Min(59, Math.Max(0, timeSpan.Seconds)),
                    Math.Min(999, Math.Max(0, timeSpan.Milliseconds)));
            }
            return DateTime.Now;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Applies the variable's date-time display format to the lower picker for date ranges and
        /// marks the lower bound as assigned; runs at construction and on each selection change.
        /// </summary>
        private void SetCustomFormatFrom(StiVariable variable)
        {
            if (isDateTime)
            {
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimeFrom, variable.DialogInfo.DateTimeType, null);
            }
            isNotAssignedFrom = false;
        }

        private void SetCustomFormatTo(StiVariable variable)
        {
            if (isDateTime)
            {
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimeTo, variable.DialogInfo.DateTimeType, null);
            }
            isNotAssignedTo = false;
        }

        /// <summary>
        /// Must run after the named parts are looked up, since it writes to both labels.
        /// </summary>
        private void DoTheming()
        {
            labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Copies a preset range chosen from the drop-down into the pickers; for date ranges a
        /// bound that is not a DateTime leaves its picker unchanged.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                if (isDateTime)
                {
                    if (range.From is DateTime)
                    {
                        var from = (DateTime) range.From;
                        dateTimeFrom.SelectedDate = new DateTimeOffset(from);
                    }
                    if (range.To is DateTime)
                    {
                        var to = (DateTime) range.To;
                        dateTimeTo.SelectedDate = new DateTimeOffset(to);
                    }
                }
                else
                {
                    // Time-span presets always overwrite both pickers; a bound that is not a
                    // TimeSpan becomes the current time.
                    dateTimeFrom.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(range.From));
                    dateTimeTo.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(range.To));
                }
            }
        }

        private void DateTimeFrom_SelectedDateChanged(object sender, DatePickerSelectedValueChangedEventArgs e)
        {
            SetCustomFormatFrom(variable);
        }

        private void DateTimeTo_SelectedDateChanged(object sender, DatePickerSelectedValueChangedEventArgs e)
        {
            SetCustomFormatTo(variable);
        }
        #endregion

        /// <summary>
        /// Loads the markup and fetches the named parts; with no name scope every part field stays
        /// null and later constructor steps would fail on them.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                labelFrom = nameScope.Find<TextBlock>("labelFrom");
                dateTimeFrom = nameScope.Find<StiDatePicker>("dateTimeFrom");
                labelTo = nameScope.Find<TextBlock>("labelTo");
                dateTimeTo = nameScope.Find<StiDatePicker>("dateTimeTo");
                dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        /// <summary>
        /// Designer-friendly constructor that runs the full setup against an empty variable and
        /// report.
        /// </summary>
        public StiRangeDateTimeItemControl()
            : this(new StiVariable(), new StiReport()) { }

        public StiRangeDateTimeItemControl(StiVariable variable, StiReport report)
        {
            this.variable = variable;
            isDateTime = variable.Type == typeof(DateTimeRange);

            // Called with no arguments, this binds to the parameterless private overload rather
            // than the public one with an optional parameter; it must precede every step below
            // that touches the named parts.
            InitializeComponent();
            DoTheming();

            // The creator is wired to the drop-down before the preset list is set, so a chosen
            // preset reaches DropDownButton_ItemChanged.
            var dropDownCreator = StiRequestFromUserDropDownButtonCreator.Init(dropDownButton);
            dropDownCreator.ItemChanged += new StiRequestFromUserInfoValueEventHandlers(DropDownButton_ItemChanged);

            labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            var listRanges = new System.Collections.Generic.List<StiDialogInfoRange>();
            var dialogInfo = isDateTime 
                ? variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeRange), null, null) 
                : variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanRange), null, null);
            
            // Each dialog item is cast to the item type matching the branch, so items of another
            // kind would throw here.
            foreach (var item in dialogInfo)
            {
                StiDialogInfoRange dialogRange;
                if (isDateTime)
                {
                    var range2 = (StiDateTimeRangeDialogInfoItem)item;
                    dialogRange = new StiDialogInfoRange(range2.From, range2.To, range2.Value);
                }
                else
                {
                    var range2 = (StiTimeSpanRangeDialogInfoItem)item;
                    dialogRange = new StiDialogInfoRange(range2.From, range2.To, range2.Value);
                }
                listRanges.Add(dialogRange);
            }

            ((StiRequestFromUserDropDownButtonCreator) dropDownButton.Tag).SetListRanges(listRanges);

            SetCustomFormatFrom(variable);
            SetCustomFormatTo(variable);
            // The drop-down is shown only when the variable defines at least one preset range.
            dropDownButton.IsVisible = dropDownButton.IsVisible = listRanges.Count > 0;

            // With user values disallowed, the pickers are locked and presets are the only way to
            // change the range.
            if (!variable.DialogInfo.AllowUserValues)
            {
                dateTimeFrom.IsEnabled = false;
                dateTimeTo.IsEnabled = false;
            }

            var range = variable.ValueObject as Stimulsoft.Report.Range;

            if (range != null)
            {
                if (isDateTime)
                {
                    // A bound that is not a DateTime keeps whatever the picker already shows.
                    dateTimeFrom.SelectedDate = range.FromObject is DateTime ? new DateTimeOffset((DateTime)range.FromObject) : dateTimeFrom.SelectedDate;
                    dateTimeTo.SelectedDate = range.ToObject is DateTime ? new DateTimeOffset((DateTime)range.ToObject) : dateTimeTo.SelectedDate;
                }
                else
                {
                    dateTimeFrom.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(range.FromObject));
                    dateTimeTo.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(range.ToObject));
                }
            }
            else
            {
                var str = variable.ValueObject as string;
                // A string value holding this marker is only resolved when the variable is
                // initialised by expression. The report evaluates it, and the result must be a
                // range.
                if (!string.IsNullOrEmpty(str) && str.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    // Indexing the report by variable name yields the evaluated expression; a
                    // result that is not a Range leaves the pickers unchanged.
                    var rangeObj = report[variable.Name] as Stimulsoft.Report.Range;

                    if (rangeObj != null)
                    {
                        if (isDateTime)
                        {
                            // For date variables the result is cast to DateTimeRange to read its
                            // typed bounds.
                            dateTimeFrom.SelectedDate = new DateTimeOffset(((DateTimeRange)rangeObj).FromDate);
                            dateTimeTo.SelectedDate = new DateTimeOffset(((DateTimeRange)rangeObj).ToDate);
                        }
                        else
                        {
                            dateTimeFrom.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(rangeObj.FromObject));
                            dateTimeTo.SelectedDate = new DateTimeOffset(ConvertTimeSpanToDateTime(rangeObj.ToObject));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            labelFrom = this.FindNameScope()?.Find<TextBlock>("labelFrom");
            dateTimeFrom = this.FindNameScope()?.Find<StiDatePicker>("dateTimeFrom");
            labelTo = this.FindNameScope()?.Find<TextBlock>("labelTo");
            dateTimeTo = this.FindNameScope()?.Find<StiDatePicker>("dateTimeTo");
            dropDownButton = this.FindNameScope()?.Find<StiDropDownButton>("dropDownButton");
        }
    }
}
