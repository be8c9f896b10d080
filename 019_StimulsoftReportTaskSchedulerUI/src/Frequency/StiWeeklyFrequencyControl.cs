/*
 * Weekly schedule panel with seven day checkboxes. DataDaysOfWeek folds the checked boxes into one
 * flags value and can also set the boxes from one. The days button shows a shortened, readable
 * list of that selection, rebuilt after each change. GetTrigger builds a weekly trigger from the
 * time picker, the weeks spinner and the selected days, and ApplyData copies the same values onto
 * a scheduler item.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Report;
using Stimulsoft.Report.TaskScheduler;
using Stimulsoft.Report.Wpf.Services;
using Stimulsoft.Report.TaskScheduler.Core.Trigger;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.TaskScheduler.SaveLoad;
using Stimulsoft.Report.Wpf;
using System.Windows.Markup;
#endregion

namespace Stimulsoft.Report.TaskScheduler.UI.Frequency
{
    /// <summary>
    /// Interaction logic for StiWeeklyFrequencyControl.xaml
    /// </summary>
    public partial class StiWeeklyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Variables

        private StiSettingsShedulerControl settingsShedulerControl;
        /// <summary>
        /// True only while the DataDaysOfWeek setter is writing the checkboxes, so
        /// CheckBoxDaysOfWeek_CheckedChanged skips its refresh until the setter does one at the
        /// end.
        /// </summary>
        private bool lockDaysOfWeek = false;

        #endregion

        #region Properties
        /// <summary>
        /// The getter ORs one flag for each checked box, so Monday and Friday checked give Monday |
        /// Friday, and no box checked gives None; a null IsChecked counts as unchecked.
        /// </summary>
        public StiDaysOfTheWeek DataDaysOfWeek
        {
            get 
            {
                var daysOfWeek = StiDaysOfTheWeek.None;

                if (checkBoxMonday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Monday;

                if (checkBoxTuesday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Tuesday;

                if (checkBoxWednesday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Wednesday;

                if (checkBoxThursday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Thursday;

                if (checkBoxFriday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Friday;

                if (checkBoxSaturday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Saturday;

                if (checkBoxSunday.IsChecked == true)
                    daysOfWeek = daysOfWeek | StiDaysOfTheWeek.Sunday;

                return daysOfWeek;
            }
            set
            {
                this.lockDaysOfWeek = true;
                // A box is checked when value shares its flag, so Monday | Sunday checks exactly
                // those two boxes and clears the other five.
                checkBoxMonday.IsChecked = ((value & StiDaysOfTheWeek.Monday) > 0);
                checkBoxTuesday.IsChecked = ((value & StiDaysOfTheWeek.Tuesday) > 0);
                checkBoxWednesday.IsChecked = ((value & StiDaysOfTheWeek.Wednesday) > 0);
                checkBoxThursday.IsChecked = ((value & StiDaysOfTheWeek.Thursday) > 0);
                checkBoxFriday.IsChecked = ((value & StiDaysOfTheWeek.Friday) > 0);
                checkBoxSaturday.IsChecked = ((value & StiDaysOfTheWeek.Saturday) > 0);
                checkBoxSunday.IsChecked = ((value & StiDaysOfTheWeek.Sunday) > 0);
                this.lockDaysOfWeek = false;
                // The label is refreshed once here, after the lock is released.
                UpdateDaysOfWeekString();
            }
        }
        #endregion

        #region Methods
        public StiWeeklyFrequencyControl(StiSettingsShedulerControl settingsShedulerControl)
        {
            InitializeComponent();
            this.settingsShedulerControl = settingsShedulerControl;
            // Fills the days button from the checkbox state set up by InitializeComponent.
            UpdateDaysOfWeekString();
        }

        public StiTrigger GetTrigger()
        {
            // If no box is checked, the assignment below is skipped, leaving whatever days this
            // constructor call with Sunday sets up.
            StiWeeklyTrigger stiTrigger = new StiWeeklyTrigger(StiDaysOfTheWeek.Sunday, 1);
            stiTrigger.StartBoundary = timePickerRunAtTime.CurrentlySelectedDate;
            stiTrigger.WeeksInterval = (short)this.intUpDownRunEvery.Value;
            StiDaysOfTheWeek daysOfWeek = DataDaysOfWeek;
            if (daysOfWeek != StiDaysOfTheWeek.None)
                stiTrigger.DaysOfWeek = daysOfWeek;
            return stiTrigger;
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Unlike GetTrigger, the days are stored even when they are None.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = intUpDownRunEvery.Value;
            taskSchedulerItem.DaysOfWeek = DataDaysOfWeek;
        }

        private void UpdateDaysOfWeekString()
        {
            var daysOfWeekString = GetDaysOfWeekString();

            // The same shortened text becomes both the tooltip and the content, cut at 20
            // characters.
            this.buttonDaysOfWeek.ToolTip =
            this.buttonDaysOfWeek.Content = GetWords(daysOfWeekString, 20);
        }

        /// <summary>
        /// Joins the comma-separated words back together until adding the next one would pass
        /// maxSymbols, then ends with "...". The first word is always kept whatever its length, and
        /// a string with no comma comes back unchanged. For "Monday, Tuesday, Wednesday" and 20,
        /// the first two join to 16 characters and adding Wednesday would reach 28, so the result
        /// is those two plus "...".
        /// </summary>
        private string GetWords(string str, int maxSymbols)
        {
            var strWords = str.Split(new char[] { ',' });
            string res = null;

            foreach (var word in strWords)
            {
                var newRes = res == null ? word : string.Format("{0}{1} {2}", res, ",", word);
                if (newRes.Length > maxSymbols && res != null)
                    return string.Format("{0}...", res);
                else
                    res = newRes;
            }

            return res;
        }

        /// <summary>
        /// Returns "All" or "None" for those two exact values. Otherwise it returns the checked day
        /// names from Monday to Sunday joined by ", ", which GetWords then shortens.
        /// </summary>
        private string GetDaysOfWeekString()
        {
            if (DataDaysOfWeek == StiDaysOfTheWeek.AllDays)
                return "All";
            else if (DataDaysOfWeek == StiDaysOfTheWeek.None)
                return "None";
            else
            {
                string str = string.Empty;
                var delimiter = ", ";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Monday) > 0)
                    str += str.Length > 0 ? (delimiter + "Monday") : "Monday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Tuesday) > 0)
                    str += str.Length > 0 ? (delimiter + "Tuesday") : "Tuesday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Wednesday) > 0)
                    str += str.Length > 0 ? (delimiter + "Wednesday") : "Wednesday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Thursday) > 0)
                    str += str.Length > 0 ? (delimiter + "Thursday") : "Thursday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Friday) > 0)
                    str += str.Length > 0 ? (delimiter + "Friday") : "Friday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Saturday) > 0)
                    str += str.Length > 0 ? (delimiter + "Saturday") : "Saturday";

                if ((DataDaysOfWeek & StiDaysOfTheWeek.Sunday) > 0)
                    str += str.Length > 0 ? (delimiter + "Sunday") : "Sunday";

                return str;
            }
        }
        #endregion

        #region Handlers
        private void CheckBoxDaysOfWeek_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockDaysOfWeek) return;

            UpdateDaysOfWeekString();
        }

        /// <summary>
        /// Checks every box without taking the lock, so the checked-changed handler may also
        /// refresh the label before the final refresh below.
        /// </summary>
        private void ButtonAllDays_Click(object sender, RoutedEventArgs e)
        {
            checkBoxMonday.IsChecked = true;
            checkBoxTuesday.IsChecked = true;
            checkBoxWednesday.IsChecked = true;
            checkBoxThursday.IsChecked = true;
            checkBoxFriday.IsChecked = true;
            checkBoxSaturday.IsChecked = true;
            checkBoxSunday.IsChecked = true;
            UpdateDaysOfWeekString();
        }

        /// <summary>
        /// After every box is cleared, the label reads "None", and GetTrigger leaves the trigger's
        /// constructor days in place.
        /// </summary>
        private void ButtonNoneDays_Click(object sender, RoutedEventArgs e)
        {
            checkBoxMonday.IsChecked = false;
            checkBoxTuesday.IsChecked = false;
            checkBoxWednesday.IsChecked = false;
            checkBoxThursday.IsChecked = false;
            checkBoxFriday.IsChecked = false;
            checkBoxSaturday.IsChecked = false;
            checkBoxSunday.IsChecked = false;
            UpdateDaysOfWeekString();
        }
        #endregion

    }
}
