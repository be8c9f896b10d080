/*
 * Runs the scheduler dialog as three tabs taken from its child controls: trigger type, settings
 * and actions. The settings and actions tabs stay disabled until SelectTrigger is called with a
 * quick trigger type, which also fills in a default name and moves to the settings tab. OK
 * validates the settings and then the actions, copies both into TaskSchedulerItem and saves it. It
 * then registers a task with StiTaskShedulerService that starts Designer.exe with the item's ID.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report.TaskScheduler.Core;
using Stimulsoft.Report.TaskScheduler.Core.Trigger;
using Stimulsoft.Report.TaskScheduler.SaveLoad;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.TaskScheduler.UI
{
    public partial class StiShedulerWindow : StiWindow
    {
        #region Fields
        private StiTypeShedulerControl typeShedulerControl;
        private StiSettingsShedulerControl settingsShedulerControl;
        private StiActionsShedulerControl actionsShedulerControl;
        #endregion

        #region Properties
        /// <summary>
        /// Created once per window with a new ID. It is shared with the actions control, which
        /// fills from it and later writes back into it.
        /// </summary>
        internal StiTaskSchedulerItem TaskSchedulerItem { get; private set; }
        #endregion

        #region Methods
        internal void SelectTrigger(StiQuickTriggerType type)
        {
            this.settingsShedulerControl.tabItemSettings.IsEnabled = true;
            this.actionsShedulerControl.tabItemActions.IsEnabled = true;

            this.settingsShedulerControl.SelectTrigger(type);
            // Index 1 is the settings tab, the second tab added in the constructor.
            this.tabControl.SelectedIndex = 1;
        }

        private bool Validate()
        {
            if (!this.settingsShedulerControl.Validate())
            {
                return false;
            }

            // Only an actions failure switches tabs here. A settings failure leaves the current
            // tab as it is.
            if (!this.actionsShedulerControl.Validate())
            {
                this.tabControl.SelectedItem = this.actionsShedulerControl.tabItemActions;
                return false;
            }

            return true;
        }

        private void ApplyData()
        {
            this.settingsShedulerControl.ApplyData(TaskSchedulerItem);
            this.actionsShedulerControl.ApplyData(TaskSchedulerItem);
        }

        #endregion

        #region Events
        public StiShedulerWindow()
        {
            this.InitializeComponent();

            // The GUID text without hyphens is 32 hexadecimal digits. It becomes part of the task
            // name and the command-line argument.
            TaskSchedulerItem = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString().Replace("-", "") };


            this.typeShedulerControl = new StiTypeShedulerControl(this);
            // The tabs are added in this order, so the type, settings and actions tabs sit at
            // indexes 0, 1 and 2.
            this.tabControl.Items.Add(this.typeShedulerControl.tabType);

            this.settingsShedulerControl = new StiSettingsShedulerControl(this);
            this.settingsShedulerControl.tabItemSettings.IsEnabled = false;
            this.tabControl.Items.Add(this.settingsShedulerControl.tabItemSettings);

            this.actionsShedulerControl = new StiActionsShedulerControl(this, TaskSchedulerItem);
            this.actionsShedulerControl.tabItemActions.IsEnabled = false;
            this.tabControl.Items.Add(this.actionsShedulerControl.tabItemActions);

            this.tabControl.SelectedIndex = 0;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!this.Validate())
            {
                return;
            }

            this.ApplyData();

            // The item is saved before the task is registered, and the registered command line
            // refers to it only by ID.
            TaskSchedulerItem.Save();

            // The program path is Designer.exe in the folder of the executing assembly.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Designer.exe");
            StiTrigger trigger = this.settingsShedulerControl.CreateTrigger();
            // The task name joins the job name and ID: a job named Sales gets "Sales-" followed by
            // the 32-digit ID.
            string name = TaskSchedulerItem.Name + "-" + TaskSchedulerItem.ID;

            StiTaskShedulerService.Instance.AddTask(name, TaskSchedulerItem.Description, trigger, path, "-schedule " + TaskSchedulerItem.ID, null, null, StiTaskLogonType.InteractiveToken);
        }

        private void ButtonCance_Click(object sender, RoutedEventArgs e)
        {

        }

        private void StiWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window and marks the key as handled.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
