/*
 * Shows a window that creates or edits a scheduled task item. When no item is passed, it starts a
 * new one with a generated ID, optionally preloads a run-report action, and shows a type picker in
 * place of the tabs until SelectTrigger is called. The settings and actions child controls share
 * the window's single TaskSchedulerItem. On save, both controls validate, then copy their data
 * into the item. The item is then saved and a task is registered with StiTaskShedulerService.
 * Short one-shot dispatcher timers defer keyboard focus until the controls have been laid out.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSchedulerWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Only assigned to new items on save; an edited item keeps its existing ReportGuid.
        /// </summary>
        private string reportGuid;
        private StiSettingsSchedulerControl settingsShedulerControl;
        private StiActionsSchedulerControl actionsShedulerControl;

        #endregion

        #region Properties

        /// <summary>
        /// Set only in the constructor, from whether an existing item was passed; Localize reads it
        /// to choose the window title.
        /// </summary>
        internal bool IsEditMode { get; private set; }

        internal StiTaskSchedulerItem TaskSchedulerItem { get; private set; }

        #endregion

        #region Methods

        private void Localize()
        {
            this.buttonAdvancedSettings.Content = StiLocalization.Get("Buttons", "MoreOptions");
            this.tabItemSettings.Header = StiLocalization.Get("Export", "Settings");
            this.tabItemActions.Header = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            // Localize is called at the end of the constructor, after IsEditMode is set, so the
            // title matches the mode.
            this.Title = this.IsEditMode ? StiLocalization.Get("Scheduler", "EditScheduler") : StiLocalization.Get("Scheduler", "NewScheduler");
        }

        private void DoScale()
        {
        }

        /// <summary>
        /// A null schedulerItem means a new task; otherwise the passed item is edited in place, and
        /// the caller can read the result through TaskSchedulerItem.
        /// </summary>
        public StiSchedulerWindow(StiTaskSchedulerItem schedulerItem, string reportPath, string reportGuid)
        {
            this.InitializeComponent();

            this.HelpUrl = StiHelpProvider.Designer.Schedular;

            this.reportGuid = reportGuid;

            if (schedulerItem != null)
            {
                this.IsEditMode = true;
                this.TaskSchedulerItem = schedulerItem;
                this.Loaded += this.This_Loaded;
            }
            else
            {
                // The GUID is formatted without hyphens, so the ID is 32 hexadecimal characters.
                this.TaskSchedulerItem = new StiTaskSchedulerItem
                {
                    ID = Guid.NewGuid().ToString().Replace("-", ""),
                };

                // A run-report action is preloaded only when the path is non-empty and the file
                // exists on disk; otherwise the new item starts with no actions.
                if (!string.IsNullOrEmpty(reportPath) && System.IO.File.Exists(reportPath))
                {
                    this.TaskSchedulerItem.Actions.Add(
                        new StiRunReportActionItem {Path = reportPath});
                }

                // New items first show the type picker, with the tabs and the Save button hidden;
                // SelectTrigger reverses this.
                this.presenterType.Content = new StiTypeShedulerControl(this);
                this.presenterType.Visibility = Visibility.Visible;
                this.tabControl.Visibility = Visibility.Collapsed;
                this.buttonSave.Visibility = Visibility.Collapsed;
            }

            this.settingsShedulerControl = new StiSettingsSchedulerControl(this);
            this.tabItemSettings.Content = this.settingsShedulerControl;

            this.actionsShedulerControl = new StiActionsSchedulerControl(this);
            this.tabItemActions.Content = this.actionsShedulerControl;

            // Only existing items are loaded into the settings control; new items get their
            // trigger through SelectTrigger instead.
            if (this.IsEditMode)
                this.settingsShedulerControl.InitData(this.TaskSchedulerItem);

            // Actions are filled in both modes, so a preloaded report action appears for new items
            // too.
            this.actionsShedulerControl.FillData(this.TaskSchedulerItem);

            this.tabControl.SelectedItem = this.tabItemSettings;
            this.tabControl.SelectionChanged += this.TabControl_SelectionChanged;
            // Called directly with null arguments to set the initial visibility of the advanced
            // button; the handler ignores its arguments.
            this.TabControl_SelectionChanged(null, null);

            this.Localize();
            this.DoScale();
        }

        /// <summary>
        /// Validation short-circuits, so the actions control is not validated while the settings
        /// control fails.
        /// </summary>
        private bool Validate()
        {
            if (!this.settingsShedulerControl.Validate())
                return false;

            if (!this.actionsShedulerControl.Validate())
                return false;

            return true;
        }

        private void ApplyData()
        {
            this.actionsShedulerControl.ApplyData(this.TaskSchedulerItem);
            this.settingsShedulerControl.ApplyData(this.TaskSchedulerItem);
        }

        /// <summary>
        /// Called from the type picker, which receives this window in its constructor. It applies
        /// the chosen quick trigger, hides the picker, and reveals the tabs and the Save button.
        /// </summary>
        internal void SelectTrigger(StiQuickTriggerType type)
        {
            this.settingsShedulerControl.SelectTrigger(type);
            this.presenterType.Content = null;
            this.presenterType.Visibility = Visibility.Collapsed;

            this.tabControl.Visibility = Visibility.Visible;
            this.buttonSave.Visibility = Visibility.Visible;

            // A 15 ms one-shot timer moves focus to the name box after the newly shown tabs have
            // had time to render.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(15);
            timer.Tick += this.TimerFocus_Tick;
            timer.Start();

            this.TabControl_SelectionChanged(null, null);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The advanced-options button is hidden while the type picker is shown, and otherwise
        /// visible only on the Settings tab.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.presenterType.Visibility == Visibility.Visible)
            {
                this.buttonAdvancedSettings.Visibility = Visibility.Collapsed;
                return;
            }

            this.buttonAdvancedSettings.Visibility = this.tabItemSettings.IsSelected ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Toggles the options group in the settings control and swaps the button text between More
        /// and Less options.
        /// </summary>
        private void ButtonAdvancedSettings_Click(object sender, RoutedEventArgs e)
        {
            if (this.settingsShedulerControl.groupBoxOptions.Visibility == Visibility.Visible)
            {
                this.settingsShedulerControl.groupBoxOptions.Visibility = Visibility.Collapsed;
                this.buttonAdvancedSettings.Content = StiLocalization.Get("Buttons", "MoreOptions");
                return;
            }

            this.settingsShedulerControl.groupBoxOptions.Visibility = Visibility.Visible;
            this.buttonAdvancedSettings.Content = StiLocalization.Get("Buttons", "LessOptions");
        }

        private void TimerFocus_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = (DispatcherTimer) sender;
            timer.Stop();

            this.settingsShedulerControl.textBoxName.Focus();
        }

        /// <summary>
        /// When validation fails nothing is applied and the window stays open. On success, the
        /// actions and then the settings are copied into the item.
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.Validate())
            {
                this.ApplyData();

                // Only new items receive the report GUID and a None run status; edited items keep
                // their values.
                if (!this.IsEditMode)
                {
                    this.TaskSchedulerItem.ReportGuid = this.reportGuid;
                    this.TaskSchedulerItem.RunStatus = StiTaskSchedulerRunStatus.None;
                }

                this.TaskSchedulerItem.TrySave();

                // The trigger is built from the settings control's current state, and the task is
                // registered under the item's final name with an interactive-token logon.
                StiTrigger tr = this.settingsShedulerControl.CreateTrigger();
                string finalName = this.TaskSchedulerItem.GetFinalName();

                StiTaskShedulerService.Instance.AddTask(finalName, this.TaskSchedulerItem.Description, tr, this.TaskSchedulerItem.GetDesignerPath(), this.TaskSchedulerItem.GetArguments(), null, null, StiTaskLogonType.InteractiveToken);

                // Setting DialogResult closes the window and returns true to a ShowDialog caller.
                this.DialogResult = true;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Attached only in edit mode, where it focuses the description box after a 20 ms one-shot
        /// delay.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(20);
            timer.Tick += this.Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = (DispatcherTimer) sender;
            timer.Stop();

            this.settingsShedulerControl.textBoxDescription.Focus();
        }

        /// <summary>
        /// When the resized window extends below the working area of a screen it overlaps, it is
        /// moved vertically. The window bounds are converted with StiScaleUI.XXI into a Rectangle
        /// for comparison with the screen bounds.
        /// </summary>
        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Screen.AllScreens == null ||
                Screen.AllScreens.Length == 0)
                return;

            var wr = new Rectangle(StiScaleUI.XXI(this.Left), StiScaleUI.XXI(this.Top), StiScaleUI.XXI(e.NewSize.Width),
                StiScaleUI.XXI(e.NewSize.Height));

            // Every overlapping screen is checked, so with several matches the last one that
            // triggers the move sets Top.
            foreach (System.Windows.Forms.Screen scr in Screen.AllScreens)
            {
                if (scr.Bounds.IntersectsWith(wr))
                {
                    if (wr.Bottom > scr.WorkingArea.Bottom)
                    {
                        // Integer halves of the free height are divided by StiScaleUI.Factor. For
                        // example, a 1040-pixel working area and an 800-pixel window give 240 / 2
                        // = 120, which is 120 when Factor is 1.
                        double top = (scr.WorkingArea.Height - wr.Height) / 2 / StiScaleUI.Factor;

                        // Keeps the new position from going above the top of the working area.
                        if (top < scr.WorkingArea.Top)
                            top = scr.WorkingArea.Top;

                        this.Top = top;
                    }
                }
            }
        }

        #endregion
    }
}
