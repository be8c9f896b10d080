/*
 * Edits a daily schedule made of a start time, taken from a time picker, and a day interval, taken
 * from a spin box. InitData loads these two values from a scheduler item into the controls.
 * ApplyData writes them back, and GetTrigger builds a daily trigger from the same two controls.
 */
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
    public partial class StiDailyFrequencyControl : UserControl, IStiTriggerFrequencyControl
    {
        #region Fields
        private StiSettingsSchedulerControl settingsShedulerControl;
        #endregion
        
        #region Constructor
        public StiDailyFrequencyControl(StiSettingsSchedulerControl settingsShedulerControl)
        {
            InitializeComponent();
            this.settingsShedulerControl = settingsShedulerControl;
            Localize();            
        }
        #endregion

        #region Methods


        public StiTrigger GetTrigger()
        { 
            // The constructor argument 1 is replaced by the initializer, which sets DaysInterval
            // from the spin box cast to short. A spin box value of 3 gives a trigger that fires
            // every third day at the picked time.
            return new StiDailyTrigger(1) 
            {
                StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate,
                DaysInterval = (short)this.intUpDownRunEvery.Value
            };            
        }

        public bool AllowTriggerDelay()
        {
            return true;
        }

        public void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.StartBoundary = this.timePickerRunAtTime.CurrentlySelectedDate;
            // Interval holds the same spin box value that GetTrigger uses as DaysInterval, so
            // InitData restores exactly what was saved here.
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
