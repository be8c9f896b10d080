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
    /// Interaction logic for StiHourlyFrequencyControl.xaml
    /// </summary>
    public partial class StiHourlyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        private StiSettingsShedulerControl settingsShedulerControl;

        #region Methods
        public StiHourlyFrequencyControl(StiSettingsShedulerControl settingsShedulerControl)
        {
            this.InitializeComponent();
            this.settingsShedulerControl = settingsShedulerControl;
        }

        public StiTrigger GetTrigger()
        {
            // This is a daily trigger whose repetition fires every hour for one day from
            // StartBoundary. The spinner therefore sets the spacing in days between those hourly
            // days, not hours between runs.
            return new StiDailyTrigger(1)
            {
                StartBoundary = timePickerRunAtTime.CurrentlySelectedDate,
                DaysInterval = (short)intUpDownRunEvery.Value,
                Repetition = new StiRepetitionPattern(TimeSpan.FromHours(1), TimeSpan.FromDays(1), false)
            };
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Stores the day interval only. The fixed one-hour repetition is not copied into the item.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = intUpDownRunEvery.Value;
        }
        #endregion
    }
}
