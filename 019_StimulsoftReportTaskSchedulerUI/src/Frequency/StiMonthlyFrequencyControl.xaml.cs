/*
 * Edits the monthly part of a task schedule in a WPF panel, where runs are chosen either by
 * numbered days of the month (1 to 31 plus a last-day box) or by weekdays within chosen weeks of
 * the month, and in both cases by months of the year. The Data* properties translate each group of
 * check boxes to and from a flags value or a StiDataRunAtDay, and each group's summary text is
 * shown on its button. A single check-box change refreshes that summary, while the bulk setters
 * and All/None buttons raise lockUpdate, change many boxes, then refresh once. GetTrigger turns
 * the current state into a trigger for the mode radioButtonDay selects, and ApplyData copies every
 * group into a StiTaskSchedulerItem. The constructor must wire all boxes before the first
 * summaries are built.
 */
using Stimulsoft.Report.TaskScheduler.Core.Trigger;
using Stimulsoft.Report.TaskScheduler.SaveLoad;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.TaskScheduler.UI.Frequency
{
    /// <summary>
    /// Interaction logic for StiMonthlyFrequencyControl.xaml
    /// </summary>
    public partial class StiMonthlyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Fields
        /// <summary>
        /// Owning settings control, kept from the constructor.
        /// </summary>
        private StiSettingsShedulerControl settingsShedulerControl;

        /// <summary>
        /// Day boxes keyed by the number also stored in their Tag: 1 to 31 for numbered days and 99
        /// for checkBoxLastDay. InitRunAtDays fills it once, and DataRunAtDay and the All/None day
        /// buttons reach the day boxes only through this map.
        /// </summary>
        private Dictionary<int, Report.Wpf.ControlsV2.StiCheckBox> daysCache = new Dictionary<int, Report.Wpf.ControlsV2.StiCheckBox>();

        /// <summary>
        /// While true, the CheckedChanged handlers skip their summary refresh, so a bulk change
        /// rebuilds the button text once at the end instead of once per box. Every place that sets
        /// it back to false then calls the matching Update*String method itself.
        /// </summary>
        private bool lockUpdate = false;
        #endregion

        #region Properties
        /// <summary>
        /// Converts between the 32 day boxes and a StiDataRunAtDay.
        /// </summary>
        public StiDataRunAtDay DataRunAtDay
        {
            get
            {
                // A new object is built on each read, so callers may change it without touching
                // the boxes.
                StiDataRunAtDay data = new StiDataRunAtDay();
                foreach (KeyValuePair<int, Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox> pair in this.daysCache)
                {
                    // IsChecked is a nullable bool, so an indeterminate box counts as unchecked;
                    // key 99 sets the flag and every other key goes into Days, which therefore
                    // only holds 1 to 31.
                    if (pair.Value.IsChecked == true)
                        if (pair.Key == 99) data.RunOnLastDayOfMonth = true; else data.Days.Add(pair.Key);
                }
                return data;
            }
            set
            {
                this.lockUpdate = true;
                // Clearing every cached box first, the last-day box included, makes the result
                // depend only on value and not on the previous state.
                foreach (Report.Wpf.ControlsV2.StiCheckBox checkBox in this.daysCache.Values) checkBox.IsChecked = false;
                if (value.RunOnLastDayOfMonth) this.checkBoxLastDay.IsChecked = true;
                // Each entry must be a key of daysCache (1 to 31, or 99); any other number makes
                // the dictionary indexer throw KeyNotFoundException.
                foreach (int day in value.Days)
                    this.daysCache[day].IsChecked = true;
                this.lockUpdate = false;
                // One refresh after all boxes are set, since the per-box handler was silenced by
                // lockUpdate.
                this.UpdateDataRunAtDayString();
            }
        }

        /// <summary>
        /// Maps the five week-of-month boxes to StiWhichWeek flags; nothing checked reads as
        /// StiWhichWeek.None.
        /// </summary>
        public StiWhichWeek DataNumberOfDays
        {
            get
            {
                StiWhichWeek data = StiWhichWeek.None;
                // Flags are ORed one per checked box, so First and Last checked give FirstWeek |
                // LastWeek.
                if (this.checkBoxFirst.IsChecked == true) data |= StiWhichWeek.FirstWeek;
                if (this.checkBoxSecond.IsChecked == true) data |= StiWhichWeek.SecondWeek;
                if (this.checkBoxThird.IsChecked == true) data |= StiWhichWeek.ThirdWeek;
                if (this.checkBoxFourth.IsChecked == true) data |= StiWhichWeek.FourthWeek;
                if (this.checkBoxLast.IsChecked == true) data |= StiWhichWeek.LastWeek;
                return data;
            }
            // No lockUpdate is taken here, so each box whose state actually changes raises
            // CheckBoxNumberOfDays_CheckedChanged and refreshes the summary by itself.
            set
            {
                // Masking with one flag and comparing with 0 tests that single flag regardless of
                // the others set in value.
                this.checkBoxFirst.IsChecked = (value & StiWhichWeek.FirstWeek) > 0;
                this.checkBoxSecond.IsChecked = (value & StiWhichWeek.SecondWeek) > 0;
                this.checkBoxThird.IsChecked = (value & StiWhichWeek.ThirdWeek) > 0;
                this.checkBoxFourth.IsChecked = (value & StiWhichWeek.FourthWeek) > 0;
                this.checkBoxLast.IsChecked = (value & StiWhichWeek.LastWeek) > 0;
            }
        }

        /// <summary>
        /// Maps the seven weekday boxes to StiDaysOfTheWeek flags in the same way.
        /// </summary>
        public StiDaysOfTheWeek DataDaysOfWeek
        {
            get
            {
                StiDaysOfTheWeek data = StiDaysOfTheWeek.None;
                if (this.checkBoxMonday.IsChecked == true) data |= StiDaysOfTheWeek.Monday;
                if (this.checkBoxTuesday.IsChecked == true) data |= StiDaysOfTheWeek.Tuesday;
                if (this.checkBoxWednesday.IsChecked == true) data |= StiDaysOfTheWeek.Wednesday;
                if (this.checkBoxThursday.IsChecked == true) data |= StiDaysOfTheWeek.Thursday;
                if (this.checkBoxFriday.IsChecked == true) data |= StiDaysOfTheWeek.Friday;
                if (this.checkBoxSaturday.IsChecked == true) data |= StiDaysOfTheWeek.Saturday;
                if (this.checkBoxSunday.IsChecked == true) data |= StiDaysOfTheWeek.Sunday;
                return data;
            }
            set
            {
                // The lock keeps the seven assignments from refreshing the summary seven times;
                // one refresh follows at the end.
                this.lockUpdate = true;
                this.checkBoxMonday.IsChecked = (value & StiDaysOfTheWeek.Monday) > 0;
                this.checkBoxTuesday.IsChecked = (value & StiDaysOfTheWeek.Tuesday) > 0;
                this.checkBoxWednesday.IsChecked = (value & StiDaysOfTheWeek.Wednesday) > 0;
                this.checkBoxThursday.IsChecked = (value & StiDaysOfTheWeek.Thursday) > 0;
                this.checkBoxFriday.IsChecked = (value & StiDaysOfTheWeek.Friday) > 0;
                this.checkBoxSaturday.IsChecked = (value & StiDaysOfTheWeek.Saturday) > 0;
                this.checkBoxSunday.IsChecked = (value & StiDaysOfTheWeek.Sunday) > 0;
                this.lockUpdate = false;
                this.UpdateDataDaysOfWeekString();
            }
        }

        /// <summary>
        /// Maps the twelve month boxes to StiMonthsOfTheYear flags; nothing checked reads as None.
        /// </summary>
        public StiMonthsOfTheYear DataRunAtMonth
        {
            get
            {
                StiMonthsOfTheYear data = StiMonthsOfTheYear.None;
                if (this.checkBoxJanuary.IsChecked == true) data |= StiMonthsOfTheYear.January;
                if (this.checkBoxFebruary.IsChecked == true) data |= StiMonthsOfTheYear.February;
                if (this.checkBoxMarch.IsChecked == true) data |= StiMonthsOfTheYear.March;
                if (this.checkBoxApril.IsChecked == true) data |= StiMonthsOfTheYear.April;
                if (this.checkBoxMay.IsChecked == true) data |= StiMonthsOfTheYear.May;
                if (this.checkBoxJune.IsChecked == true) data |= StiMonthsOfTheYear.June;
                if (this.checkBoxJuly.IsChecked == true) data |= StiMonthsOfTheYear.July;
                if (this.checkBoxAugust.IsChecked == true) data |= StiMonthsOfTheYear.August;
                if (this.checkBoxSeptember.IsChecked == true) data |= StiMonthsOfTheYear.September;
                if (this.checkBoxOctober.IsChecked == true) data |= StiMonthsOfTheYear.October;
                if (this.checkBoxNovember.IsChecked == true) data |= StiMonthsOfTheYear.November;
                if (this.checkBoxDecember.IsChecked == true) data |= StiMonthsOfTheYear.December;
                return data;
            }
            set
            {
                // Same lock-then-refresh pattern as the weekday setter.
                this.lockUpdate = true;
                this.checkBoxJanuary.IsChecked = (value & StiMonthsOfTheYear.January) > 0;
                this.checkBoxFebruary.IsChecked = (value & StiMonthsOfTheYear.February) > 0;
                this.checkBoxMarch.IsChecked = (value & StiMonthsOfTheYear.March) > 0;
                this.checkBoxApril.IsChecked = (value & StiMonthsOfTheYear.April) > 0;
                this.checkBoxMay.IsChecked = (value & StiMonthsOfTheYear.May) > 0;
                this.checkBoxJune.IsChecked = (value & StiMonthsOfTheYear.June) > 0;
                this.checkBoxJuly.IsChecked = (value & StiMonthsOfTheYear.July) > 0;
                this.checkBoxAugust.IsChecked = (value & StiMonthsOfTheYear.August) > 0;
                this.checkBoxSeptember.IsChecked = (value & StiMonthsOfTheYear.September) > 0;
                this.checkBoxOctober.IsChecked = (value & StiMonthsOfTheYear.October) > 0;
                this.checkBoxNovember.IsChecked = (value & StiMonthsOfTheYear.November) > 0;
                this.checkBoxDecember.IsChecked = (value & StiMonthsOfTheYear.December) > 0;
                this.lockUpdate = false;
                this.UpdateDataRunAtMonthString();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Registers one day box: the number goes into Tag, both Checked and Unchecked go to one
        /// handler so either direction refreshes the summary, and the box is added to daysCache.
        /// Dictionary.Add throws ArgumentException on a repeated key, so each box can be registered
        /// only once.
        /// </summary>
        private void SetRunAtDay(Report.Wpf.ControlsV2.StiCheckBox checkBox, int tag)
        {
            checkBox.Tag = tag;
            checkBox.Checked += new RoutedEventHandler(this.CheckBoxDay_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(this.CheckBoxDay_CheckedChanged);
            daysCache.Add(tag, checkBox);
        }

        /// <summary>
        /// Called once from the constructor; 99 keeps the last-day box apart from the real day
        /// numbers and is the key DataRunAtDay turns into RunOnLastDayOfMonth.
        /// </summary>
        private void InitRunAtDays()
        {
            this.SetRunAtDay(this.checkBoxDay1, 1);
            this.SetRunAtDay(this.checkBoxDay2, 2);
            this.SetRunAtDay(this.checkBoxDay3, 3);
            this.SetRunAtDay(this.checkBoxDay4, 4);
            this.SetRunAtDay(this.checkBoxDay5, 5);
            this.SetRunAtDay(this.checkBoxDay6, 6);
            this.SetRunAtDay(this.checkBoxDay7, 7);
            this.SetRunAtDay(this.checkBoxDay8, 8);
            this.SetRunAtDay(this.checkBoxDay9, 9);
            this.SetRunAtDay(this.checkBoxDay10, 10);
            this.SetRunAtDay(this.checkBoxDay11, 11);
            this.SetRunAtDay(this.checkBoxDay12, 12);
            this.SetRunAtDay(this.checkBoxDay13, 13);
            this.SetRunAtDay(this.checkBoxDay14, 14);
            this.SetRunAtDay(this.checkBoxDay15, 15);
            this.SetRunAtDay(this.checkBoxDay16, 16);
            this.SetRunAtDay(this.checkBoxDay17, 17);
            this.SetRunAtDay(this.checkBoxDay18, 18);
            this.SetRunAtDay(this.checkBoxDay19, 19);
            this.SetRunAtDay(this.checkBoxDay20, 20);
            this.SetRunAtDay(this.checkBoxDay21, 21);
            this.SetRunAtDay(this.checkBoxDay22, 22);
            this.SetRunAtDay(this.checkBoxDay23, 23);
            this.SetRunAtDay(this.checkBoxDay24, 24);
            this.SetRunAtDay(this.checkBoxDay25, 25);
            this.SetRunAtDay(this.checkBoxDay26, 26);
            this.SetRunAtDay(this.checkBoxDay27, 27);
            this.SetRunAtDay(this.checkBoxDay28, 28);
            this.SetRunAtDay(this.checkBoxDay29, 29);
            this.SetRunAtDay(this.checkBoxDay30, 30);
            this.SetRunAtDay(this.checkBoxDay31, 31);
            this.SetRunAtDay(this.checkBoxLastDay, 99);
        }

        /// <summary>
        /// Same wiring as SetRunAtDay for the week-of-month boxes, but these are not cached;
        /// DataNumberOfDays reads them by field name.
        /// </summary>
        private void SetNumberOfDay(Report.Wpf.ControlsV2.StiCheckBox checkBox, StiWhichWeek id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(this.CheckBoxNumberOfDays_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(this.CheckBoxNumberOfDays_CheckedChanged);
        }

        private void InitNumberOfDays()
        {
            this.SetNumberOfDay(this.checkBoxFirst, StiWhichWeek.FirstWeek);
            this.SetNumberOfDay(this.checkBoxSecond, StiWhichWeek.SecondWeek);
            this.SetNumberOfDay(this.checkBoxThird, StiWhichWeek.ThirdWeek);
            this.SetNumberOfDay(this.checkBoxFourth, StiWhichWeek.FourthWeek);
            this.SetNumberOfDay(this.checkBoxLast, StiWhichWeek.LastWeek);
        }

        /// <summary>
        /// Wires a weekday box to CheckBoxDaysOfWeek_CheckedChanged; DataDaysOfWeek reads the boxes
        /// by field name.
        /// </summary>
        private void SetDaysOfWeek(Report.Wpf.ControlsV2.StiCheckBox checkBox, StiDaysOfTheWeek id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(this.CheckBoxDaysOfWeek_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(this.CheckBoxDaysOfWeek_CheckedChanged);
        }
        private void InitDaysOfWeek()
        {
            this.SetDaysOfWeek(this.checkBoxMonday, StiDaysOfTheWeek.Monday);
            this.SetDaysOfWeek(this.checkBoxTuesday, StiDaysOfTheWeek.Tuesday);
            this.SetDaysOfWeek(this.checkBoxWednesday, StiDaysOfTheWeek.Wednesday);
            this.SetDaysOfWeek(this.checkBoxThursday, StiDaysOfTheWeek.Thursday);
            this.SetDaysOfWeek(this.checkBoxFriday, StiDaysOfTheWeek.Friday);
            this.SetDaysOfWeek(this.checkBoxSaturday, StiDaysOfTheWeek.Saturday);
            this.SetDaysOfWeek(this.checkBoxSunday, StiDaysOfTheWeek.Sunday);
        }

        /// <summary>
        /// Wires a month box to CheckBoxMonths_CheckedChanged; DataRunAtMonth reads the boxes by
        /// field name.
        /// </summary>
        private void SetRunAtMonth(Report.Wpf.ControlsV2.StiCheckBox checkBox, StiMonthsOfTheYear id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(this.CheckBoxMonths_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(this.CheckBoxMonths_CheckedChanged);
        }
        private void InitRunAtMonth()
        {
            this.SetRunAtMonth(this.checkBoxJanuary, StiMonthsOfTheYear.January);
            this.SetRunAtMonth(this.checkBoxFebruary, StiMonthsOfTheYear.February);
            this.SetRunAtMonth(this.checkBoxMarch, StiMonthsOfTheYear.March);
            this.SetRunAtMonth(this.checkBoxApril, StiMonthsOfTheYear.April);
            this.SetRunAtMonth(this.checkBoxMay, StiMonthsOfTheYear.May);
            this.SetRunAtMonth(this.checkBoxJune, StiMonthsOfTheYear.June);
            this.SetRunAtMonth(this.checkBoxJuly, StiMonthsOfTheYear.July);
            this.SetRunAtMonth(this.checkBoxAugust, StiMonthsOfTheYear.August);
            this.SetRunAtMonth(this.checkBoxSeptember, StiMonthsOfTheYear.September);
            this.SetRunAtMonth(this.checkBoxOctober, StiMonthsOfTheYear.October);
            this.SetRunAtMonth(this.checkBoxNovember, StiMonthsOfTheYear.November);
            this.SetRunAtMonth(this.checkBoxDecember, StiMonthsOfTheYear.December);
        }

        /// <summary>
        /// Builds a StiMonthlyTrigger when radioButtonDay is checked and a StiMonthlyDOWTrigger
        /// otherwise. In both, StartBoundary comes from the time picker, and a selection left empty
        /// keeps the value given to the constructor instead of being stored as empty.
        /// </summary>
        public StiTrigger GetTrigger()
        {
            // Read once and used by both branches.
            StiMonthsOfTheYear monthsOfTheYear = DataRunAtMonth;


            if (this.radioButtonDay.IsChecked == true)
            {
                StiDataRunAtDay dataRunAtDay = this.DataRunAtDay;
                int[] days = dataRunAtDay.Days.ToArray();
                // Months start as AllMonths and are replaced below only if some month is checked;
                // the first argument is the constant 1.
                StiMonthlyTrigger trigger = new StiMonthlyTrigger(1, StiMonthsOfTheYear.AllMonths)
                {
                    StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                    RunOnLastDayOfMonth = dataRunAtDay.RunOnLastDayOfMonth,
                };

                // With no numbered day checked, DaysOfMonth keeps whatever the constructor set,
                // unless "Last" is on, in which case no numbered day is kept.
                if (days.Length > 0)
                    trigger.DaysOfMonth = dataRunAtDay.Days.ToArray();
                else if (dataRunAtDay.RunOnLastDayOfMonth)
                    trigger.DaysOfMonth = new int[0];

                // With no month checked the trigger keeps AllMonths, so clearing every month box
                // schedules every month, not none.
                if (monthsOfTheYear != StiMonthsOfTheYear.None)
                    trigger.MonthsOfYear = monthsOfTheYear;

                return trigger;
            }
            else
            {
                StiDaysOfTheWeek daysOfTheWeek = this.DataDaysOfWeek;
                StiWhichWeek whichWeek = this.DataNumberOfDays;

                // Any empty group keeps what the constructor derives from Sunday, AllMonths and
                // FirstWeek; e.g. with only March checked and no weekday or week, MonthsOfYear
                // becomes March and the other two keep their constructor values.
                StiMonthlyDOWTrigger trigger = new StiMonthlyDOWTrigger(StiDaysOfTheWeek.Sunday, StiMonthsOfTheYear.AllMonths, StiWhichWeek.FirstWeek)
                {
                    StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                };
                if (monthsOfTheYear != StiMonthsOfTheYear.None) trigger.MonthsOfYear = monthsOfTheYear;
                if (daysOfTheWeek != StiDaysOfTheWeek.None) trigger.DaysOfWeek = daysOfTheWeek;
                if (whichWeek != StiWhichWeek.None) trigger.WeeksOfMonth = whichWeek;
                return trigger;
            }
        }

        /// <summary>
        /// Returns true in every state of the control, whichever mode is selected.
        /// </summary>
        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Copies every group into the item without looking at radioButtonDay, so both the
        /// day-number and the weekday/week selections are stored. Unlike GetTrigger, empty
        /// selections are stored as they are: None flags and an empty day array.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
            // The repeat interval is taken only here; GetTrigger does not read intUpDownRunEvery.
            taskSchedulerItem.Interval = this.intUpDownRunEvery.Value;
            StiDataRunAtDay dataRunAtDay = this.DataRunAtDay;
            taskSchedulerItem.DaysOfMonth = dataRunAtDay.Days.ToArray();
            taskSchedulerItem.RunOnLastDayOfMonth = dataRunAtDay.RunOnLastDayOfMonth;
            taskSchedulerItem.MonthsOfYear = DataRunAtMonth;
            taskSchedulerItem.DaysOfWeek = DataDaysOfWeek;
            taskSchedulerItem.WeeksOfMonth = DataNumberOfDays;
        }
        #endregion

        #region Methods.MonthlyData
        /// <summary>
        /// Rebuilds the day summary from the boxes with a 30-character limit. Content and ToolTip
        /// both get the shortened text, not the full list held in tip.
        /// </summary>
        private void UpdateDataRunAtDayString()
        {
            string tip = this.GetRunAtDayString();
            this.buttonRunAtDay.ToolTip = this.buttonRunAtDay.Content = this.GetWords(tip, 30);
        }

        /// <summary>
        /// Limit 5 is shorter than any two names joined, so the button shows one week name,
        /// followed by "..." when more are checked.
        /// </summary>
        private void UpdateDataNumberOfDaysString()
        {
            string tip = this.GetNumberOfDaysString();
            this.buttonNumberOfDays.ToolTip = this.buttonNumberOfDays.Content = this.GetWords(tip, 5);
        }

        /// <summary>
        /// Limit 5 shows one weekday name, followed by "..." when more are checked; a single long
        /// name such as Wednesday is still shown whole.
        /// </summary>
        private void UpdateDataDaysOfWeekString()
        {
            string tip = this.GetDaysOfWeekString();
            this.buttonDaysOfWeek.ToolTip = this.buttonDaysOfWeek.Content = this.GetWords(tip, 5);
        }

        /// <summary>
        /// Splits on ',' and re-joins part by part, returning the longest run of whole parts that
        /// fits in maxSymbols, with "..." added when parts were dropped. The first part is always
        /// kept even if longer than the limit, because the cut only applies once word is non-null.
        /// </summary>
        private string GetWords(string str, int maxSymbols)
        {
            string[] parts = str.Split(',');
            string word = null;

            foreach (string part in parts)
            {
                // Parts after the first keep the leading space left by the ", " separator, and a
                // comma and a space are added again, so each step adds 2 plus the part's length.
                // Months with limit 30: January is 7, with February 18, with March 26, with April
                // 34, so three months are kept and "..." is appended.
                string temp = (word == null ? part : String.Format("{0}{1} {2}", word, ",", part));

                if (temp.Length > maxSymbols && word!=null)
                    return word + "...";

                word = temp;
            }
            // Reached when every part fits. Split always returns at least one element, so an empty
            // string comes back empty, never null.
            return word;
        }

        #region class StiStringBuilderEx 
        /// <summary>
        /// Joins items with ", ", adding the separator only when the builder already holds text, so
        /// the result never starts or ends with it.
        /// </summary>
        private class StiStringBuilderEx
        {
            #region Fields
            private StringBuilder builder = new StringBuilder();
            private const string sep = ", ";
            #endregion

            #region Methods
            public string GetText()
            {
                return builder.ToString();
            }

            public void Add(string format, int index)
            {
                if (builder.Length > 0) builder.Append(sep);
                // index fills the {0} slot; Add("Day {0}", 5) appends Day 5.
                builder.AppendFormat(format, index);
            }

            public void Add(string text)
            {
                if (builder.Length > 0) builder.Append(sep);
                builder.Append(text);
            }
            #endregion
        }
        #endregion

        #region class StiDataRunAtDay
        /// <summary>
        /// Day selection passed between the day boxes, the summary and the trigger or task item:
        /// numbered days in Days and the last day as a separate flag.
        /// </summary>
        public class StiDataRunAtDay
        {
            public bool RunOnLastDayOfMonth;
            public List<int> Days = new List<int>();

            public bool IsAll()
            {
                // True only for all 31 numbered days plus the last-day flag. The count test relies
                // on Days holding no duplicates, which holds for lists from DataRunAtDay because
                // dictionary keys are unique.
                return RunOnLastDayOfMonth && Days.Count == 31;
            }

            public bool IsNone()
            {
                // True when neither a numbered day nor the last day is selected.
                return !RunOnLastDayOfMonth && Days.Count == 0;
            }
        }
        #endregion
        
        /// <summary>
        /// Output order is fixed by the checks below, not by the order of Days. For example, days
        /// 15 and 1 with the last-day flag give Day 1, Day 15, Last. All 31 days without Last are
        /// listed one by one rather than reported as All.
        /// </summary>
        private string GetRunAtDayString()
        {
            var val = this.DataRunAtDay;

            if (val.IsAll())
                return "All";
            if (val.IsNone())
                return "None";

            StiStringBuilderEx sb = new StiStringBuilderEx();
            if (val.Days.Contains(1)) sb.Add("Day {0}", 1);
            if (val.Days.Contains(2)) sb.Add("Day {0}", 2);
            if (val.Days.Contains(3)) sb.Add("Day {0}", 3);
            if (val.Days.Contains(4)) sb.Add("Day {0}", 4);
            if (val.Days.Contains(5)) sb.Add("Day {0}", 5);
            if (val.Days.Contains(6)) sb.Add("Day {0}", 6);
            if (val.Days.Contains(7)) sb.Add("Day {0}", 7);
            if (val.Days.Contains(8)) sb.Add("Day {0}", 8);
            if (val.Days.Contains(9)) sb.Add("Day {0}", 9);
            if (val.Days.Contains(10)) sb.Add("Day {0}", 10);
            if (val.Days.Contains(11)) sb.Add("Day {0}", 11);
            if (val.Days.Contains(12)) sb.Add("Day {0}", 12);
            if (val.Days.Contains(13)) sb.Add("Day {0}", 13);
            if (val.Days.Contains(14)) sb.Add("Day {0}", 14);
            if (val.Days.Contains(15)) sb.Add("Day {0}", 15);
            if (val.Days.Contains(16)) sb.Add("Day {0}", 16);
            if (val.Days.Contains(17)) sb.Add("Day {0}", 17);
            if (val.Days.Contains(18)) sb.Add("Day {0}", 18);
            if (val.Days.Contains(19)) sb.Add("Day {0}", 19);
            if (val.Days.Contains(20)) sb.Add("Day {0}", 20);
            if (val.Days.Contains(21)) sb.Add("Day {0}", 21);
            if (val.Days.Contains(22)) sb.Add("Day {0}", 22);
            if (val.Days.Contains(23)) sb.Add("Day {0}", 23);
            if (val.Days.Contains(24)) sb.Add("Day {0}", 24);
            if (val.Days.Contains(25)) sb.Add("Day {0}", 25);
            if (val.Days.Contains(26)) sb.Add("Day {0}", 26);
            if (val.Days.Contains(27)) sb.Add("Day {0}", 27);
            if (val.Days.Contains(28)) sb.Add("Day {0}", 28);
            if (val.Days.Contains(29)) sb.Add("Day {0}", 29);
            if (val.Days.Contains(30)) sb.Add("Day {0}", 30);
            if (val.Days.Contains(31)) sb.Add("Day {0}", 31);
            if (val.RunOnLastDayOfMonth) sb.Add("Last");
            return sb.GetText();
        }

        /// <summary>
        /// All and None are found by comparing the whole flags value, so any partial set falls
        /// through to the list in the fixed order First to Last.
        /// </summary>
        private string GetNumberOfDaysString()
        {
            StiWhichWeek val = DataNumberOfDays;
            if (val == StiWhichWeek.AllWeeks)
                return "All";
            if (val == StiWhichWeek.None)
                return "None";
            StiStringBuilderEx sb = new StiStringBuilderEx();
            if ((val & StiWhichWeek.FirstWeek) > 0) sb.Add("First");
            if ((val & StiWhichWeek.SecondWeek) > 0) sb.Add("Second");
            if ((val & StiWhichWeek.ThirdWeek) > 0) sb.Add("Third");
            if ((val & StiWhichWeek.FourthWeek) > 0) sb.Add("Fourth");
            if ((val & StiWhichWeek.LastWeek) > 0) sb.Add("Last");
            return sb.GetText();
        }

        private string GetDaysOfWeekString()
        {
            StiDaysOfTheWeek val = DataDaysOfWeek;
            if (val == StiDaysOfTheWeek.AllDays)
                return "All";
            if (val == StiDaysOfTheWeek.None)
                return "None";
            // Each check below reads DataDaysOfWeek again and rebuilds the flags from the boxes;
            // it matches val because nothing changes in between.
            StiStringBuilderEx sb = new StiStringBuilderEx();
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Monday) > 0) sb.Add("Monday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Tuesday) > 0) sb.Add("Tuesday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Wednesday) > 0) sb.Add("Wednesday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Thursday) > 0) sb.Add("Thursday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Friday) > 0) sb.Add("Friday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Saturday) > 0) sb.Add("Saturday");
            if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Sunday) > 0) sb.Add("Sunday");
            return sb.GetText();
        }

        /// <summary>
        /// Months use the same 30-character limit as the day summary.
        /// </summary>
        private void UpdateDataRunAtMonthString()
        {
            string tip = this.GetRunAtMonthString();
            this.buttonRunAtMonth.ToolTip = this.buttonRunAtMonth.Content = this.GetWords(tip, 30);
        }

        private string GetRunAtMonthString()
        {
            // DataRunAtMonth is rebuilt from the twelve boxes on each access here, including once
            // per month check below.
            if (DataRunAtMonth == StiMonthsOfTheYear.AllMonths)
                return "All";
            if (DataRunAtMonth == StiMonthsOfTheYear.None)
                return "None";
            StiStringBuilderEx sb = new StiStringBuilderEx();
            if ((DataRunAtMonth & StiMonthsOfTheYear.January) > 0) sb.Add("January");
            if ((DataRunAtMonth & StiMonthsOfTheYear.February) > 0) sb.Add("February");
            if ((DataRunAtMonth & StiMonthsOfTheYear.March) > 0) sb.Add("March");
            if ((DataRunAtMonth & StiMonthsOfTheYear.April) > 0) sb.Add("April");
            if ((DataRunAtMonth & StiMonthsOfTheYear.May) > 0) sb.Add("May");
            if ((DataRunAtMonth & StiMonthsOfTheYear.June) > 0) sb.Add("June");
            if ((DataRunAtMonth & StiMonthsOfTheYear.July) > 0) sb.Add("July");
            if ((DataRunAtMonth & StiMonthsOfTheYear.August) > 0) sb.Add("August");
            if ((DataRunAtMonth & StiMonthsOfTheYear.September) > 0) sb.Add("September");
            if ((DataRunAtMonth & StiMonthsOfTheYear.October) > 0) sb.Add("October");
            if ((DataRunAtMonth & StiMonthsOfTheYear.November) > 0) sb.Add("November");
            if ((DataRunAtMonth & StiMonthsOfTheYear.December) > 0) sb.Add("December");
            return sb.GetText();
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Checks every cached box, Last included, under one lock; the summary then reads All,
        /// since IsAll needs the last-day flag too.
        /// </summary>
        private void ButtonAllDays_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            foreach (Report.Wpf.ControlsV2.StiCheckBox checkBox in this.daysCache.Values) checkBox.IsChecked = true;
            this.lockUpdate = false;
            this.UpdateDataRunAtDayString();
        }

        /// <summary>
        /// Clears every cached box under one lock; the summary then reads None.
        /// </summary>
        private void ButtonNoneDays_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            foreach (Report.Wpf.ControlsV2.StiCheckBox checkBox in this.daysCache.Values) checkBox.IsChecked = false;
            this.lockUpdate = false;
            this.UpdateDataRunAtDayString();
        }

        /// <summary>
        /// Shared by all 32 day boxes for both Checked and Unchecked; skipped while a bulk change
        /// holds lockUpdate.
        /// </summary>
        private void CheckBoxDay_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.UpdateDataRunAtDayString();
        }
        /// <summary>
        /// Handles every week-of-month box, including the changes made by the DataNumberOfDays
        /// setter, which takes no lock.
        /// </summary>
        private void CheckBoxNumberOfDays_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.UpdateDataNumberOfDaysString();
        }
        /// <summary>
        /// Does nothing if a bulk change already holds the lock; otherwise checks all five week
        /// boxes and refreshes once.
        /// </summary>
        private void ButtonAllNumberOfDays_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.lockUpdate = true;
            this.checkBoxFirst.IsChecked = true;
            this.checkBoxSecond.IsChecked = true;
            this.checkBoxThird.IsChecked = true;
            this.checkBoxFourth.IsChecked = true;
            this.checkBoxLast.IsChecked = true;
            this.lockUpdate = false;
            this.UpdateDataNumberOfDaysString();
        }
        /// <summary>
        /// Same guard as the All button, then clears the five week boxes and refreshes once, giving
        /// None.
        /// </summary>
        private void ButtonNoneNumberOfDays_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.lockUpdate = true;
            this.checkBoxFirst.IsChecked = false;
            this.checkBoxSecond.IsChecked = false;
            this.checkBoxThird.IsChecked = false;
            this.checkBoxFourth.IsChecked = false;
            this.checkBoxLast.IsChecked = false;
            this.lockUpdate = false;
            this.UpdateDataNumberOfDaysString();
        }
        /// <summary>
        /// Skipped while a weekday bulk change holds the lock.
        /// </summary>
        private void CheckBoxDaysOfWeek_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.UpdateDataDaysOfWeekString();
        }
        /// <summary>
        /// Checks all seven weekdays under one lock; the summary becomes All when the flags equal
        /// StiDaysOfTheWeek.AllDays.
        /// </summary>
        private void ButtonAllDaysOfWeek_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            this.checkBoxMonday.IsChecked = true;
            this.checkBoxTuesday.IsChecked = true;
            this.checkBoxWednesday.IsChecked = true;
            this.checkBoxThursday.IsChecked = true;
            this.checkBoxFriday.IsChecked = true;
            this.checkBoxSaturday.IsChecked = true;
            this.checkBoxSunday.IsChecked = true;
            this.lockUpdate = false;
            this.UpdateDataDaysOfWeekString();
        }
        /// <summary>
        /// Clears all seven weekdays under one lock; the summary becomes None.
        /// </summary>
        private void ButtonNoneDaysOfWeek_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            this.checkBoxMonday.IsChecked = false;
            this.checkBoxTuesday.IsChecked = false;
            this.checkBoxWednesday.IsChecked = false;
            this.checkBoxThursday.IsChecked = false;
            this.checkBoxFriday.IsChecked = false;
            this.checkBoxSaturday.IsChecked = false;
            this.checkBoxSunday.IsChecked = false;
            this.lockUpdate = false;
            this.UpdateDataDaysOfWeekString();
        }
        /// <summary>
        /// Skipped while a month bulk change holds the lock.
        /// </summary>
        private void CheckBoxMonths_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;
            this.UpdateDataRunAtMonthString();
        }
        /// <summary>
        /// Checks all twelve months under one lock; the summary becomes All when the flags equal
        /// AllMonths.
        /// </summary>
        private void ButtonAllMonths_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            this.checkBoxJanuary.IsChecked = true;
            this.checkBoxFebruary.IsChecked = true;
            this.checkBoxMarch.IsChecked = true;
            this.checkBoxApril.IsChecked = true;
            this.checkBoxMay.IsChecked = true;
            this.checkBoxJune.IsChecked = true;
            this.checkBoxJuly.IsChecked = true;
            this.checkBoxAugust.IsChecked = true;
            this.checkBoxSeptember.IsChecked = true;
            this.checkBoxOctober.IsChecked = true;
            this.checkBoxNovember.IsChecked = true;
            this.checkBoxDecember.IsChecked = true;
            this.lockUpdate = false;
            this.UpdateDataRunAtMonthString();
        }
        /// <summary>
        /// Clears all twelve months under one lock; GetTrigger then falls back to AllMonths, but
        /// ApplyData stores None.
        /// </summary>
        private void ButtonNoneMonths_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            this.checkBoxJanuary.IsChecked = false;
            this.checkBoxFebruary.IsChecked = false;
            this.checkBoxMarch.IsChecked = false;
            this.checkBoxApril.IsChecked = false;
            this.checkBoxMay.IsChecked = false;
            this.checkBoxJune.IsChecked = false;
            this.checkBoxJuly.IsChecked = false;
            this.checkBoxAugust.IsChecked = false;
            this.checkBoxSeptember.IsChecked = false;
            this.checkBoxOctober.IsChecked = false;
            this.checkBoxNovember.IsChecked = false;
            this.checkBoxDecember.IsChecked = false;
            this.lockUpdate = false;
            this.UpdateDataRunAtMonthString();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first because it creates the named boxes the Init methods
        /// wire. The Init calls must come before the Update calls, since DataRunAtDay reads
        /// daysCache and an empty map would summarise as None. The four summaries are then built
        /// from the boxes' initial states.
        /// </summary>
        public StiMonthlyFrequencyControl(StiSettingsShedulerControl settingsShedulerControl)
        {
            this.InitializeComponent();
            this.settingsShedulerControl = settingsShedulerControl;
            this.InitRunAtDays();
            this.InitNumberOfDays();
            this.InitDaysOfWeek();
            this.InitRunAtMonth();
            this.UpdateDataRunAtDayString();
            this.UpdateDataNumberOfDaysString();
            this.UpdateDataDaysOfWeekString();
            this.UpdateDataRunAtMonthString();
        }
        #endregion
    }
}
