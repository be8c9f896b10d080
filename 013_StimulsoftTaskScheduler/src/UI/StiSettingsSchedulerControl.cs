/*
 * A WPF settings panel for one scheduled task, covering name, description, trigger type, a
 * frequency sub-control and repetition, delay, time-limit, expiry and enabled options. InitData
 * copies a task item into the controls, Validate checks the name, and then either ApplyData writes
 * the controls back into a task item or CreateTrigger builds a trigger and runs SetTriggerRepeat
 * on it. The frequency sub-control shown in presenterFrequency is rebuilt from the selected type
 * by ComboBoxType_SelectionChanged. Each of these methods reads or writes whatever sub-control is
 * current. Validation errors go to the owning window's error text and tab control, which this
 * panel shares with it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.UI.Frequency;
using Path = System.IO.Path;


namespace Stimulsoft.TaskScheduler.UI
{
    [DesignTimeVisible(false)]
    public partial class StiSettingsSchedulerControl 
    {
        /// <summary>
        /// Each field holds the latest sub-control made for its type. The selection handler
        /// replaces it with a new instance whenever that type is chosen, so input typed into an
        /// earlier instance is not carried over.
        /// </summary>
        private StiOnceFrequencyControl onceFrequencyControl;
        private StiHourlyFrequencyControl hourlyFrequencyControl;
        private StiDailyFrequencyControl dailyFrequencyControl;
        private StiWeeklyFrequencyControl weeklyFrequencyControl;
        private StiMonthlyFrequencyControl monthlyFrequencyControl;

        /// <summary>
        /// Owning window; Validate and TextBoxName_TextChanged use its tab control and error text
        /// block to show and hide name errors.
        /// </summary>
        internal StiSchedulerWindow SchedulerWindow { get; }

        /// <summary>
        /// InitializeComponent must run before Localize and the tag assignments, because both write
        /// to named controls it creates; the Tag values pair each combo item with its trigger type.
        /// </summary>
        public StiSettingsSchedulerControl(StiSchedulerWindow schedulerWindow)
        {
            SchedulerWindow = schedulerWindow;
            InitializeComponent();

            Localize();

            this.itemTypeOnce.Tag = StiQuickTriggerType.Once;
            this.itemTypeHourly.Tag = StiQuickTriggerType.Hourly;
            this.itemTypeDaily.Tag = StiQuickTriggerType.Daily;
            this.itemTypeWeekly.Tag = StiQuickTriggerType.Weekly;
            this.itemTypeMonthly.Tag = StiQuickTriggerType.Monthly;

            this.comboBoxType.SelectionChanged += ComboBoxType_SelectionChanged;
        }

        /// <summary>
        /// Each text comes from a lookup by category and key, so changing a key only changes which
        /// localized string appears.
        /// </summary>
        private void Localize()
        {
            this.labelName.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Name");
            this.lavelDescription.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Description");
            this.labelType.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Type");

            this.itemTypeOnce.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Scheduler", "WizardOnce");
            this.itemTypeHourly.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Scheduler", "WizardHourly");
            this.itemTypeDaily.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Scheduler", "WizardDaily");
            this.itemTypeWeekly.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Scheduler", "WizardWeekly");
            this.itemTypeMonthly.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Scheduler", "WizardMonthly");

            this.checkBoxEnabled.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Enabled");

            this.groupBoxCommon.Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyCategory", "CommonCategory");

            this.groupBoxOptions.Header = StiLocalization.Get("FormOptions", "title");
            this.checkBoxRepeat.Content = StiLocalization.Get("Scheduler", "RepeatTaskEvery");
            this.labelAtAnDuraction.Text = StiLocalization.Get("Scheduler", "ForADurationOf");
            this.checkBoxStopAllTasks.Content = StiLocalization.Get("Scheduler", "StopAllRunningTasksAtEndOfRepetitionDuration");
            this.checkBoxRandomDelay.Content = StiLocalization.Get("Scheduler", "DelayTaskForUpToRandomDelay");
            this.checkBoxExecutionTimeLimit.Content = StiLocalization.Get("Scheduler", "StopTasksIfItRunsLongerThan");
            this.checkBoxEndBoundary.Content = StiLocalization.Get("Scheduler", "Expire");
        }

        #region Init

        /// <summary>
        /// Optional settings tick their checkbox only when the item has a value; a missing value
        /// leaves the checkbox and picker as they were rather than clearing them. If TriggerType
        /// matches none of the five cases, the current selection is kept.
        /// </summary>
        internal void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.textBoxName.Text = schedulerItem.Name;
            this.textBoxDescription.Text = schedulerItem.Description;

            switch (schedulerItem.TriggerType)
            {
                case StiQuickTriggerType.Once: this.itemTypeOnce.IsSelected = true; break;

                case StiQuickTriggerType.Hourly: this.itemTypeHourly.IsSelected = true; break;

                case StiQuickTriggerType.Daily: this.itemTypeDaily.IsSelected = true; break;

                case StiQuickTriggerType.Weekly: this.itemTypeWeekly.IsSelected = true; break;

                case StiQuickTriggerType.Monthly: this.itemTypeMonthly.IsSelected = true; break;
            }

            // The explicit call guarantees presenterFrequency holds a sub-control for the type
            // just selected before InitData is passed to it; the handler ignores both arguments,
            // so nulls are accepted.
            this.ComboBoxType_SelectionChanged(null, null);
            // The pattern match skips the call when the content is null or is not a frequency
            // control.
            if (this.presenterFrequency.Content is IStiTriggerFrequencyControl frequency)
                frequency.InitData(schedulerItem);

            // A null pattern means no repetition, so the repeat options stay as they are.
            if (schedulerItem.RepetitionPattern != null)
            {   
                this.checkBoxRepeat.IsChecked = true;
                this.timeSpanPickerInterval.Value = schedulerItem.RepetitionPattern.Interval;
                this.timeSpanPickerDuration.Value = schedulerItem.RepetitionPattern.Duration;
                this.checkBoxStopAllTasks.IsChecked = schedulerItem.RepetitionPattern.StopAtDurationEnd;
            }

            if (schedulerItem.Delay.HasValue)
            {
                this.checkBoxRandomDelay.IsChecked = true;
                this.timeSpanPickerRandomDelay.Value = schedulerItem.Delay.GetValueOrDefault();
            }

            if (schedulerItem.ExecutionTimeLimit.HasValue)
            {
                this.checkBoxExecutionTimeLimit.IsChecked = true;
                this.timeSpanPickerExecutionTimeLimit.Value = schedulerItem.ExecutionTimeLimit.GetValueOrDefault();
            }

            if (schedulerItem.EndBoundary.HasValue)
            {
                this.checkBoxEndBoundary.IsChecked = true;
                this.timePickerEndBoundary.CurrentlySelectedDate = schedulerItem.EndBoundary.GetValueOrDefault();
            }

            this.checkBoxEnabled.IsChecked = schedulerItem.Enabled;
        }

        #endregion Init

        /// <summary>
        /// Selecting a combo item lets the SelectionChanged subscription swap the frequency
        /// sub-control; the default name joins the enum name, e.g. Weekly gives "SchedulerWeekly".
        /// </summary>
        internal void SelectTrigger(StiQuickTriggerType type)
        {
            switch (type)
            {
                case StiQuickTriggerType.Once: this.itemTypeOnce.IsSelected = true; break;

                case StiQuickTriggerType.Hourly: this.itemTypeHourly.IsSelected = true; break;

                case StiQuickTriggerType.Daily: this.itemTypeDaily.IsSelected = true; break;

                case StiQuickTriggerType.Weekly: this.itemTypeWeekly.IsSelected = true; break;

                case StiQuickTriggerType.Monthly: this.itemTypeMonthly.IsSelected = true; break;
            }

            this.textBoxName.Text = $"Scheduler{type}";
        }

        /// <summary>
        /// Two checks run in order, each switching the window to the settings tab and showing a
        /// localized message before returning false. The first rejects any character from
        /// Path.GetInvalidFileNameChars. The second rejects names ending in a dot plus zero to
        /// three valid characters, such as "Report.pdf" or "Task.", which look like a file
        /// extension; "Task.backup" passes because six characters follow the dot.
        /// </summary>
        internal bool Validate()
        {
            var value = this.textBoxName.Text;
            var invalidFileNameChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            if (Regex.IsMatch(value, @"[" + invalidFileNameChars + @"]"))
            {
                SchedulerWindow.tabControl.SelectedItem = SchedulerWindow.tabItemSettings;
                SchedulerWindow.error.Text = StiLocalization.Get("Scheduler", "MessageInvalidName");
                SchedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }
            else if (Regex.IsMatch(value, @"(\.[^" + invalidFileNameChars + @"]{0,3})\z"))
            {
                SchedulerWindow.tabControl.SelectedItem = SchedulerWindow.tabItemSettings;
                SchedulerWindow.error.Text = StiLocalization.Get("Scheduler", "MessageInvalidTaskName");
                SchedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Once is the fallback, returned both when Once is selected and when nothing is selected.
        /// </summary>
        private StiQuickTriggerType GetCurrentType()
        {
            if (this.itemTypeHourly.IsSelected) return StiQuickTriggerType.Hourly;
            else if (this.itemTypeDaily.IsSelected) return StiQuickTriggerType.Daily;
            else if (this.itemTypeWeekly.IsSelected) return StiQuickTriggerType.Weekly;
            else if (this.itemTypeMonthly.IsSelected) return StiQuickTriggerType.Monthly;
            else return StiQuickTriggerType.Once;           
        }

        /// <summary>
        /// Unticked options are not written, so an item's earlier RepetitionPattern, Delay,
        /// ExecutionTimeLimit or EndBoundary keeps its previous value. The frequency sub-control
        /// writes its own fields before the options below.
        /// </summary>
        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.Name = this.textBoxName.Text;
            taskSchedulerItem.Description = this.textBoxDescription.Text;
            taskSchedulerItem.TriggerType = GetCurrentType();

            ((IStiTriggerFrequencyControl)this.presenterFrequency.Content).ApplyData(taskSchedulerItem);

            if (this.checkBoxRepeat.IsChecked.GetValueOrDefault())
            {
                taskSchedulerItem.RepetitionPattern = new StiRepetitionPatternItem
                {
                    Duration = this.timeSpanPickerDuration.Value,
                    Interval = this.timeSpanPickerInterval.Value,
                    StopAtDurationEnd = this.checkBoxStopAllTasks.IsChecked.GetValueOrDefault()
                };

                // Clamping: duration and interval become at least one minute, interval at most 31
                // days, and a duration shorter than the interval is stretched to interval plus one
                // minute. Example: interval 40 days becomes 31 days; interval 2 h with duration 30
                // min gives duration 2 h 1 min; interval 0 and duration 30 s both become 1 min and
                // stay so.
                if (taskSchedulerItem.RepetitionPattern.Duration < TimeSpan.FromMinutes(1))
                    taskSchedulerItem.RepetitionPattern.Duration = TimeSpan.FromMinutes(1);

                if (taskSchedulerItem.RepetitionPattern.Interval < TimeSpan.FromMinutes(1))
                    taskSchedulerItem.RepetitionPattern.Interval = TimeSpan.FromMinutes(1);

                if (taskSchedulerItem.RepetitionPattern.Interval > TimeSpan.FromDays(31))
                    taskSchedulerItem.RepetitionPattern.Interval = TimeSpan.FromDays(31);

                if (taskSchedulerItem.RepetitionPattern.Duration < taskSchedulerItem.RepetitionPattern.Interval
                    && taskSchedulerItem.RepetitionPattern.Duration != TimeSpan.Zero)
                    taskSchedulerItem.RepetitionPattern.Duration = taskSchedulerItem.RepetitionPattern.Interval + TimeSpan.FromMinutes(1);
            }

            if (this.checkBoxRandomDelay.IsChecked.GetValueOrDefault())
            {
                taskSchedulerItem.Delay = this.timeSpanPickerRandomDelay.Value;
            }

            if (this.checkBoxExecutionTimeLimit.IsChecked.GetValueOrDefault())
            {
                taskSchedulerItem.ExecutionTimeLimit = this.timeSpanPickerExecutionTimeLimit.Value;
            }

            if (this.checkBoxEndBoundary.IsChecked.GetValueOrDefault())
            {
                // StartBoundary here is its value after the frequency sub-control's ApplyData
                // above. An earlier expiry is moved to one minute after the start, and the picker
                // is updated too, so the window shows the stored value. Example: start 10:00 with
                // expiry 09:00 stores 10:01.
                if (taskSchedulerItem.StartBoundary > this.timePickerEndBoundary.CurrentlySelectedDate)
                    this.timePickerEndBoundary.CurrentlySelectedDate = taskSchedulerItem.StartBoundary.AddMinutes(1);

                taskSchedulerItem.EndBoundary = this.timePickerEndBoundary.CurrentlySelectedDate;
            }

            taskSchedulerItem.Enabled = this.checkBoxEnabled.IsChecked.GetValueOrDefault();            
        }

        /// <summary>
        /// Returns null when there is no frequency sub-control, the content is not one, or it
        /// produces no trigger; SetTriggerRepeat runs only on a real trigger.
        /// </summary>
        public StiTrigger CreateTrigger()
        {
            var result = (this.presenterFrequency.Content as IStiTriggerFrequencyControl)?.GetTrigger();

            if (result == null)
                return null;

            SetTriggerRepeat(result);
                
            return result;
        }

        /// <summary>
        /// Applies the same repetition clamping as ApplyData, but to trigger.Repetition. Unlike
        /// ApplyData, it does not move the expiry after the start. Delay is set only on triggers
        /// implementing IStiTriggerDelay; Enabled is set on every call.
        /// </summary>
        public void SetTriggerRepeat(StiTrigger trigger)
        {
            if (this.checkBoxRepeat.IsChecked.GetValueOrDefault())
            {
                trigger.Repetition.Duration = this.timeSpanPickerDuration.Value;
                trigger.Repetition.Interval = this.timeSpanPickerInterval.Value;
                trigger.Repetition.StopAtDurationEnd = this.checkBoxStopAllTasks.IsChecked.GetValueOrDefault();

                if (trigger.Repetition.Duration < TimeSpan.FromMinutes(1))
                    trigger.Repetition.Duration = TimeSpan.FromMinutes(1);

                if (trigger.Repetition.Interval < TimeSpan.FromMinutes(1))
                    trigger.Repetition.Interval = TimeSpan.FromMinutes(1);

                if (trigger.Repetition.Interval > TimeSpan.FromDays(31))
                    trigger.Repetition.Interval = TimeSpan.FromDays(31);

                if (trigger.Repetition.Duration < trigger.Repetition.Interval
                    && trigger.Repetition.Duration != TimeSpan.Zero)
                    trigger.Repetition.Duration = trigger.Repetition.Interval + TimeSpan.FromMinutes(1);
            }

            if (trigger is IStiTriggerDelay delay) 
            {
                if (this.checkBoxRandomDelay.IsChecked.GetValueOrDefault())
                {
                    delay.Delay = this.timeSpanPickerRandomDelay.Value;
                }
            }

            if (this.checkBoxExecutionTimeLimit.IsChecked.GetValueOrDefault())
            {
                trigger.ExecutionTimeLimit = this.timeSpanPickerExecutionTimeLimit.Value;
            }

            if (this.checkBoxEndBoundary.IsChecked.GetValueOrDefault())
            {
                trigger.EndBoundary = this.timePickerEndBoundary.CurrentlySelectedDate;
            }

            trigger.Enabled = this.checkBoxEnabled.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Any edit hides the message left by Validate. Hidden, not Collapsed, keeps the error's
        /// layout space so the window does not shift.
        /// </summary>
        private void TextBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.SchedulerWindow.error.Visibility = Visibility.Hidden;
        }
        
        /// <summary>
        /// Hourly, Daily and Monthly sub-controls receive this panel as a constructor argument;
        /// Once and Weekly take none.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.GetCurrentType())
            {
                case StiQuickTriggerType.Once:
                    this.onceFrequencyControl = new StiOnceFrequencyControl();
                    this.presenterFrequency.Content = this.onceFrequencyControl;
                    break;

                case StiQuickTriggerType.Hourly:
                    this.hourlyFrequencyControl = new StiHourlyFrequencyControl(this);
                    this.presenterFrequency.Content = this.hourlyFrequencyControl;
                    break;

                case StiQuickTriggerType.Daily:
                    this.dailyFrequencyControl = new StiDailyFrequencyControl(this);
                    this.presenterFrequency.Content = this.dailyFrequencyControl;
                    break;

                case StiQuickTriggerType.Weekly:
                    this.weeklyFrequencyControl = new StiWeeklyFrequencyControl();
                    this.presenterFrequency.Content = this.weeklyFrequencyControl;
                    break;

                case StiQuickTriggerType.Monthly:
                    this.monthlyFrequencyControl = new StiMonthlyFrequencyControl(this);
                    this.presenterFrequency.Content = this.monthlyFrequencyControl;
                    break;                    

                default:
                    this.presenterFrequency.Content = null;
                    break;
            }
        }
    }
}
