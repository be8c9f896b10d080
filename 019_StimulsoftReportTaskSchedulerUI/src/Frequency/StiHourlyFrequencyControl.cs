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
            // This is a daily trigger whose repetition fires across one day from StartBoundary.
            // The spinner sets the hours between those runs.
            return new StiDailyTrigger(1)
            {
                StartBoundary = timePickerRunAtTime.CurrentlySelectedDate,
                DaysInterval = 1,
                Repetition = new StiRepetitionPattern(TimeSpan.FromHours((short)intUpDownRunEvery.Value), TimeSpan.FromDays(1), false)
            };
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Stores the hours between runs as the interval. The repetition itself is not copied into
        /// the item.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = intUpDownRunEvery.Value;
        }
        #endregion
    }
}
