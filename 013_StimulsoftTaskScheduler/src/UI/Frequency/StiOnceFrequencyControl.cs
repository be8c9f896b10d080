/*
 * Hosts a WPF panel for a run-once frequency with a single time picker. InitData loads the item's
 * StartBoundary into the picker, ApplyData writes the picked value back, and GetTrigger wraps that
 * same value in a new StiTimeTrigger. Trigger delay is always allowed for this frequency.
 */
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI.Frequency
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiOnceFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Methods

        private void Localize()
        {
            this.labelRunAtTime.Text = StiLocalization.Get("Scheduler", "LabelRunAtTime");
        }

        #endregion

        #region IStiTriggerFrequencyControl

        /// <summary>
        /// The trigger is built fresh from the picker on each call, so edits made after InitData
        /// are reflected without calling ApplyData first.
        /// </summary>
        public StiTrigger GetTrigger()
        {
            return new StiTimeTrigger
            {
                StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate
            };
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
        }

        public void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.timePickerRunAtTime.CurrentlySelectedDate = schedulerItem.StartBoundary;
        }

        #endregion

        #region StiOnceFrequencyControl.ctor

        public StiOnceFrequencyControl()
        {
            this.InitializeComponent();
            this.Localize();
        }

        #endregion
    }
}
