/*
 * Hosts the job's general and advanced settings editors, both created in the constructor, and
 * passes validation, data saving and trigger building through to them. Validate and ApplyData call
 * the general editor first and then the advanced one. CreateTrigger takes the trigger from
 * whichever frequency editor sits in presenterFrequency and adds the advanced repeat settings to
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.TaskScheduler.Core;
using Stimulsoft.Report.TaskScheduler.Core.Trigger;
using Stimulsoft.Report.TaskScheduler.SaveLoad;
using Stimulsoft.Report.TaskScheduler.UI.Frequency;

namespace Stimulsoft.Report.TaskScheduler.UI
{
    public partial class StiSettingsShedulerControl : UserControl
    {
        #region Fields
        private StiCommonControl commonControl;
        private StiAdvancedSettingsControl advancedSettingsControl;
        #endregion

        #region Properties
        internal StiShedulerWindow ShedulerWindow { get; }
        #endregion

        #region Methods
        internal bool Validate()
        {
            // Stops at the first failing editor, so the advanced settings are not checked while
            // the general ones fail.
            if (!this.commonControl.Validate()) return false;
            if (!(this.advancedSettingsControl.Validate())) return false;

            return true;
        }
        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            this.commonControl.ApplyData(taskSchedulerItem);
            this.advancedSettingsControl.ApplyData(taskSchedulerItem);
        }

        internal void SelectTrigger(StiQuickTriggerType type)
        {
            // The default name is the trigger type's name followed by "Scheduler".
            this.commonControl.textBoxName.Text = string.Format("{0}Scheduler", type);
            this.commonControl.comboBoxType.SelectedItem = type;
        }
        #endregion

        #region Events
        public StiSettingsShedulerControl(StiShedulerWindow shedulerWindow)
        {
            ShedulerWindow = shedulerWindow;
            InitializeComponent();
            // Content is cleared after the markup loads, and the window takes tabItemSettings from
            // this control into its own tab control.
            Content = null;

            this.commonControl = new StiCommonControl(shedulerWindow, this);
            this.presenterCommon.Content = this.commonControl;

            this.advancedSettingsControl = new StiAdvancedSettingsControl(shedulerWindow,this);
            this.presenterAdvancedSettings.Content = this.advancedSettingsControl;
        }

        public StiTrigger CreateTrigger()
        {
            var triggerFrequencyControl = this.presenterFrequency.Content as IStiTriggerFrequencyControl;
            // Returns null when no frequency editor is shown or when that editor yields no
            // trigger. Otherwise the repeat settings are set on the trigger it returns.
            if (triggerFrequencyControl == null) return null;

            var trigger = triggerFrequencyControl.GetTrigger();
            if (trigger == null) return null;

            this.advancedSettingsControl.SetTriggerRepeat(trigger);

            return trigger;
        }
        #endregion
    }
}
