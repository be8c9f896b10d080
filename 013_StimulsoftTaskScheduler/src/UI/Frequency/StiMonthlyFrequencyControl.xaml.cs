/*
 * Provides the WPF editor for a monthly schedule. The user either picks specific days of the month
 * (numbers 1–31 plus a last-day option) or week-of-month and weekday combinations, and also picks
 * the months it applies to and a start time. Each of the four checkbox groups is read and written
 * through a flag or list property, and each group has a summary header that is rebuilt whenever
 * one of its boxes changes. The shared lockUpdate flag silences the per-box handlers during bulk
 * changes, so the header is rebuilt once afterwards. InitData loads a StiTaskSchedulerItem into
 * the controls, ApplyData writes them back, and GetTrigger turns them into a StiMonthlyTrigger or
 * a StiMonthlyDOWTrigger depending on which radio button is chosen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI.Frequency
{
    /// <summary>
    /// Логика взаимодействия для StiMonthlyFrequencyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiMonthlyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Fields
        private StiSettingsSchedulerControl settingsShedulerControl;
        /// <summary>
        /// Set while code changes many checkboxes at once. The CheckedChanged handlers return early
        /// while it is true, and the code that set it refreshes the header itself after clearing
        /// the flag. It is shared by all four checkbox groups.
        /// </summary>
        private bool lockUpdate = false;
        #endregion

        #region Properties
        /// <summary>
        /// Day-of-month selection as a StiDataRunAtDay. The getter builds a fresh object from
        /// daysCache on each call, so changing the returned object does not touch the checkboxes;
        /// assign it back to apply changes.
        /// </summary>
        public StiDataRunAtDay DataRunAtDay
        {
            get
            {
                var item = new StiDataRunAtDay();
                // daysCache holds the 31 numbered day boxes under keys 1 to 31 and the last-day
                // box under key 99, so one pass collects both parts of the selection. The order of
                // Days follows the dictionary's enumeration, and readers in this class only test
                // membership.
                foreach (var checkBox in daysCache)
                {
                    if (checkBox.Value.IsChecked == true)
                    {
                        // Key 99 is the marker given to checkBoxLastDay in InitRunAtDays; it
                        // becomes the flag rather than a day number.
                        if (checkBox.Key == 99)
                            item.RunOnLastDayOfMonth = true;
                        else
                            item.Days.Add(checkBox.Key);
                    }
                }
                return item;
            }
            set
            {
                // Suppresses the per-box handler so that clearing and re-checking up to 32 boxes
                // does not rebuild the header each time.
                this.lockUpdate = true;

                // Clearing every box first makes the setter replace the previous selection rather
                // than merge with it.
                foreach (var checkBox in this.daysCache.Values)
                    checkBox.IsChecked = false;

                // The last-day box is also in daysCache, so it was cleared above; it is re-checked
                // only when the flag is set.
                if (value.RunOnLastDayOfMonth)
                    this.checkBoxLastDay.IsChecked = true;

                // Each day is looked up directly, so a number that is not a key (anything outside
                // 1–31 other than 99) throws KeyNotFoundException, and a 99 in Days checks the
                // last-day box. A null value throws on the flag read above.
                foreach (var day in value.Days)
                    this.daysCache[day].IsChecked = true;

                this.lockUpdate = false;

                // Runs after lockUpdate is cleared, so the header shows the new selection and is
                // rebuilt only once.
                this.UpdateDataRunAtDayString();
            }
        }

        /// <summary>
        /// Week-of-month choice (first to fourth, and last) as combined StiWhichWeek flags; with no
        /// box checked, the getter returns the zero value.
        /// </summary>
        public StiWhichWeek DataNumberOfDays
        {
            get
            {
                // default gives the zero value, so one bit is OR-ed in for each checked box.
                var value = default(StiWhichWeek);
                // IsChecked is a nullable bool, and comparing it with true treats both false and
                // the indeterminate null state as unchecked.
                if (this.checkBoxFirst.IsChecked == true) value |= StiWhichWeek.FirstWeek;
                if (this.checkBoxSecond.IsChecked == true) value |= StiWhichWeek.SecondWeek;
                if (this.checkBoxThird.IsChecked == true) value |= StiWhichWeek.ThirdWeek;
                if (this.checkBoxFourth.IsChecked == true) value |= StiWhichWeek.FourthWeek;
                if (this.checkBoxLast.IsChecked == true) value |= StiWhichWeek.LastWeek;
                return value;
            }
            set
            {
                // Each box is checked when its flag's bit is present in the value. Unlike the
                // other setters, this one leaves lockUpdate alone, so every box that actually
                // changes state raises CheckBoxNumberOfDays_CheckedChanged and rebuilds the
                // header.
                this.checkBoxFirst.IsChecked = ((short)value & (short)StiWhichWeek.FirstWeek) > 0;
                this.checkBoxSecond.IsChecked = ((short)value & (short)StiWhichWeek.SecondWeek) > 0;
                this.checkBoxThird.IsChecked = ((short)value & (short)StiWhichWeek.ThirdWeek) > 0;
                this.checkBoxFourth.IsChecked = ((short)value & (short)StiWhichWeek.FourthWeek) > 0;
                this.checkBoxLast.IsChecked = ((short)value & (short)StiWhichWeek.LastWeek) > 0;
            }
        }

        /// <summary>
        /// Weekday selection as combined StiDaysOfTheWeek flags. For example, Monday and Friday
        /// checked yields Monday | Friday, and nothing checked yields the zero value.
        /// </summary>
        public StiDaysOfTheWeek DataDaysOfWeek
        {
            get
            {
                var value = default(StiDaysOfTheWeek);
                if (this.checkBoxMonday.IsChecked == true) value |= StiDaysOfTheWeek.Monday;
                if (this.checkBoxTuesday.IsChecked == true) value |= StiDaysOfTheWeek.Tuesday;
                if (this.checkBoxWednesday.IsChecked == true) value |= StiDaysOfTheWeek.Wednesday;
                if (this.checkBoxThursday.IsChecked == true) value |= StiDaysOfTheWeek.Thursday;
                if (this.checkBoxFriday.IsChecked == true) value |= StiDaysOfTheWeek.Friday;
                if (this.checkBoxSaturday.IsChecked == true) value |= StiDaysOfTheWeek.Saturday;
                if (this.checkBoxSunday.IsChecked == true) value |= StiDaysOfTheWeek.Sunday;
                return value;
            }
            set
            {
                // Bulk update: the handler is silenced and the setter does not refresh the header
                // itself, so callers such as InitData call UpdateDataDaysOfWeekString afterwards.
                this.lockUpdate = true;
                this.checkBoxMonday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Monday) > 0;
                this.checkBoxTuesday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Tuesday) > 0;
                this.checkBoxWednesday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Wednesday) > 0;
                this.checkBoxThursday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Thursday) > 0;
                this.checkBoxFriday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Friday) > 0;
                this.checkBoxSaturday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Saturday) > 0;
                this.checkBoxSunday.IsChecked = ((short)value & (short)StiDaysOfTheWeek.Sunday) > 0;
                this.lockUpdate = false;
            }
        }

        /// <summary>
        /// Month selection as combined StiMonthsOfTheYear flags, one checkbox per month; zero means
        /// no month is checked.
        /// </summary>
        public StiMonthsOfTheYear DataRunAtMonth
        {
            get
            {
                var value = default(StiMonthsOfTheYear);
                if (this.checkBoxJanuary.IsChecked == true) value |= StiMonthsOfTheYear.January;
                if (this.checkBoxFebruary.IsChecked == true) value |= StiMonthsOfTheYear.February;
                if (this.checkBoxMarch.IsChecked == true) value |= StiMonthsOfTheYear.March;
                if (this.checkBoxApril.IsChecked == true) value |= StiMonthsOfTheYear.April;
                if (this.checkBoxMay.IsChecked == true) value |= StiMonthsOfTheYear.May;
                if (this.checkBoxJune.IsChecked == true) value |= StiMonthsOfTheYear.June;
                if (this.checkBoxJuly.IsChecked == true) value |= StiMonthsOfTheYear.July;
                if (this.checkBoxAugust.IsChecked == true) value |= StiMonthsOfTheYear.August;
                if (this.checkBoxSeptember.IsChecked == true) value |= StiMonthsOfTheYear.September;
                if (this.checkBoxOctober.IsChecked == true) value |= StiMonthsOfTheYear.October;
                if (this.checkBoxNovember.IsChecked == true) value |= StiMonthsOfTheYear.November;
                if (this.checkBoxDecember.IsChecked == true) value |= StiMonthsOfTheYear.December;
                return value;
            }
            set
            {
                // As with DataDaysOfWeek, the header is not refreshed here; InitData does that
                // after all the setters have run.
                this.lockUpdate = true;

                this.checkBoxJanuary.IsChecked = ((short)value & (short)StiMonthsOfTheYear.January) > 0;
                this.checkBoxFebruary.IsChecked = ((short)value & (short)StiMonthsOfTheYear.February) > 0;
                this.checkBoxMarch.IsChecked = ((short)value & (short)StiMonthsOfTheYear.March) > 0;
                this.checkBoxApril.IsChecked = ((short)value & (short)StiMonthsOfTheYear.April) > 0;
                this.checkBoxMay.IsChecked = ((short)value & (short)StiMonthsOfTheYear.May) > 0;
                this.checkBoxJune.IsChecked = ((short)value & (short)StiMonthsOfTheYear.June) > 0;
                this.checkBoxJuly.IsChecked = ((short)value & (short)StiMonthsOfTheYear.July) > 0;
                this.checkBoxAugust.IsChecked = ((short)value & (short)StiMonthsOfTheYear.August) > 0;
                this.checkBoxSeptember.IsChecked = ((short)value & (short)StiMonthsOfTheYear.September) > 0;
                this.checkBoxOctober.IsChecked = ((short)value & (short)StiMonthsOfTheYear.October) > 0;
                this.checkBoxNovember.IsChecked = ((short)value & (short)StiMonthsOfTheYear.November) > 0;
                this.checkBoxDecember.IsChecked = ((short)value & (short)StiMonthsOfTheYear.December) > 0;

                this.lockUpdate = false;
            }
        }
        #endregion

        #region class StiDataRunAtDay
        /// <summary>
        /// Plain holder for the day-of-month part of a schedule: explicit day numbers plus the
        /// last-day flag. It is built by the DataRunAtDay getter and by InitData.
        /// </summary>
        public class StiDataRunAtDay
        {
            public bool RunOnLastDayOfMonth = false;
            public List<int> Days = new List<int>();

            /// <summary>
            /// True only when the last-day flag is set and Days holds 31 entries. Because the
            /// getter adds each checked key from 1 to 31 once, that means every box is checked.
            /// </summary>
            public bool IsAll()
            {
                return this.RunOnLastDayOfMonth == true && this.Days.Count == 31;
            }

            /// <summary>
            /// True when neither a day number nor the last-day flag is selected; GetRunAtDayString
            /// then shows the none text.
            /// </summary>
            public bool IsNone()
            {
                return this.RunOnLastDayOfMonth == false && this.Days.Count == 0;
            }
        }
        #endregion

        #region Cache
        /// <summary>
        /// Maps each day key to its checkbox: 1–31 for the numbered days and 99 for the last-day
        /// box. It is filled once by InitRunAtDays and used by DataRunAtDay and by the all and none
        /// day buttons.
        /// </summary>
        private Dictionary<int, StiCheckBox> daysCache = new Dictionary<int, StiCheckBox>();
        #endregion

        #region Localize
        /// <summary>
        /// Sets every visible caption from the localization tables. Day captions come from one
        /// format string filled with the day number; weekday and month names come from the
        /// A_WebViewer section, and the rest come from Scheduler.
        /// </summary>
        private void Localize()
        {
            this.labelRunAtTime.Text = StiLocalization.Get("Scheduler", "LabelRunAtTime");
            this.labelRunEvery.Text = StiLocalization.Get("Scheduler", "LabelRunEvery");
            
            this.labelRunAtDay.Text = StiLocalization.Get("Scheduler", "LabelRunAtDay");
            this.radioButtonDay.Content = StiLocalization.Get("Scheduler", "RadioButtonDay");
            this.radioButtonOn.Content = StiLocalization.Get("Scheduler", "RadioButtonOn");

            this.checkBoxDay1.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 1);
            this.checkBoxDay2.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 2);
            this.checkBoxDay3.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 3);
            this.checkBoxDay4.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 4);
            this.checkBoxDay5.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 5);
            this.checkBoxDay6.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 6);
            this.checkBoxDay7.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 7);
            this.checkBoxDay8.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 8);
            this.checkBoxDay9.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 9);
            this.checkBoxDay10.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 10);
            this.checkBoxDay11.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 11);
            this.checkBoxDay12.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 12);
            this.checkBoxDay13.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 13);
            this.checkBoxDay14.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 14);
            this.checkBoxDay15.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 15);
            this.checkBoxDay16.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 16);
            this.checkBoxDay17.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 17);
            this.checkBoxDay18.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 18);
            this.checkBoxDay19.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 19);
            this.checkBoxDay20.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 20);
            this.checkBoxDay21.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 21);
            this.checkBoxDay22.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 22);
            this.checkBoxDay23.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 23);
            this.checkBoxDay24.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 24);
            this.checkBoxDay25.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 25);
            this.checkBoxDay26.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 26);
            this.checkBoxDay27.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 27);
            this.checkBoxDay28.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 28);
            this.checkBoxDay29.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 29);
            this.checkBoxDay30.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 30);
            this.checkBoxDay31.Content = string.Format(StiLocalization.Get("Scheduler", "DayDayX"), 31);

            this.checkBoxLastDay.Content = StiLocalization.Get("Scheduler", "DayLast");
            this.buttonAllDays.Content = StiLocalization.Get("Scheduler", "DayAll");
            this.buttonNoneDays.Content = StiLocalization.Get("Scheduler", "DayNone");

            this.checkBoxFirst.Content = StiLocalization.Get("Scheduler", "NumberOfDayFirst");
            this.checkBoxSecond.Content = StiLocalization.Get("Scheduler", "NumberOfDaySecond");
            this.checkBoxThird.Content = StiLocalization.Get("Scheduler", "NumberOfDayThird");
            this.checkBoxFourth.Content = StiLocalization.Get("Scheduler", "NumberOfDayFourth");
            this.checkBoxLast.Content = StiLocalization.Get("Scheduler", "NumberOfDayLast");
            this.buttonAllNumberOfDays.Content = StiLocalization.Get("Scheduler", "NumberOfDayAll");
            this.buttonNoneNumberOfDays.Content = StiLocalization.Get("Scheduler", "NumberOfDayNone");

            this.checkBoxMonday.Content = StiLocalization.Get("A_WebViewer", "DayMonday");
            this.checkBoxTuesday.Content = StiLocalization.Get("A_WebViewer", "DayTuesday");
            this.checkBoxWednesday.Content = StiLocalization.Get("A_WebViewer", "DayWednesday");
            this.checkBoxThursday.Content = StiLocalization.Get("A_WebViewer", "DayThursday");
            this.checkBoxFriday.Content = StiLocalization.Get("A_WebViewer", "DayFriday");
            this.checkBoxSaturday.Content = StiLocalization.Get("A_WebViewer", "DaySaturday");
            this.checkBoxSunday.Content = StiLocalization.Get("A_WebViewer", "DaySunday");
            this.buttonAllDaysOfWeek.Content = StiLocalization.Get("Scheduler", "DaysOfWeekAll");
            this.buttonNoneDaysOfWeek.Content = StiLocalization.Get("Scheduler", "DaysOfWeekNone");

            this.textBlockRunAtMonth.Text = StiLocalization.Get("Scheduler", "LabelRunAtMonth");
            this.checkBoxJanuary.Content = StiLocalization.Get("A_WebViewer", "MonthJanuary");
            this.checkBoxFebruary.Content = StiLocalization.Get("A_WebViewer", "MonthFebruary");
            this.checkBoxMarch.Content = StiLocalization.Get("A_WebViewer", "MonthMarch");
            this.checkBoxApril.Content = StiLocalization.Get("A_WebViewer", "MonthApril");
            this.checkBoxMay.Content = StiLocalization.Get("A_WebViewer", "MonthMay");
            this.checkBoxJune.Content = StiLocalization.Get("A_WebViewer", "MonthJune");
            this.checkBoxJuly.Content = StiLocalization.Get("A_WebViewer", "MonthJuly");
            this.checkBoxAugust.Content = StiLocalization.Get("A_WebViewer", "MonthAugust");
            this.checkBoxSeptember.Content = StiLocalization.Get("A_WebViewer", "MonthSeptember");
            this.checkBoxOctober.Content = StiLocalization.Get("A_WebViewer", "MonthOctober");
            this.checkBoxNovember.Content = StiLocalization.Get("A_WebViewer", "MonthNovember");
            this.checkBoxDecember.Content = StiLocalization.Get("A_WebViewer", "MonthDecember");
            this.buttonAllMonths.Content = StiLocalization.Get("Scheduler", "MonthAll");
            this.buttonNoneMonths.Content = StiLocalization.Get("Scheduler", "MonthNone");
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Takes only the owning settings control; schedule data arrives separately through
        /// InitData.
        /// </summary>
        public StiMonthlyFrequencyControl(StiSettingsSchedulerControl settingsShedulerControl)
        {
            // Must come first, because it creates the named child controls that the Init methods
            // and Localize use.
            this.InitializeComponent();

            this.settingsShedulerControl = settingsShedulerControl;

            // Wiring the handlers and filling daysCache must happen before the header updates,
            // because UpdateDataRunAtDayString reads DataRunAtDay, which enumerates daysCache.
            this.InitRunAtDays();
            this.InitNumberOfDays();
            this.InitDaysOfWeek();
            this.InitRunAtMonth();

            // Gives each group header its initial summary for the default check states defined in
            // the XAML.
            this.UpdateDataRunAtDayString();
            this.UpdateDataNumberOfDaysString();
            this.UpdateDataDaysOfWeekString();
            this.UpdateDataRunAtMonthString();

            // Captions are set last. The headers do not depend on them, because the summaries
            // fetch their text from the localization tables directly.
            this.Localize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Registers one day checkbox. It stores the key in Tag, routes both Checked and Unchecked
        /// to the same handler so either change refreshes the header, and adds the box to
        /// daysCache. A repeated key would make Dictionary.Add throw.
        /// </summary>
        private void SetRunAtDay(StiCheckBox checkBox, int tag)
        {
            checkBox.Tag = tag;
            checkBox.Checked += new RoutedEventHandler(CheckBoxDay_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(CheckBoxDay_CheckedChanged);
            this.daysCache.Add(tag, checkBox);
        }

        /// <summary>
        /// Keys 1–31 match the day numbers written to StiDataRunAtDay.Days, and 99 is the marker
        /// that the DataRunAtDay getter and setter use for the last-day box.
        /// </summary>
        private void InitRunAtDays()
        {
            this.SetRunAtDay(checkBoxDay1, 1);
            this.SetRunAtDay(checkBoxDay2, 2);
            this.SetRunAtDay(checkBoxDay3, 3);
            this.SetRunAtDay(checkBoxDay4, 4);
            this.SetRunAtDay(checkBoxDay5, 5);
            this.SetRunAtDay(checkBoxDay6, 6);
            this.SetRunAtDay(checkBoxDay7, 7);
            this.SetRunAtDay(checkBoxDay8, 8);
            this.SetRunAtDay(checkBoxDay9, 9);
            this.SetRunAtDay(checkBoxDay10, 10);
            this.SetRunAtDay(checkBoxDay11, 11);
            this.SetRunAtDay(checkBoxDay12, 12);
            this.SetRunAtDay(checkBoxDay13, 13);
            this.SetRunAtDay(checkBoxDay14, 14);
            this.SetRunAtDay(checkBoxDay15, 15);
            this.SetRunAtDay(checkBoxDay16, 16);
            this.SetRunAtDay(checkBoxDay17, 17);
            this.SetRunAtDay(checkBoxDay18, 18);
            this.SetRunAtDay(checkBoxDay19, 19);
            this.SetRunAtDay(checkBoxDay20, 20);
            this.SetRunAtDay(checkBoxDay21, 21);
            this.SetRunAtDay(checkBoxDay22, 22);
            this.SetRunAtDay(checkBoxDay23, 23);
            this.SetRunAtDay(checkBoxDay24, 24);
            this.SetRunAtDay(checkBoxDay25, 25);
            this.SetRunAtDay(checkBoxDay26, 26);
            this.SetRunAtDay(checkBoxDay27, 27);
            this.SetRunAtDay(checkBoxDay28, 28);
            this.SetRunAtDay(checkBoxDay29, 29);
            this.SetRunAtDay(checkBoxDay30, 30);
            this.SetRunAtDay(checkBoxDay31, 31);
            // 99 lies outside any real day number, so it cannot collide with keys 1–31.
            this.SetRunAtDay(checkBoxLastDay, 99);
        }

        /// <summary>
        /// Tags a week-of-month box with its flag and routes both state changes to the header
        /// refresh for that group.
        /// </summary>
        private void SetNumberOfDay(StiCheckBox checkBox, StiWhichWeek id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(CheckBoxNumberOfDays_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(CheckBoxNumberOfDays_CheckedChanged);
        }

        private void InitNumberOfDays()
        {
            this.SetNumberOfDay(checkBoxFirst, StiWhichWeek.FirstWeek);
            this.SetNumberOfDay(checkBoxSecond, StiWhichWeek.SecondWeek);
            this.SetNumberOfDay(checkBoxThird, StiWhichWeek.ThirdWeek);
            this.SetNumberOfDay(checkBoxFourth, StiWhichWeek.FourthWeek);
            this.SetNumberOfDay(checkBoxLast, StiWhichWeek.LastWeek);
        }

        /// <summary>
        /// Same wiring for a weekday box, with the flag in Tag and both state changes refreshing
        /// the weekday header.
        /// </summary>
        private void SetDaysOfWeek(StiCheckBox checkBox, StiDaysOfTheWeek id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(CheckBoxDaysOfWeek_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(CheckBoxDaysOfWeek_CheckedChanged);
        }

        private void InitDaysOfWeek()
        {
            this.SetDaysOfWeek(checkBoxMonday, StiDaysOfTheWeek.Monday);
            this.SetDaysOfWeek(checkBoxTuesday, StiDaysOfTheWeek.Tuesday);
            this.SetDaysOfWeek(checkBoxWednesday, StiDaysOfTheWeek.Wednesday);
            this.SetDaysOfWeek(checkBoxThursday, StiDaysOfTheWeek.Thursday);
            this.SetDaysOfWeek(checkBoxFriday, StiDaysOfTheWeek.Friday);
            this.SetDaysOfWeek(checkBoxSaturday, StiDaysOfTheWeek.Saturday);
            this.SetDaysOfWeek(checkBoxSunday, StiDaysOfTheWeek.Sunday);
        }

        /// <summary>
        /// Same wiring for a month box, with both state changes refreshing the month header.
        /// </summary>
        private void SetRunAtMonth(StiCheckBox checkBox, StiMonthsOfTheYear id)
        {
            checkBox.Tag = id;
            checkBox.Checked += new RoutedEventHandler(CheckBoxMonths_CheckedChanged);
            checkBox.Unchecked += new RoutedEventHandler(CheckBoxMonths_CheckedChanged);
        }

        private void InitRunAtMonth()
        {
            this.SetRunAtMonth(checkBoxJanuary, StiMonthsOfTheYear.January);
            this.SetRunAtMonth(checkBoxFebruary, StiMonthsOfTheYear.February);
            this.SetRunAtMonth(checkBoxMarch, StiMonthsOfTheYear.March);
            this.SetRunAtMonth(checkBoxApril, StiMonthsOfTheYear.April);
            this.SetRunAtMonth(checkBoxMay, StiMonthsOfTheYear.May);
            this.SetRunAtMonth(checkBoxJune, StiMonthsOfTheYear.June);
            this.SetRunAtMonth(checkBoxJuly, StiMonthsOfTheYear.July);
            this.SetRunAtMonth(checkBoxAugust, StiMonthsOfTheYear.August);
            this.SetRunAtMonth(checkBoxSeptember, StiMonthsOfTheYear.September);
            this.SetRunAtMonth(checkBoxOctober, StiMonthsOfTheYear.October);
            this.SetRunAtMonth(checkBoxNovember, StiMonthsOfTheYear.November);
            this.SetRunAtMonth(checkBoxDecember, StiMonthsOfTheYear.December);
        }
        #endregion

        #region IStiTriggerFrequencyControl.Members
        /// <summary>
        /// Builds a trigger from the current selection. With the Day radio checked, it returns a
        /// StiMonthlyTrigger for explicit day numbers. In every other case, including when neither
        /// radio is checked, it returns a StiMonthlyDOWTrigger for week and weekday combinations.
        /// </summary>
        public StiTrigger GetTrigger()
        {
            // Read once up front because both branches apply it the same way.
            StiMonthsOfTheYear months = this.DataRunAtMonth;

            if (this.radioButtonDay.IsChecked == true)
            {
                var dataDay = this.DataRunAtDay;
                // Used only to test whether any day number is checked.
                var days = dataDay.Days.ToArray();

                // StartBoundary takes the time picker's value. The first constructor argument is a
                // literal 1, and the Run every value is not read here; only ApplyData stores it.
                StiMonthlyTrigger mt = new StiMonthlyTrigger(1, StiMonthsOfTheYear.AllMonths)
                {
                    StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                    RunOnLastDayOfMonth = dataDay.RunOnLastDayOfMonth
                };

                // With no day numbers checked, DaysOfMonth keeps whatever the constructor set,
                // unless RunOnLastDayOfMonth is on, which then alone carries the choice.
                if (days.Length != 0)
                    mt.DaysOfMonth = dataDay.Days.ToArray();
                else if (dataDay.RunOnLastDayOfMonth)
                    mt.DaysOfMonth = new int[0];

                // With no month checked, MonthsOfYear is not assigned and keeps what the
                // constructor produced when given AllMonths.
                if ((short)months != 0)
                    mt.MonthsOfYear = months;

                return mt;
            }
            else
            {
                // Zero-valued selections below are skipped in the same way, so each empty group
                // leaves in place what the constructor produced from its Sunday, AllMonths and
                // FirstWeek arguments.
                var daysOfWeek = this.DataDaysOfWeek;
                var weeks = this.DataNumberOfDays;

                StiMonthlyDOWTrigger dt = new StiMonthlyDOWTrigger(StiDaysOfTheWeek.Sunday, StiMonthsOfTheYear.AllMonths, StiWhichWeek.FirstWeek)
                {
                    StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                };

                // Each group is assigned only when something in it is checked.
                if ((short)months != 0)
                    dt.MonthsOfYear = months;

                if ((short)daysOfWeek != 0)
                    dt.DaysOfWeek = daysOfWeek;

                if ((short)weeks != 0)
                    dt.WeeksOfMonth = weeks;

                return dt;
            }
        }

        /// <summary>
        /// Reports true unconditionally for the monthly frequency.
        /// </summary>
        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Copies the control state into the scheduler item. Start time, interval and months are
        /// always written. The day fields are written only for the checked radio, so the stored
        /// values of the other mode stay as they were.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = this.intUpDownRunEvery.Value;

            // The two checks are independent: if neither radio is checked, IsMonthDays and both
            // sets of day fields are left untouched.
            if (this.radioButtonDay.IsChecked == true)
            {
                taskSchedulerItem.IsMonthDays = true;
                var dataRunAtDay = this.DataRunAtDay;
                // Stores an explicit array; an empty selection becomes an empty array, not null.
                taskSchedulerItem.DaysOfMonth = dataRunAtDay.Days.ToArray();
                taskSchedulerItem.RunOnLastDayOfMonth = dataRunAtDay.RunOnLastDayOfMonth;
            }

            if (this.radioButtonOn.IsChecked == true)
            {
                taskSchedulerItem.IsMonthDays = false;
                // Week and weekday flags may be zero if nothing is checked. They are stored as
                // they are, whereas GetTrigger skips zero values.
                taskSchedulerItem.WeeksOfMonth = this.DataNumberOfDays;
                taskSchedulerItem.DaysOfWeek = this.DataDaysOfWeek;
            }

            // Stored even when zero, whereas GetTrigger leaves MonthsOfYear unassigned for an
            // empty selection.
            taskSchedulerItem.MonthsOfYear = this.DataRunAtMonth;
        }

        /// <summary>
        /// Loads a scheduler item into the controls. The day-number group and the weekday group are
        /// both filled regardless of mode, so switching radio buttons later also shows the stored
        /// values of the other mode.
        /// </summary>
        public void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.timePickerRunAtTime.CurrentlySelectedDate = schedulerItem.StartBoundary;
            this.intUpDownRunEvery.Value = schedulerItem.Interval;

            // Only one radio is set here; the controls of both modes are still filled below.
            if (schedulerItem.IsMonthDays)
                this.radioButtonDay.IsChecked = true;
            else
                this.radioButtonOn.IsChecked = true;

            // Applied first so the last-day flag is set even when DaysOfMonth is null. The next
            // line replaces it with the full selection when day numbers exist.
            this.DataRunAtDay = new StiDataRunAtDay() { RunOnLastDayOfMonth = schedulerItem.RunOnLastDayOfMonth };
            // Copies the array into a new list, so later edits do not write into the item's array.
            // Each value must be 1–31 or 99, because the setter throws on other keys.
            if (schedulerItem.DaysOfMonth != null) this.DataRunAtDay = new StiDataRunAtDay() { RunOnLastDayOfMonth = schedulerItem.RunOnLastDayOfMonth, Days = new List<int>(schedulerItem.DaysOfMonth) };
            // Months, weekdays and weeks each map bit by bit onto their boxes.
            this.DataRunAtMonth = schedulerItem.MonthsOfYear;
            this.DataDaysOfWeek = schedulerItem.DaysOfWeek;
            this.DataNumberOfDays = schedulerItem.WeeksOfMonth;

            // The setters for months and weekdays suppress their handlers, so all four headers are
            // refreshed explicitly here.
            this.UpdateDataRunAtDayString();
            this.UpdateDataNumberOfDaysString();
            this.UpdateDataDaysOfWeekString();
            this.UpdateDataRunAtMonthString();
        }
        #endregion

        #region Methods.UpdateString
        /// <summary>
        /// The day header and its tooltip get the same summary, cut by GetWords at a 30-character
        /// limit.
        /// </summary>
        private void UpdateDataRunAtDayString()
        {
            this.buttonRunAtDay.ToolTip = this.buttonRunAtDay.Header = GetWords(this.GetRunAtDayString(), 30);
        }

        /// <summary>
        /// Week-of-month header and tooltip, with the shorter 13-character limit.
        /// </summary>
        private void UpdateDataNumberOfDaysString()
        {
            this.buttonNumberOfDays.ToolTip = this.buttonNumberOfDays.Header = GetWords(this.GetNumberOfDaysString(), 13);
        }

        /// <summary>
        /// Weekday header and tooltip, also limited to 13 characters.
        /// </summary>
        private void UpdateDataDaysOfWeekString()
        {
            this.buttonDaysOfWeek.ToolTip = this.buttonDaysOfWeek.Header = GetWords(this.GetDaysOfWeekString(), 13);
        }
        
        /// <summary>
        /// Shortens a comma-separated summary to whole items. Pieces are joined back with a comma
        /// and space until adding the next one would push the length past maxSymbols; then the text
        /// so far is returned with "..." appended. The first piece is always kept, even if it alone
        /// exceeds the limit, because the length test is skipped while trimStr is null. An empty
        /// string yields a single empty piece and returns an empty string.
        /// </summary>
        private string GetWords(string str, int maxSymbols)
        {
            // Split keeps any space that follows a comma as part of the next piece.
            string[] words = str.Split(',');
            string trimStr = null;
            foreach (var word in words)
            {
                var temp = trimStr == null ? word : trimStr + "," + " " + word;
                // Example with maxSymbols 13: if trimStr is 10 characters and the candidate with
                // the next piece would be 17, the result is those 10 characters plus "...".
                if (temp.Length > maxSymbols && trimStr != null)
                    return trimStr + "...";
                else
                    trimStr = temp;
            }
            // Reached when every piece fit: the whole rejoined text, with no ellipsis.
            return trimStr;
        }

        /// <summary>
        /// Builds the day summary: the all or none text for the two extremes, and otherwise the
        /// checked day numbers in ascending order followed by the last-day text.
        /// </summary>
        private string GetRunAtDayString()
        {
            var dataRunAtDay = this.DataRunAtDay;

            if (dataRunAtDay.IsAll())
                return StiLocalization.Get("Scheduler", "DayAll");

            if (dataRunAtDay.IsNone())
                return StiLocalization.Get("Scheduler", "DayNone");

            var builder = new StiStringBuilderEx();

            // One localized format string is reused for each day number; StiStringBuilderEx.Add
            // formats it with the number.
            var text = StiLocalization.Get("Scheduler", "DayDayX");
            // Testing 1 to 31 in order makes the text ascending whatever order Days holds. For
            // example, Days {15, 1} with the last-day flag gives the day-1 entry, the day-15
            // entry, then the last-day text, separated by commas.
            if (dataRunAtDay.Days.Contains(1)) builder.Add(text, 1);
            if (dataRunAtDay.Days.Contains(2)) builder.Add(text, 2);
            if (dataRunAtDay.Days.Contains(3)) builder.Add(text, 3);
            if (dataRunAtDay.Days.Contains(4)) builder.Add(text, 4);
            if (dataRunAtDay.Days.Contains(5)) builder.Add(text, 5);
            if (dataRunAtDay.Days.Contains(6)) builder.Add(text, 6);
            if (dataRunAtDay.Days.Contains(7)) builder.Add(text, 7);
            if (dataRunAtDay.Days.Contains(8)) builder.Add(text, 8);
            if (dataRunAtDay.Days.Contains(9)) builder.Add(text, 9);
            if (dataRunAtDay.Days.Contains(10)) builder.Add(text, 10);
            if (dataRunAtDay.Days.Contains(11)) builder.Add(text, 11);
            if (dataRunAtDay.Days.Contains(12)) builder.Add(text, 12);
            if (dataRunAtDay.Days.Contains(13)) builder.Add(text, 13);
            if (dataRunAtDay.Days.Contains(14)) builder.Add(text, 14);
            if (dataRunAtDay.Days.Contains(15)) builder.Add(text, 15);
            if (dataRunAtDay.Days.Contains(16)) builder.Add(text, 16);
            if (dataRunAtDay.Days.Contains(17)) builder.Add(text, 17);
            if (dataRunAtDay.Days.Contains(18)) builder.Add(text, 18);
            if (dataRunAtDay.Days.Contains(19)) builder.Add(text, 19);
            if (dataRunAtDay.Days.Contains(20)) builder.Add(text, 20);
            if (dataRunAtDay.Days.Contains(21)) builder.Add(text, 21);
            if (dataRunAtDay.Days.Contains(22)) builder.Add(text, 22);
            if (dataRunAtDay.Days.Contains(23)) builder.Add(text, 23);
            if (dataRunAtDay.Days.Contains(24)) builder.Add(text, 24);
            if (dataRunAtDay.Days.Contains(25)) builder.Add(text, 25);
            if (dataRunAtDay.Days.Contains(26)) builder.Add(text, 26);
            if (dataRunAtDay.Days.Contains(27)) builder.Add(text, 27);
            if (dataRunAtDay.Days.Contains(28)) builder.Add(text, 28);
            if (dataRunAtDay.Days.Contains(29)) builder.Add(text, 29);
            if (dataRunAtDay.Days.Contains(30)) builder.Add(text, 30);
            if (dataRunAtDay.Days.Contains(31)) builder.Add(text, 31);

            // The last-day text always comes after the numbered days.
            if (dataRunAtDay.RunOnLastDayOfMonth == true) builder.Add(StiLocalization.Get("Scheduler", "DayLast"));

            return builder.GetText();
        }

        /// <summary>
        /// Week-of-month summary. Only an exact match with AllWeeks gives the all text, and zero
        /// gives the none text; otherwise each set flag is listed from first to last.
        /// </summary>
        private string GetNumberOfDaysString()
        {
            var dataNumberOfDays = this.DataNumberOfDays;
            if (dataNumberOfDays == StiWhichWeek.AllWeeks)
                return StiLocalization.Get("Scheduler", "NumberOfDayAll");

            if ((short)dataNumberOfDays == 0)
                return StiLocalization.Get("Scheduler", "NumberOfDayNone");


            var builder = new StiStringBuilderEx();

            if (((short)dataNumberOfDays & (short)StiWhichWeek.FirstWeek) > 0)
                builder.Add(StiLocalization.Get("Scheduler", "NumberOfDayFirst"));

            if (((short)dataNumberOfDays & (short)StiWhichWeek.SecondWeek) > 0)
                builder.Add(StiLocalization.Get("Scheduler", "NumberOfDaySecond"));

            if (((short)dataNumberOfDays & (short)StiWhichWeek.ThirdWeek) > 0)
                builder.Add(StiLocalization.Get("Scheduler", "NumberOfDayThird"));

            if (((short)dataNumberOfDays & (short)StiWhichWeek.FourthWeek) > 0)
                builder.Add(StiLocalization.Get("Scheduler", "NumberOfDayFourth"));

            if (((short)dataNumberOfDays & (short)StiWhichWeek.LastWeek) > 0)
                builder.Add(StiLocalization.Get("Scheduler", "NumberOfDayLast"));

            return builder.GetText();
        }

        /// <summary>
        /// Weekday summary with the same pattern: an exact AllDays match, zero, or the checked
        /// names from Monday through Sunday.
        /// </summary>
        private string GetDaysOfWeekString()
        {
            var dataDaysOfWeek = this.DataDaysOfWeek;
            if (dataDaysOfWeek == StiDaysOfTheWeek.AllDays)
                return StiLocalization.Get("Scheduler", "DaysOfWeekAll");

            if ((short)dataDaysOfWeek == 0)
                return StiLocalization.Get("Scheduler", "DaysOfWeekNone");


            var builder = new StiStringBuilderEx();

            // Each test reads DataDaysOfWeek again, rebuilding the flags from the checkboxes. This
            // matches the local copy as long as no box changes while the method runs.
            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Monday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DayMonday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Tuesday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DayTuesday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Wednesday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DayWednesday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Thursday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DayThursday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Friday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DayFriday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Saturday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DaySaturday"));

            if (((short)this.DataDaysOfWeek & (short)StiDaysOfTheWeek.Sunday) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "DaySunday"));

            return builder.GetText();
        }

        /// <summary>
        /// The month header and its tooltip share the summary, limited to 30 characters like the
        /// day header.
        /// </summary>
        private void UpdateDataRunAtMonthString()
        {
            this.buttonRunAtMonth.ToolTip = this.buttonRunAtMonth.Header = GetWords(this.GetRunAtMonthString(), 30);
        }

        /// <summary>
        /// Month summary: the all text for an exact AllMonths match, the none text for zero, and
        /// otherwise the checked month names from January through December. DataRunAtMonth is
        /// re-read for every test.
        /// </summary>
        private string GetRunAtMonthString()
        {
            if (this.DataRunAtMonth == StiMonthsOfTheYear.AllMonths)
                return StiLocalization.Get("Scheduler", "MonthAll");

            if ((short)this.DataRunAtMonth == 0)
                return StiLocalization.Get("Scheduler", "MonthNone");


            var builder = new StiStringBuilderEx();

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.January) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthJanuary"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.February) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthFebruary"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.March) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthMarch"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.April) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthApril"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.May) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthMay"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.June) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthJune"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.July) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthJuly"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.August) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthAugust"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.September) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthSeptember"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.October) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthOctober"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.November) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthNovember"));

            if (((short)DataRunAtMonth & (short)StiMonthsOfTheYear.December) > 0)
                builder.Add(StiLocalization.Get("A_WebViewer", "MonthDecember"));

            return builder.GetText();
        }
        #endregion

        #region Events
        /// <summary>
        /// Checks all 32 day boxes, including the last-day box, so IsAll holds and the header shows
        /// the all text. The handler is silenced during the loop.
        /// </summary>
        private void ButtonAllDays_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            foreach (var checkBox in this.daysCache.Values)
                checkBox.IsChecked = true;
            this.lockUpdate = false;

            // One refresh after the loop replaces the 32 suppressed ones.
            this.UpdateDataRunAtDayString();
        }

        /// <summary>
        /// Clears all day boxes, including the last-day box, so IsNone holds afterwards and the
        /// header shows the none text.
        /// </summary>
        private void ButtonNoneDays_Click(object sender, RoutedEventArgs e)
        {
            this.lockUpdate = true;
            foreach (var checkBox in this.daysCache.Values)
                checkBox.IsChecked = false;
            this.lockUpdate = false;

            this.UpdateDataRunAtDayString();
        }

        /// <summary>
        /// Shared by all 32 day boxes for both Checked and Unchecked. It is ignored during bulk
        /// changes, which refresh the header themselves.
        /// </summary>
        private void CheckBoxDay_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate) return;

            this.UpdateDataRunAtDayString();
        }

        /// <summary>
        /// Also fires for each box changed by the DataNumberOfDays setter, since that setter does
        /// not raise lockUpdate.
        /// </summary>
        private void CheckBoxNumberOfDays_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate == true)
                return;

            this.UpdateDataNumberOfDaysString();
        }

        /// <summary>
        /// Returns at once if a bulk update is already in progress; otherwise it checks all five
        /// week boxes under lockUpdate and refreshes the header once.
        /// </summary>
        private void ButtonAllNumberOfDays_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate == true)
                return;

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
        /// Same as the all button but clears the five week boxes, leaving the summary at the none
        /// text.
        /// </summary>
        private void ButtonNoneNumberOfDays_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate == true)
                return;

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
        /// Refreshes the weekday header after a single user change; bulk setters and buttons skip
        /// this through lockUpdate.
        /// </summary>
        private void CheckBoxDaysOfWeek_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate == true)
                return;

            this.UpdateDataDaysOfWeekString();
        }

        /// <summary>
        /// Checks every weekday box with the handler silenced, then refreshes the header once.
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
        /// Refreshes the month header after a single user change, unless a bulk update holds
        /// lockUpdate.
        /// </summary>
        private void CheckBoxMonths_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockUpdate == true)
                return;

            this.UpdateDataRunAtMonthString();
        }

        /// <summary>
        /// Checks every month with the handler silenced, then refreshes the month header once.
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
        /// Clears every month with the handler silenced, so the header shows the none text.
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

        #region Classes
        /// <summary>
        /// Joins summary pieces with a comma and space, adding the separator only before the second
        /// and later pieces so the text never starts with it. GetText on an empty builder returns
        /// an empty string.
        /// </summary>
        private class StiStringBuilderEx
        {
            #region Fields
            private const string sep = ", ";
            private StringBuilder builder = new StringBuilder();
            #endregion

            #region Methods
            public string GetText()
            {
                return this.builder.ToString();
            }

            /// <summary>
            /// Appends the format with index as its single argument, for example the day-number
            /// format with 15.
            /// </summary>
            public void Add(string format, int index)
            {
                if (this.builder.Length > 0) this.builder.Append(sep);
                this.builder.AppendFormat(format, index);
            }

            /// <summary>
            /// Appends fixed text such as a weekday, a month or the last-day caption.
            /// </summary>
            public void Add(string text)
            {
                if (this.builder.Length > 0) this.builder.Append(sep);
                this.builder.Append(text);
            }
            #endregion
        }
        #endregion
    }
}
