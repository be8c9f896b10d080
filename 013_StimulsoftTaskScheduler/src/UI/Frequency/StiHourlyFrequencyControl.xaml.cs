using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler;
using Stimulsoft.Base.Localization;
using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI.Frequency
{
    [DesignTimeVisible(false)]
    public partial class StiHourlyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Constructor
        /// <summary>
        /// The settings control argument is accepted here but never stored.
        /// </summary>
        public StiHourlyFrequencyControl(StiSettingsSchedulerControl settingsShedulerControl)
        {
            InitializeComponent();
            Localize();            
        }
        #endregion

        #region Methods


        /// <summary>
        /// Builds a daily trigger that repeats across one day, so the task runs at an hourly
        /// interval from the start time. The spin box sets the hours between those runs.
        /// </summary>
        public StiTrigger GetTrigger()
        { 
            return new StiDailyTrigger(1) 
            {
                StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                DaysInterval = 1,
                Repetition = new StiRepetitionPattern(TimeSpan.FromHours((short)this.intUpDownRunEvery.Value), TimeSpan.FromDays(1), false)
            };            
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Uses the same Interval field as the daily control; here the value holds the hours between runs.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = this.intUpDownRunEvery.Value;
        }

        public void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.timePickerRunAtTime.CurrentlySelectedDate = schedulerItem.StartBoundary;
            this.intUpDownRunEvery.Value = schedulerItem.Interval;
        }

        private void Localize()
        {
            this.labelRunAtTime.Text = StiLocalization.Get("Scheduler", "LabelRunAtTime");

            this.labelRunEvery.Text = StiLocalization.Get("Scheduler", "LabelRunEvery");
        }
        #endregion
    }
}
