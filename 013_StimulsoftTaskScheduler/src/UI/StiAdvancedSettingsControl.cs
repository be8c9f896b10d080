/*
 * Edits the advanced scheduling options of a task: the repetition interval and duration, the
 * random delay, the execution time limit, the end boundary and the enabled flag. Each amount is a
 * pair of boxes, a number box ending in 1 and a unit box ending in 2. The Get methods turn such a
 * pair into a TimeSpan by reading the unit's index. InitData loads an existing item into the boxes
 * and Validate checks the typed amounts. ApplyData or SetTriggerRepeat then write the ticked
 * options to a StiTaskSchedulerItem or to a StiTrigger.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace Stimulsoft.TaskScheduler.UI
{
    /// <summary>
    /// Interaction logic for StiAdvancedSettingsControl.xaml
    /// </summary>
    public partial class StiAdvancedSettingsControl : UserControl
    {
        #region Fields
        StiShedulerWindow shedulerWindow;
        /// <summary>
        /// Validate uses it to bring the common page forward before it focuses a rejected box.
        /// </summary>
        StiSettingsShedulerControl settingsControl;
        #endregion

        public StiAdvancedSettingsControl(StiShedulerWindow shedulerWindow, StiSettingsShedulerControl settingsControl)
        {
            InitializeComponent();

            this.shedulerWindow = shedulerWindow;
            this.settingsControl = settingsControl;

            this.comboBoxRepeatTaskEvery1.ItemsSource = new string[] { "0.25", "0.5", "0.75", "1", "5", "10", "15", "30" };
            this.comboBoxRandomDelay1.ItemsSource = new string[] { "0.25", "0.5", "0.75", "1", "5", "10", "15", "30" };
            // The duration list (comboBoxInterval1, beside "for a duration of") alone offers
            // "Indefinitely", which is read back as a zero span and skips number validation.
            this.comboBoxInterval1.ItemsSource = new string[] { "Indefinitely", "0.25", "0.5", "0.75", "1", "5", "10", "15", "30" };
            this.comboBoxExecutionTimeLimit1.ItemsSource = new string[] { "0.25", "0.5", "0.75", "1", "5", "10", "15", "30" };

            // Index 3 selects "1" in the three lists without the extra first entry; in the
            // duration list index 4 also selects "1", because "Indefinitely" shifts every entry by
            // one.
            this.comboBoxRepeatTaskEvery1.SelectedIndex = 3;
            this.comboBoxRandomDelay1.SelectedIndex = 3;
            this.comboBoxInterval1.SelectedIndex = 4;
            // The execution time limit list has no "Indefinitely" entry, so index 4 here selects
            // "5". With the days unit chosen in Localize, the default limit is 5 days. The
            // duration default is 1 day, and the repeat and delay defaults are 1 minute.
            this.comboBoxExecutionTimeLimit1.SelectedIndex = 4;

            // Localize runs after the number defaults are set; it fills the four unit lists and
            // picks their default units, and InitData can later replace both.
            Localize();
        }

        /// <summary>
        /// Each unit list is cleared before it is filled, so a second call does not duplicate
        /// entries. The order minutes, hours, days must stay fixed, because the Get methods and
        /// InitData treat index 0, 1 and 2 as those units.
        /// </summary>
        private void Localize()
        {
            this.comboBoxRepeatTaskEvery2.Items.Clear();
            this.comboBoxRepeatTaskEvery2.Items.Add("minutes");
            this.comboBoxRepeatTaskEvery2.Items.Add("hours");
            this.comboBoxRepeatTaskEvery2.Items.Add("days");
            this.comboBoxRepeatTaskEvery2.SelectedIndex = 0;

            this.comboBoxInterval2.Items.Clear();
            this.comboBoxInterval2.Items.Add("minutes");
            this.comboBoxInterval2.Items.Add("hours");
            this.comboBoxInterval2.Items.Add("days");
            this.comboBoxInterval2.SelectedIndex = 2;


            this.comboBoxRandomDelay2.Items.Clear();
            this.comboBoxRandomDelay2.Items.Add("minutes");
            this.comboBoxRandomDelay2.Items.Add("hours");
            this.comboBoxRandomDelay2.Items.Add("days");
            this.comboBoxRandomDelay2.SelectedIndex = 0;

            this.comboBoxExecutionTimeLimit2.Items.Clear();
            this.comboBoxExecutionTimeLimit2.Items.Add("minutes");
            this.comboBoxExecutionTimeLimit2.Items.Add("hours");
            this.comboBoxExecutionTimeLimit2.Items.Add("days");            
            this.comboBoxExecutionTimeLimit2.SelectedIndex = 2;
        }

        #region Methods
        /// <summary>
        /// Reads an amount box. The suggestions are written with a dot, so they are read with the
        /// invariant culture; an amount typed with the current culture's separator, such as "0,5",
        /// is read with the current culture.
        /// </summary>
        static bool TryParseAmount(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, out value);
        }

        /// <summary>
        /// Converts the duration amount and its unit to a span, with "Indefinitely" matched
        /// case-insensitively and mapped to a zero span. Text that does not parse leaves the
        /// value at 0, so the result is a zero span, not an exception; for example, "0.25" with
        /// hours gives 15 minutes.
        /// </summary>
        TimeSpan GetRepetitionDuration()
        {
            double value;
            TryParseAmount(this.comboBoxInterval1.Text, out value);

            if (this.comboBoxInterval1.Text.ToLowerInvariant() == "indefinitely")
                value = 0.0;

            // Index 0 is minutes and index 1 is hours, as added in Localize; any other index,
            // including -1 when nothing is selected, falls through to days. For example, "5" with
            // index 1 gives 5 hours.
            if (this.comboBoxInterval2.SelectedIndex == 0) return TimeSpan.FromMinutes(value);
            if (this.comboBoxInterval2.SelectedIndex == 1) return TimeSpan.FromHours(value);
            return TimeSpan.FromDays(value);
        }

        /// <summary>
        /// Same conversion for the repeat-every amount, the repetition interval.
        /// </summary>
        TimeSpan GetRepetitionInternal()
        {
            double value;
            TryParseAmount(comboBoxRepeatTaskEvery1.Text, out value);

            // The repeat list offers no "Indefinitely" entry, but typed text equal to it is still
            // read as a zero interval.
            if (this.comboBoxRepeatTaskEvery1.Text.ToLowerInvariant() == "indefinitely")
                value = 0.0;

            if (this.comboBoxRepeatTaskEvery2.SelectedIndex == 0) return TimeSpan.FromMinutes(value);
            if (this.comboBoxRepeatTaskEvery2.SelectedIndex == 1) return TimeSpan.FromHours(value);
            return TimeSpan.FromDays(value);
        }

        /// <summary>
        /// Converts the random delay amount and its unit in the same way; there is no
        /// "Indefinitely" case, and text that does not parse gives a zero delay.
        /// </summary>
        TimeSpan GetDelay()
        {
            double value;
            TryParseAmount(this.comboBoxRandomDelay1.Text, out value);

            if (this.comboBoxRandomDelay2.SelectedIndex == 0) return TimeSpan.FromMinutes(value);
            if (this.comboBoxRandomDelay2.SelectedIndex == 1) return TimeSpan.FromHours(value);
            return TimeSpan.FromDays(value);
        }

        /// <summary>
        /// Converts the execution time limit amount and its unit in the same way; text that does
        /// not parse gives a zero span.
        /// </summary>
        TimeSpan GetExecutionTimeLimit()
        {
            double value;
            TryParseAmount(this.comboBoxExecutionTimeLimit1.Text, out value);

            if (this.comboBoxExecutionTimeLimit2.SelectedIndex == 0) return TimeSpan.FromMinutes(value);
            if (this.comboBoxExecutionTimeLimit2.SelectedIndex == 1) return TimeSpan.FromHours(value);
            return TimeSpan.FromDays(value);
        }

        /// <summary>
        /// Loads a stored item into the controls. A section is filled only when its value is set;
        /// when the value is null, its check box and boxes keep what the constructor or an earlier
        /// call left there. Each span is shown in its largest nonzero unit as a whole number, and
        /// the smaller parts are dropped.
        /// </summary>
        internal void InitData(StiTaskSchedulerItem schedulerItem)
        {
            #region Repeat Section
            if (schedulerItem.RepetitionPattern != null)
            {
                this.checkBoxRepeat.IsChecked = true;
                // Days, Hours and Minutes are the span's components, not totals. So 1 day 6 hours
                // shows "1" days, 90 minutes shows "1" hours, 45 minutes shows "45" minutes, and a
                // zero span shows "0" minutes.
                if (schedulerItem.RepetitionPattern.Interval.Days > 0)
                {
                    this.comboBoxRepeatTaskEvery2.SelectedIndex = 2;
                    this.comboBoxRepeatTaskEvery1.Text = schedulerItem.RepetitionPattern.Interval.Days.ToString();
                }
                else if (schedulerItem.RepetitionPattern.Interval.Hours > 0)
                {
                    this.comboBoxRepeatTaskEvery2.SelectedIndex = 1;
                    this.comboBoxRepeatTaskEvery1.Text = schedulerItem.RepetitionPattern.Interval.Hours.ToString();
                }
                else
                {
                    this.comboBoxRepeatTaskEvery2.SelectedIndex = 0;
                    this.comboBoxRepeatTaskEvery1.Text = schedulerItem.RepetitionPattern.Interval.Minutes.ToString();
                }

                // A zero duration, which GetRepetitionDuration produces for "Indefinitely", comes
                // back as "0" minutes rather than as the "Indefinitely" entry.
                if (schedulerItem.RepetitionPattern.Duration.Days > 0)
                {
                    this.comboBoxInterval2.SelectedIndex = 2;
                    this.comboBoxInterval1.Text = schedulerItem.RepetitionPattern.Duration.Days.ToString();
                }
                else if (schedulerItem.RepetitionPattern.Duration.Hours > 0)
                {
                    this.comboBoxInterval2.SelectedIndex = 1;
                    this.comboBoxInterval1.Text = schedulerItem.RepetitionPattern.Duration.Hours.ToString();
                }
                else
                {
                    this.comboBoxInterval2.SelectedIndex = 0;
                    this.comboBoxInterval1.Text = schedulerItem.RepetitionPattern.Duration.Minutes.ToString();
                }
            }            
            #endregion

            #region Random Delay
            if (schedulerItem.Delay != null)
            {
                this.checkBoxRandomDelay.IsChecked = true;
                // The fallback only unwraps the nullable value, which the check above has already
                // found to be set.
                TimeSpan delay = schedulerItem.Delay ?? new TimeSpan();
                if (delay.Days > 0)
                {
                    this.comboBoxRandomDelay2.SelectedIndex = 2;
                    this.comboBoxRandomDelay1.Text = delay.Days.ToString();
                }
                else if (delay.Hours > 0)
                {
                    this.comboBoxRandomDelay2.SelectedIndex = 1;
                    this.comboBoxRandomDelay1.Text = delay.Hours.ToString();
                }
                else
                {
                    this.comboBoxRandomDelay2.SelectedIndex = 0;
                    this.comboBoxRandomDelay1.Text = delay.Minutes.ToString();
                }
            }
            #endregion

            #region Execution time limit
            if (schedulerItem.ExecutionTimeLimit != null)
            {
                this.checkBoxExecutionTimeLimit.IsChecked = true;
                TimeSpan delay = schedulerItem.ExecutionTimeLimit ?? new TimeSpan();
                if (delay.Days > 0)
                {
                    this.comboBoxExecutionTimeLimit2.SelectedIndex = 2;
                    this.comboBoxExecutionTimeLimit1.Text = delay.Days.ToString();
                }
                else if (delay.Hours > 0)
                {
                    this.comboBoxExecutionTimeLimit2.SelectedIndex = 1;
                    this.comboBoxExecutionTimeLimit1.Text = delay.Hours.ToString();
                }
                else
                {
                    this.comboBoxExecutionTimeLimit2.SelectedIndex = 0;
                    this.comboBoxExecutionTimeLimit1.Text = delay.Minutes.ToString();
                }
            }
            #endregion

            if (schedulerItem.EndBoundary != null)
            {
                this.checkBoxEndBoundary.IsChecked = true;
                // The stored date goes into the picker; DateTime.Now is only the fallback for
                // unwrapping the nullable value.
                this.timePickerEndBoundary.CurrentlySelectedDate = schedulerItem.EndBoundary ?? DateTime.Now; 
            }

            // Enabled is loaded for every item, unlike the optional sections above.
            this.checkBoxEnabled.IsChecked = schedulerItem.Enabled;
        }

        /// <summary>
        /// Checks the typed amounts in this order: random delay, repeat interval, then duration.
        /// The first amount that does not parse or is negative switches to the common page, takes
        /// focus and makes the method return false; zero is accepted. The checks run whether or not
        /// the related check boxes are ticked.
        /// </summary>
        public bool Validate()
        {
            double val;
            if (!TryParseAmount(comboBoxRandomDelay1.Text, out val) || val < 0)
            {
                this.settingsControl.pageCommon.IsSelected = true;
                this.comboBoxRandomDelay1.Focus();
                return false;
            }

            if (!TryParseAmount(comboBoxRepeatTaskEvery1.Text, out val) || val < 0)
            {
                this.settingsControl.pageCommon.IsSelected = true;
                this.comboBoxRepeatTaskEvery1.Focus();
                return false;
            }

            // Duration is the last check, so returning early here skips only its number test.
            if (this.comboBoxInterval1.Text.ToLowerInvariant() == "indefinitely")
                return true;

            if (!TryParseAmount(comboBoxInterval1.Text, out val) || val < 0)
            {
                this.settingsControl.pageCommon.IsSelected = true;
                this.comboBoxInterval1.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes each ticked option to the item; an unticked option leaves the item's existing
        /// value in place. The spans come from the Get methods, which turn text they cannot parse
        /// into zero, so Validate is the step that rejects such text.
        /// </summary>
        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {

            // When repeat is ticked, a new repetition pattern object replaces any earlier one.
            if (this.checkBoxRepeat.IsChecked == true)
                taskSchedulerItem.RepetitionPattern = new StiRepetitionPatternItem
                {
                    Duration = GetRepetitionDuration(),
                    Interval = GetRepetitionInternal(),
                    StopAtDurationEnd = this.checkBoxStopAllTasks.IsChecked == true
                };

            if (this.checkBoxRandomDelay.IsChecked == true)
                taskSchedulerItem.Delay = GetDelay();

            if (this.checkBoxExecutionTimeLimit.IsChecked == true)
                taskSchedulerItem.ExecutionTimeLimit = GetExecutionTimeLimit();

            if (this.checkBoxEndBoundary.IsChecked == true)
                taskSchedulerItem.EndBoundary = this.timePickerEndBoundary.CurrentlySelectedDate;

            taskSchedulerItem.Enabled = this.checkBoxEnabled.IsChecked == true;
        }

        /// <summary>
        /// Writes the same options to a trigger. Repetition values are set on the trigger's
        /// existing Repetition object, which is dereferenced here.
        /// </summary>
        public void SetTriggerRepeat(StiTrigger trigger)
        {
            if (this.checkBoxRepeat.IsChecked == true)
            {
                trigger.Repetition.Duration = GetRepetitionDuration();
                trigger.Repetition.Interval = GetRepetitionInternal();
                trigger.Repetition.StopAtDurationEnd = this.checkBoxStopAllTasks.IsChecked == true;
            }

            // Only triggers that implement IStiTriggerDelay take a random delay; for other
            // triggers a ticked delay is ignored.
            var delayed = trigger as IStiTriggerDelay;
            if (delayed != null)
            {
                if (this.checkBoxRandomDelay.IsChecked == true)
                    delayed.Delay = GetDelay();
            }

            if (this.checkBoxExecutionTimeLimit.IsChecked == true)
                trigger.ExecutionTimeLimit = GetExecutionTimeLimit();

            if (this.checkBoxEndBoundary.IsChecked == true)
                trigger.EndBoundary = this.timePickerEndBoundary.CurrentlySelectedDate;

            // As in ApplyData, the enabled flag is always written, even when no other option is
            // ticked.
            trigger.Enabled = this.checkBoxEnabled.IsChecked == true;
        }
        #endregion
    }
}
