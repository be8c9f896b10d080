/*
 * Builds a WPF date-range picker: two StiCalendar instances, created in the constructor and placed
 * into the From and To presenters, hold the start and end of the range, and a list box offers
 * named preset periods. Picking a preset computes bounds from DateTime.Now and writes them through
 * SetRange into both calendars, then clears the selection. Any value change in either calendar is
 * forwarded as one DateChanged event, so callers listen to the control instead of the calendars
 * and read the range through SelectionStart and SelectionEnd.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Calendar;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.DatePicker
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class StiWpfRangleDateControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Holds the range start; created in the constructor, so SelectionStart only works after
        /// construction.
        /// </summary>
        private StiCalendar calendarFrom;
        /// <summary>
        /// Holds the range end; nothing here keeps it on or after the start.
        /// </summary>
        private StiCalendar calendarTo;
        #endregion

        #region Properties
        /// <summary>
        /// Each preset label is fetched from Loc on every read, and the selection handler matches
        /// items by comparing these same strings again.
        /// </summary>
        public static string LocDayTomorrow => Loc.Get("DatePickerRanges", "Tomorrow");
        public static string LocDayToday => Loc.Get("DatePickerRanges", "Today");
        public static string LocDayYesterday => Loc.Get("DatePickerRanges", "Yesterday");

        public static string LocWeekNext => Loc.Get("DatePickerRanges", "NextWeek");
        public static string LocWeekCurrent => Loc.Get("DatePickerRanges", "CurrentWeek");
        public static string LocWeekPrevious => Loc.Get("DatePickerRanges", "PreviousWeek");

        public static string LocMonthNext => Loc.Get("DatePickerRanges", "NextMonth");
        public static string LocMonthCurrent => Loc.Get("DatePickerRanges", "CurrentMonth");
        public static string LocMonthPrevious => Loc.Get("DatePickerRanges", "PreviousMonth");

        public static string LocQuarterNext => Loc.Get("DatePickerRanges", "NextQuarter");
        public static string LocQuarterCurrent => Loc.Get("DatePickerRanges", "CurrentQuarter");
        public static string LocQuarterPrevious => Loc.Get("DatePickerRanges", "PreviousQuarter");
        public static string LocQuarterFirst => Loc.Get("DatePickerRanges", "FirstQuarter");
        public static string LocQuarterSecond => Loc.Get("DatePickerRanges", "SecondQuarter");
        public static string LocQuarterThird => Loc.Get("DatePickerRanges", "ThirdQuarter");
        public static string LocQuarterFourth => Loc.Get("DatePickerRanges", "FourthQuarter");

        public static string LocYearNext => Loc.Get("DatePickerRanges", "NextYear");
        public static string LocYearCurrent => Loc.Get("DatePickerRanges", "CurrentYear");
        public static string LocYearPrevious => Loc.Get("DatePickerRanges", "PreviousYear");

        /// <summary>
        /// The to-date presets run from the start of the period up to the current moment, not to
        /// the period's end.
        /// </summary>
        public static string LocDateToWeek => Loc.Get("DatePickerRanges", "WeekToDate");
        public static string LocDateToMonth => Loc.Get("DatePickerRanges", "MonthToDate");
        public static string LocDateToQuarter => Loc.Get("DatePickerRanges", "QuarterToDate");
        public static string LocDateToYear => Loc.Get("DatePickerRanges", "YearToDate");

        public DateTime SelectionStart
        {
            // Reads straight from the From calendar, with no copy kept in this control.
            get { return calendarFrom.Value; }
            set { calendarFrom.Value = value; }
        }

        public DateTime SelectionEnd
        {
            // Reads straight from the To calendar; set it after SelectionStart when both change,
            // as SetRange does.
            get { return calendarTo.Value; }
            set { calendarTo.Value = value; }
        }

        /// <summary>
        /// Устанавливает начальное и конечное значение.
        /// </summary>
        /// <param name="start">Начальное значение.</param>
        /// <param name="end">Конечное значение.</param>
        private void SetRange(DateTime start, DateTime end)
        {
            // Start is assigned before end, so anything reacting to the From calendar's change
            // still sees the old end value.
            this.SelectionStart = start;
            this.SelectionEnd = end;
        }
        #endregion

        #region Events
        
        #region DateChanged
        /// <summary>
        /// Raised when either calendar's value changes; it carries no data, so handlers read
        /// SelectionStart and SelectionEnd.
        /// </summary>
        public event EventHandler DateChanged;

        private void InvokeDateChanged()
        {
            // The delegate is read once into a local, so the null check and the call use the same
            // value.
            var handler = this.DateChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #endregion

        /// <summary>
        /// The colour collection is handed to both calendars, so they share one look.
        /// </summary>
        public StiWpfRangleDateControl(StiControlColorCollection colors)
        {
            // Must run first: the presenters, labels, list box and border used below are set up by
            // it.
            this.InitializeComponent();

            this.calendarFrom = new StiCalendar(colors);
            // Each calendar's change is routed to its own handler, and both handlers end in
            // InvokeDateChanged.
            this.calendarFrom.ValueChanged += new EventHandler(this.CalendarFrom_ValueChanged);
            this.presenterFrom.Content = this.calendarFrom;

            this.calendarTo = new StiCalendar(colors);
            this.calendarTo.ValueChanged += new EventHandler(this.CalendarTo_ValueChanged);
            this.presenterTo.Content = this.calendarTo;

            // Добавляем в него готовые предопределенные значения
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDayTomorrow));
            // Item order sets what the user sees; separators group day, week, month, quarter,
            // year, fixed quarters and to-date entries, and only the text matters when an item is
            // chosen.
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDayToday));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDayYesterday));
            // Separators are not StiWpfPredefinedListBoxItem, so selecting one is ignored by the
            // selection handler.
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocWeekNext));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocWeekCurrent));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocWeekPrevious));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocMonthNext));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocMonthCurrent));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocMonthPrevious));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterNext));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterCurrent));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterPrevious));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocYearNext));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocYearCurrent));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocYearPrevious));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterFirst));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterSecond));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterThird));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocQuarterFourth));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxSeparator());
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDateToWeek));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDateToMonth));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDateToQuarter));
            this.listBoxPredefined.Items.Add(new StiWpfPredefinedListBoxItem(LocDateToYear));

            // Fills the From and To captions from the localization table.
            this.Localize();

            // Subscribed after the list is filled, so adding items cannot run the handler.
            this.listBoxPredefined.SelectionChanged += ListBoxPredefined_SelectionChanged;
            this.bd.MouseLeftButtonDown += this.Bd_MouseLeftButtonDown;
        }

        private void Localize()
        {
            this.labelFrom.Text = Loc.Get("PropertyMain", "From");
            this.labelTo.Text = Loc.Get("PropertyMain", "To");
        }

        #region Handlers
        private void Bd_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the press as handled stops this mouse-down from bubbling up to parent
            // elements.
            e.Handled = true;
        }

        /// <summary>
        /// Maps the selected preset's text to a date range by comparing it with the Loc properties;
        /// if two labels ever localized to the same text, the first matching branch wins.
        /// </summary>
        private void ListBoxPredefined_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.listBoxPredefined.SelectedItem as StiWpfPredefinedListBoxItem;
            // Null also covers separators and the deselection done at the end of this handler.
            if (item == null)
                return;
            // Items whose content is not a string set no range but are still deselected below.
            var text = item.Content as string;
            if (text == null)
                return;

            // Read once so both bounds come from the same moment; day presets keep its time of day
            // on both ends.
            var now = DateTime.Now;

            // Relative presets shift now first and then take the period bounds, e.g. on 31 January
            // AddMonths(1) gives the last day of February, so Next Month covers February; on 15
            // November AddMonths(3) gives 15 February, placing Next Quarter in the first quarter
            // of the following year.
            if (text == LocDayTomorrow)
                SetRange(now.AddDays(1), now.AddDays(1));
            else if (text == LocDayToday)
                SetRange(now, now);
            else if (text == LocDayYesterday)
                SetRange(now.AddDays(-1), now.AddDays(-1));
            else if (text == LocWeekNext)
                SetRange(now.AddDays(7).FirstDayOfWeek(), now.AddDays(7).LastDayOfWeek());
            else if (text == LocWeekCurrent)
                SetRange(now.FirstDayOfWeek(), now.LastDayOfWeek());
            else if (text == LocWeekPrevious)
                SetRange(now.AddDays(-7).FirstDayOfWeek(), now.AddDays(-7).LastDayOfWeek());

            else if (text == LocMonthNext)
                SetRange(now.AddMonths(1).FirstDayOfMonth(), now.AddMonths(1).LastDayOfMonth());
            else if (text == LocMonthCurrent)
                SetRange(now.FirstDayOfMonth(), now.LastDayOfMonth());
            else if (text == LocMonthPrevious)
                SetRange(now.AddMonths(-1).FirstDayOfMonth(), now.AddMonths(-1).LastDayOfMonth());

            else if (text == LocQuarterNext)
                SetRange(now.AddMonths(3).FirstDayOfQuarter(), now.AddMonths(3).LastDayOfQuarter());
            else if (text == LocQuarterCurrent)
                SetRange(now.FirstDayOfQuarter(), now.LastDayOfQuarter());
            else if (text == LocQuarterPrevious)
                SetRange(now.AddMonths(-3).FirstDayOfQuarter(), now.AddMonths(-3).LastDayOfQuarter());
            else if (text == LocQuarterFirst)
                SetRange(now.FirstDayOfFirthQuarter(), now.LastDayOfFirthQuarter());
            else if (text == LocQuarterSecond)
                SetRange(now.FirstDayOfSecondQuarter(), now.LastDayOfSecondQuarter());
            else if (text == LocQuarterThird)
                SetRange(now.FirstDayOfThirdQuarter(), now.LastDayOfThirdQuarter());
            else if (text == LocQuarterFourth)
                SetRange(now.FirstDayOfFourthQuarter(), now.LastDayOfFourthQuarter());
            
            else if (text == LocYearNext)
                SetRange(now.AddYears(1).FirstDayOfYear(), now.AddYears(1).LastDayOfYear());
            else if (text == LocYearCurrent)
                SetRange(now.FirstDayOfYear(), now.LastDayOfYear());
            else if (text == LocYearPrevious)
                SetRange(now.AddYears(-1).FirstDayOfYear(), now.AddYears(-1).LastDayOfYear());

            else if (text == LocDateToMonth)
                SetRange(now.FirstDayOfMonth(), now);
            else if (text == LocDateToQuarter)
                SetRange(now.FirstDayOfQuarter(), now);
            else if (text == LocDateToWeek)
                SetRange(now.FirstDayOfWeek(), now);
            else if (text == LocDateToYear)
                SetRange(now.FirstDayOfYear(), now);

            // Clearing the selection lets the same preset be chosen again, since SelectionChanged
            // fires only when the selection changes; the re-entry this causes returns early on the
            // null item.
            this.listBoxPredefined.SelectedItem = null;
        }
        #region CalendarTo
        private void CalendarTo_ValueChanged(object sender, EventArgs e)
        {
            // The event does not say which side changed.
            this.InvokeDateChanged();
        }
        #endregion

        #region CalendarFrom
        private void CalendarFrom_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the To handler, so both ends raise the same DateChanged.
            this.InvokeDateChanged();
        }
        #endregion

        #endregion
    }
}
