/*
 * Daily schedule panel: GetTrigger turns the time picker and the run-every spinner into a daily
 * trigger, while ApplyData copies the same two values onto a scheduler item, so both paths
 * describe the same schedule.
 */
#region Using directives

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
    /// Interaction logic for StiDailyFrequencyControl.xaml
    /// </summary>
    public partial class StiDailyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        private StiSettingsShedulerControl settingsShedulerControl;

        #region Methods
        public StiDailyFrequencyControl(StiSettingsShedulerControl settingsShedulerControl)
        {
            this.InitializeComponent();
            this.settingsShedulerControl = settingsShedulerControl;
        }

        public StiTrigger GetTrigger()
        {
            // DaysInterval takes the spinner value cast to short, so a spinner value of 3 gives a
            // run every third day, starting at the picked moment.
            return new StiDailyTrigger(1)
            {
                StartBoundary = timePickerRunAtTime.CurrentlySelectedDate,
                DaysInterval = (short)this.intUpDownRunEvery.Value
            };
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        /// <summary>
        /// Stores the spinner value as the interval without the short cast used in GetTrigger.
        /// </summary>
        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = timePickerRunAtTime.CurrentlySelectedDate;
            taskSchedulerItem.Interval = intUpDownRunEvery.Value;
        }
        #endregion
    }
}
