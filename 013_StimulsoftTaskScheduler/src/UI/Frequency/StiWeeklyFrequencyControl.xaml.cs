/*
 * Edits a weekly schedule made of a start time, a week interval and a set of weekdays held in
 * seven check boxes. DataDaysOfWeek converts between those check boxes and a StiDaysOfTheWeek flag
 * set. InitData and ApplyData move the time, interval and days between the controls and a
 * scheduler item, and GetTrigger builds a weekly trigger from them. A header button shows the
 * chosen days as shortened text, refreshed after loading, after the all and none buttons, and on
 * check box changes unless the setter's lock is on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.TaskScheduler;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.Base.Localization;
using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI.Frequency
{    
    [DesignTimeVisible(false)]
    public partial class StiWeeklyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        /// <summary>
        /// True only while the DataDaysOfWeek setter changes the boxes, so
        /// CheckBoxDaysOfWeek_CheckedChanged does not rebuild the header seven times from a
        /// half-updated set.
        /// </summary>
        private bool lockDaysOfWeek = false;
        
        public StiWeeklyFrequencyControl()
        {
            InitializeComponent();
            Localize();
            UpdateDaysOfWeekString();
        }

        public StiDaysOfTheWeek DataDaysOfWeek
        {
            // Only a check box whose IsChecked is exactly true adds its flag, and null counts as
            // unchecked. Monday and Friday checked gives Monday | Friday, and none checked gives
            // the zero value.
            get
            {
                StiDaysOfTheWeek daysOfWeek = default(StiDaysOfTheWeek);
                if (this.checkBoxMonday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Monday;
                if (this.checkBoxTuesday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Tuesday;
                if (this.checkBoxWednesday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Wednesday;
                if (this.checkBoxThursday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Thursday;
                if (this.checkBoxFriday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Friday;
                if (this.checkBoxSaturday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Saturday;
                if (this.checkBoxSunday.IsChecked == true) daysOfWeek |= StiDaysOfTheWeek.Sunday;
                return daysOfWeek;
            }
            set
            {
                // A box is checked when its flag bit is present in value, so Monday | Sunday
                // checks those two and clears the other five. The header is not refreshed here, so
                // the caller must refresh it afterwards.
                lockDaysOfWeek = true;
                this.checkBoxMonday.IsChecked = (value & StiDaysOfTheWeek.Monday) > 0;
                this.checkBoxTuesday.IsChecked = (value & StiDaysOfTheWeek.Tuesday) > 0;
                this.checkBoxWednesday.IsChecked = (value & StiDaysOfTheWeek.Wednesday) > 0;
                this.checkBoxThursday.IsChecked = (value & StiDaysOfTheWeek.Thursday) > 0;
                this.checkBoxFriday.IsChecked = (value & StiDaysOfTheWeek.Friday) > 0;
                this.checkBoxSaturday.IsChecked = (value & StiDaysOfTheWeek.Saturday) > 0;
                this.checkBoxSunday.IsChecked = (value & StiDaysOfTheWeek.Sunday) > 0;
                lockDaysOfWeek = false;
            }
        }

        private void Localize()
        {
            this.labelRunAtTime.Text = StiLocalization.Get("Scheduler", "LabelRunAtTime");
            this.labelDaysOfWeek.Text = StiLocalization.Get("Scheduler", "LabelDaysOfWeek");

            this.checkBoxMonday.Content = StiLocalization.Get("A_WebViewer", "DayMonday");
            this.checkBoxTuesday.Content = StiLocalization.Get("A_WebViewer", "DayTuesday");
            this.checkBoxWednesday.Content = StiLocalization.Get("A_WebViewer", "DayWednesday");
            this.checkBoxThursday.Content = StiLocalization.Get("A_WebViewer", "DayThursday");
            this.checkBoxFriday.Content = StiLocalization.Get("A_WebViewer", "DayFriday");
            this.checkBoxSaturday.Content = StiLocalization.Get("A_WebViewer", "DaySaturday");
            this.checkBoxSunday.Content = StiLocalization.Get("A_WebViewer", "DaySunday");

            this.buttonAllDays.Content = StiLocalization.Get("Scheduler", "DayAll");
            this.buttonNoneDays.Content = StiLocalization.Get("Scheduler", "DayNone");

            this.labelRunEvery.Text = StiLocalization.Get("Scheduler", "LabelRunEvery");
        }

        public StiTrigger GetTrigger()
        { 
            // Sunday and 1 are only starting values. The initializer takes the start time and the
            // week interval from the controls, with the interval cast to short.
            StiWeeklyTrigger trigger = new StiWeeklyTrigger(StiDaysOfTheWeek.Sunday, 1) 
            {
                StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                WeeksInterval = (short)this.intUpDownRunEvery.Value
            };
            // The checked days replace Sunday only when at least one box is checked. With none
            // checked the trigger keeps Sunday, while ApplyData stores the empty set.
            StiDaysOfTheWeek daysOfWeek = this.DataDaysOfWeek;
            if (daysOfWeek != default(StiDaysOfTheWeek))
                trigger.DaysOfWeek = daysOfWeek;
            return trigger;
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = this.intUpDownRunEvery.Value;
            taskSchedulerItem.DaysOfWeek = this.DataDaysOfWeek;
        }

        public void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.timePickerRunAtTime.CurrentlySelectedDate = schedulerItem.StartBoundary;
            this.intUpDownRunEvery.Value = schedulerItem.Interval;
            // The setter holds the lock, so no per-box refresh happens; the next line refreshes
            // the header once from the final set.
            this.DataDaysOfWeek = schedulerItem.DaysOfWeek;
            UpdateDaysOfWeekString();
        }

        private void UpdateDaysOfWeekString()
        {
            // The same shortened text, limited to about 20 characters, becomes both the header and
            // its tooltip.
            string strDaysOfWeek = this.GetWords(this.GetDaysOfWeekString(), 20);
            this.buttonDaysOfWeek.ToolTip = strDaysOfWeek;
            this.buttonDaysOfWeek.Header = strDaysOfWeek;
        }

        /// <summary>
        /// Rejoins the comma-separated pieces one at a time and stops before the first piece that
        /// would push the text past maxSymbols, appending "..." instead. The first piece is always
        /// kept whole, because the length test needs a non-null result. With a limit of 20, a
        /// 25-character first piece is returned as is.
        /// </summary>
        private String GetWords(String str, int maxSymbols)
        {
            var words = str.Split(',');

            String result = null;

            foreach (String word in words)
            {
                // Pieces from Split keep any spaces that followed the commas in str, and a comma
                // and a space are inserted before each later piece.
                String newStr = result == null ? word : string.Format("{0}{1} {2}", result, ",", word);

                if (newStr.Length > maxSymbols && result != null)
                {
                    return string.Format("{0}...", result);
                }
                result = newStr;
            }

            // Reached when every piece fits. Split returns at least one piece, so result is not
            // null here.
            return result;
        }

        /// <summary>
        /// Returns the localized all-days or no-days text for those exact sets. Otherwise it
        /// returns the checked day names in Monday-to-Sunday order joined by ", ", so Sunday and
        /// Monday give Monday first. Each test reads DataDaysOfWeek again, rebuilding the flags
        /// from the boxes.
        /// </summary>
        private String GetDaysOfWeekString()
        {
            if (this.DataDaysOfWeek == StiDaysOfTheWeek.AllDays)
                return StiLocalization.Get("Scheduler", "DayAll");

            else if (this.DataDaysOfWeek == default(StiDaysOfTheWeek))
                return StiLocalization.Get("Scheduler", "DayNone");

            else
            {
                string DOWString = string.Empty;
                string sep = ", ";
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Monday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DayMonday") : StiLocalization.Get("A_WebViewer", "DayMonday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Tuesday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DayTuesday") : StiLocalization.Get("A_WebViewer", "DayTuesday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Wednesday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DayWednesday") : StiLocalization.Get("A_WebViewer", "DayWednesday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Thursday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DayThursday") : StiLocalization.Get("A_WebViewer", "DayThursday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Friday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DayFriday") : StiLocalization.Get("A_WebViewer", "DayFriday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Saturday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DaySaturday") : StiLocalization.Get("A_WebViewer", "DaySaturday");
                }
                if ((this.DataDaysOfWeek & StiDaysOfTheWeek.Sunday) > 0)
                {
                    DOWString += DOWString.Length > 0 ? sep + StiLocalization.Get("A_WebViewer", "DaySunday") : StiLocalization.Get("A_WebViewer", "DaySunday");
                }

                return DOWString;                
            }
        }

        private void CheckBoxDaysOfWeek_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // The setter's caller refreshes once after the lock is released.
            if (lockDaysOfWeek) return;
            UpdateDaysOfWeekString();
        }

        private void ButtonAllDays_Click(object sender, RoutedEventArgs e)
        {
            this.checkBoxMonday.IsChecked = true;
            this.checkBoxTuesday.IsChecked = true;
            this.checkBoxWednesday.IsChecked = true;
            this.checkBoxThursday.IsChecked = true;
            this.checkBoxFriday.IsChecked = true;
            this.checkBoxSaturday.IsChecked = true;
            this.checkBoxSunday.IsChecked = true;
            // The explicit refresh keeps the header current regardless of whether the box changes
            // already triggered one.
            UpdateDaysOfWeekString();
        }

        private void ButtonNoneDays_Click(object sender, RoutedEventArgs e)
        {
            this.checkBoxMonday.IsChecked = false;
            this.checkBoxTuesday.IsChecked = false;
            this.checkBoxWednesday.IsChecked = false;
            this.checkBoxThursday.IsChecked = false;
            this.checkBoxFriday.IsChecked = false;
            this.checkBoxSaturday.IsChecked = false;
            this.checkBoxSunday.IsChecked = false;
            // With every box cleared DataDaysOfWeek is zero, so the header shows the no-days text.
            UpdateDaysOfWeekString();
        }
    }
}
