/*
 * Hosts a common-settings control and an advanced-settings control in two presenters and forwards
 * InitData, Validate and ApplyData to them, common first. Validate stops at the first part that
 * fails. SelectTrigger presets the name and type from a quick trigger type. CreateTrigger builds a
 * trigger from whatever frequency editor presenterFrequency holds and lets the advanced settings
 * add repeat options.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI
{
    /// <summary>
    /// Interaction logic for StiSettingsShedulerControl.xaml
    /// </summary>
    public partial class StiSettingsShedulerControl : UserControl
    {
        private StiCommonControl commonControl;

        private StiAdvancedSettingsControl advancedSettingsControl;

        /// <summary>
        /// Both child controls receive the window and this control, so they can reach each other
        /// through ShedulerWindow.
        /// </summary>
        public StiSettingsShedulerControl(StiShedulerWindow shedulerWindow)
        {
            this.ShedulerWindow = shedulerWindow;
            InitializeComponent();
            this.Content = null;
            commonControl = new StiCommonControl(shedulerWindow, this);
            presenterCommon.Content = commonControl;
            advancedSettingsControl = new StiAdvancedSettingsControl(shedulerWindow, this);
            presenterAdvancedSettings.Content = advancedSettingsControl;
        }

        internal StiShedulerWindow ShedulerWindow { get; }

        internal void InitData(Stimulsoft.TaskScheduler.SaveLoad.StiTaskSchedulerItem schedulerItem)
        {
            commonControl.InitData(schedulerItem);
            advancedSettingsControl.InitData(schedulerItem);
        }

        internal bool Validate()
        {
            if (!commonControl.Validate())
            {
                return false;
            }
            if (!advancedSettingsControl.Validate())
            {
                return false;
            }

            return true;
        }

        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            commonControl.ApplyData(taskSchedulerItem);
            advancedSettingsControl.ApplyData(taskSchedulerItem);
        }

        /// <summary>
        /// The name is the type's name followed by "Scheduler", so a type named X gives
        /// "XScheduler".
        /// </summary>
        internal void SelectTrigger(StiQuickTriggerType type)
        {
            commonControl.textBoxName.Text = string.Format("{0}Scheduler", type);
            commonControl.comboBoxType.SelectedItem = type;
        }

        /// <summary>
        /// Returns null when presenterFrequency holds no frequency editor or that editor returns no
        /// trigger. Otherwise the advanced settings apply their repeat options to the trigger
        /// before it is returned.
        /// </summary>
        public StiTrigger CreateTrigger()
        {
            var trigger = (presenterFrequency.Content as Frequency.IStiTriggerFrequencyControl)?.GetTrigger();
            if (trigger == null)
            {
                return null;
            }

            advancedSettingsControl.SetTriggerRepeat(trigger);

            return trigger;
        }
    }
}
