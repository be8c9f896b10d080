/*
 * Shows the scheduled report tasks in a WPF list and lets the user create, edit, run and delete
 * them and view their logs. Update stores the report and file name, clears the list and starts a
 * short timer. The timer's tick loads the task collection on a worker thread, puts the current
 * report's task first and fills the list box. The new, delete and delete-all handlers keep the
 * collection field and the list items in step, so the collection must be loaded before those
 * handlers run. The handle given to the constructor owns the edit, new and logs dialogs, and
 * lockRunScheduler blocks repeated runs for five seconds.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.TaskScheduler.Images;
using Stimulsoft.TaskScheduler.SaveLoad;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Stimulsoft.TaskScheduler.UI
{
    [DesignTimeVisible(false)]
    public partial class StiSchedulerItemsControl : UserControl, IStiSchedulerItemsControl
    {
        #region Fields
        /// <summary>
        /// Window handle passed to the bridge's edit and new dialogs and used as the owner of the
        /// logs window.
        /// </summary>
        private IntPtr intPtr;
        /// <summary>
        /// Report given to Update, or null when the object passed is not a StiReport. Its
        /// ReportGuid picks the task shown first and is passed on when a new task is created.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Fallback path returned by InvokeAutoSaveReport when no AutoSaveReport handler is
        /// attached.
        /// </summary>
        private string reportFileName;
        /// <summary>
        /// Set by InvokeRun and cleared five seconds later by TimerUnlock_Tick. While it is set,
        /// the Run button and the Run menu item stay disabled.
        /// </summary>
        private bool lockRunScheduler = false;
        /// <summary>
        /// Tasks loaded by TimerRun_Tick, and null until the first load finishes. The delete,
        /// delete-all and new-task handlers change it together with the list box, and the new-task
        /// handler uses its index to place the list entry.
        /// </summary>
        private StiTaskSchedulerItemCollection collection;
        #endregion

        #region Ctor
        /// <summary>
        /// Sets up the theme before building the XAML content, then fills texts and images and
        /// disables the item buttons, because nothing is selected yet.
        /// </summary>
        public StiSchedulerItemsControl(IntPtr intPtr)
        {
            StiUXTheme.IsWinFormsMode = true;
            StiWpfV3ThemeHelper.InitTheme(this);
            InitializeComponent();

            this.intPtr = intPtr;
            Localize();
            DoScaling();
            UpdateButtonsState();
        }
        #endregion
        /// <summary>
        /// Fills button, menu and tooltip texts from localization categories. The run and logs
        /// labels reuse the same keys as their menu items and tooltips.
        /// </summary>
        private void Localize()
        {
            buttonRunLabel.Text = StiLocalization.Get("Cloud", "ButtonRun");
            buttonLogsLabel.Text = StiLocalization.Get("Cloud", "ToolTipInfo");

            itemEdit.Header = StiLocalization.Get("QueryBuilder", "Edit");
            itemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            itemDeleteAll.Header = StiLocalization.Get("Cloud", "ButtonDeleteAll");
            itemRun.Header = StiLocalization.Get("Cloud", "ButtonRun");
            itemLogs.Header = StiLocalization.Get("Cloud", "ToolTipInfo");

            buttonEdit.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("QueryBuilder", "Edit"));
            buttonDelete.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Delete"));
            buttonRun.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Cloud", "ButtonRun"));
            buttonLogs.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Cloud", "ToolTipInfo"));

            labelInfo.Text = StiLocalization.Get("Scheduler", "Info");

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Monthly(StiImageSize.Large), pageScheduleAllIcon);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.New(StiImageSize.Large), pageScheduleNewIcon);

            buttonOpenWndTaskScheduler.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Scheduler", "OpenWindowsTaskScheduler"));

            pageScheduleAllLabel.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAll");
            pageScheduleNewLabel.Text = StiLocalization.Get("Scheduler", "NewScheduler");
        }

        #region Methods.IStiSchedulerItemsControl
        /// <summary>
        /// Does not load anything itself: it empties the list and hands loading to TimerRun_Tick.
        /// Each call creates its own timer, which stops itself after its first tick.
        /// </summary>
        public void Update(object report, string reportFileName)
        {
            this.report = report as StiReport;
            this.reportFileName = reportFileName;

            listBoxItems.Items.Clear();

            //delay for display start progress
            var timerRun = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(30) };
            timerRun.Tick += TimerRun_Tick;
            timerRun.Start();
        }
        #endregion

        /// <summary>
        /// Maps the last run status to the entry's fill: red for Failed, amber RGB(225,186,31) for
        /// SuccessWithErrors, and green RGB(34,153,114) for any other status.
        /// </summary>
        private Brush GetStatusBrush(StiTaskSchedulerItem item)
        {
            switch (item.RunStatus)
            {
                case StiTaskSchedulerRunStatus.Failed:
                    return Brushes.Red;

                case StiTaskSchedulerRunStatus.SuccessWithErrors:
                    return new SolidColorBrush(Color.FromRgb(225, 186, 31));

                default:
                    return new SolidColorBrush(Color.FromRgb(34, 153, 114));
            }
        }

        /// <summary>
        /// Runs the blocking load on a thread-pool thread so the UI thread stays responsive while
        /// TimerRun_Tick awaits it.
        /// </summary>
        public static Task<StiTaskSchedulerItemCollection> GetAllItemsAsync()
        {
            return Task.Run(() =>
            {
                return GetAllItems();
            });
        }

        /// <summary>
        /// Creates an empty collection and lets TryLoad fill it. The new instance is returned
        /// whatever TryLoad does, so the result is not null.
        /// </summary>
        public static StiTaskSchedulerItemCollection GetAllItems()
        {
            var items = new StiTaskSchedulerItemCollection();
            items.TryLoad();

            return items;
        }

        /// <summary>
        /// Reloads the task by its ID after an edit so the entry shows the saved name, title and
        /// status. The reloaded object replaces the Tag, so later handlers see the new data.
        /// </summary>
        private void UpdateSchedulerListBoxItem(StiSchedulerListBoxItem listBoxItem)
        {
            var item = listBoxItem.Tag as StiTaskSchedulerItem;

            item = StiTaskSchedulerItem.TryLoadByKey(item.ID);
            listBoxItem.Tag = item;

            listBoxItem.Header = item.Name;
            listBoxItem.Text = item.GetItemTitle();
            listBoxItem.EnabledFill = GetStatusBrush(item);
        }

        /// <summary>
        /// Builds a 48-pixel-high list entry whose Tag holds the task, which every handler reads
        /// back. The trigger type picks the icon, and double-clicking the entry opens the editor.
        /// </summary>
        private StiSchedulerListBoxItem CreateSchedulerListBoxItem(StiTaskSchedulerItem item)
        {
            var schedulerItem = new StiSchedulerListBoxItem
            {
                Height = 48,
                Tag = item,
                Header = item.Name,
                Text = item.GetItemTitle(),
                EnabledFill = GetStatusBrush(item)
            };

            switch (item.TriggerType)
            {
                case StiQuickTriggerType.Hourly:
                    schedulerItem.Icon = StiControlsWpfImages.Schedule.Hourly(StiImageSize.Large).ToImage();
                    break;

                case StiQuickTriggerType.Daily:
                    schedulerItem.Icon = StiControlsWpfImages.Schedule.Daily(StiImageSize.Large).ToImage();
                    break;

                case StiQuickTriggerType.Weekly:
                    schedulerItem.Icon = StiControlsWpfImages.Schedule.Weekly(StiImageSize.Large).ToImage();
                    break;

                case StiQuickTriggerType.Monthly:
                    schedulerItem.Icon = StiControlsWpfImages.Schedule.Monthly(StiImageSize.Large).ToImage();
                    break;

                // Any trigger type other than hourly, daily, weekly or monthly gets the one-time
                // icon.
                default:
                    schedulerItem.Icon = StiControlsWpfImages.Schedule.Once(StiImageSize.Large).ToImage();
                    break;
            }

            schedulerItem.MouseDoubleClick += ButtonScheduleItem_MouseDoubleClick;

            return schedulerItem;
        }

        #region Methods
        /// <summary>
        /// Stopping the timer first makes the load run once per Update call.
        /// </summary>
        private async void TimerRun_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer)?.Stop();

            // The await resumes on the dispatcher thread, so the list box can be filled directly
            // afterwards.
            collection = await GetAllItemsAsync();
            if (collection != null || collection.Count > 0)
            {
                StiTaskSchedulerItem currentSchedulerItem = null;

                string reportId = report?.ReportGuid;
                // Reordering happens only when the report has a GUID and there are more than two
                // tasks. Example: with tasks A, B, C, D where C matches the report, C is removed
                // and reinserted at index 0, so the list shows C, A, B, D.
                if (!string.IsNullOrEmpty(reportId) && collection.Count > 2)
                {
                    currentSchedulerItem = collection.FirstOrDefault(x => x.ReportGuid == reportId);
                    if (currentSchedulerItem != null)
                    {
                        collection.Remove(currentSchedulerItem);
                        collection.Insert(0, currentSchedulerItem);
                    }
                }

                foreach (StiTaskSchedulerItem item in collection)
                {
                    var schedulerItem = CreateSchedulerListBoxItem(item);
                    listBoxItems.Items.Add(schedulerItem);

                    // Only the task matched to the report is flagged as current. When no
                    // reordering took place, currentSchedulerItem is still null and no entry gets
                    // the flag.
                    if (item == currentSchedulerItem)
                    {
                        schedulerItem.IsCurrentSheduler = true;
                    }
                }
            }

            // Hides the progress indicator once the list has been filled.
            progress.IsActive = false;
        }

        /// <summary>
        /// Loads the images for the info icon, the toolbar buttons, the menu items and the Task
        /// Scheduler button. The Run menu item gets a DropDownRun control as its icon.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.SystemParts.Information(), imageInfo);

            buttonEdit.Content = StiControlsWpfImages.Actions.Edit().ToInteractiveImage();
            buttonDelete.Content = StiControlsWpfImages.Actions.Remove().ToInteractiveImage();
            StiControlsWpfImages.InitInteractiveImage(StiTaskSchedulerImages.Actions.Logs(), buttonLogsImage);

            itemRun.Icon = new DropDownRun();
            itemLogs.Icon = StiTaskSchedulerImages.Actions.Logs().ToInteractiveImage();

            buttonOpenWndTaskScheduler.Content = StiTaskSchedulerImages.Actions.OpenWndScheduler().ToInteractiveImage();
        }

        /// <summary>
        /// Edit, delete and logs depend on the selection alone. Run also needs lockRunScheduler to
        /// be clear.
        /// </summary>
        private void UpdateButtonsState()
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;

            if (item == null)
            {
                buttonEdit.IsEnabled = false;
                buttonDelete.IsEnabled = false;
                buttonRun.IsEnabled = false;
                buttonLogs.IsEnabled = false;
            }
            else
            {
                buttonEdit.IsEnabled = true;
                buttonDelete.IsEnabled = true;
                buttonRun.IsEnabled = !lockRunScheduler;
                buttonLogs.IsEnabled = true;
            }
        }

        /// <summary>
        /// Locks running for five seconds before starting the task, so a second click within that
        /// time cannot start it again.
        /// </summary>
        private void InvokeRun()
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            try
            {
                lockRunScheduler = true;
                buttonRun.IsEnabled = false;

                // The unlock timer is started before Run is called, so the lock is released even
                // if Run throws. The exception itself is swallowed.
                var timerUnlock = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
                timerUnlock.Tick += TimerUnlock_Tick;
                timerUnlock.Start();

                StiSchedulerRunner.Run(schedulerItem.ID);
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Opens the selected task's logs as a modal window, centred on the screen and owned by the
        /// stored handle. The call blocks until the window closes.
        /// </summary>
        private void InvokeLogs()
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            var windowLogs = new StiLogsWindow(schedulerItem);
            windowLogs.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            windowLogs.SetOwner(intPtr);
            windowLogs.ShowDialog();
        }
        #endregion

        #region Event
        /// <summary>
        /// Lets the host supply the path of the saved report before a new task is created.
        /// </summary>
        public event StiSchedulerSaveReportEventHandler AutoSaveReport;
        /// <summary>
        /// When a handler is attached, its Path is returned even if it is null or empty. The stored
        /// reportFileName is used only when no handler is attached.
        /// </summary>
        private string InvokeAutoSaveReport()
        {
            if (AutoSaveReport != null)
            {
                var args = new StiSchedulerSaveReportEventArgs();
                AutoSaveReport(this, args);
                return args.Path;
            }

            return reportFileName;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Edits the double-clicked task and refreshes its entry only when the bridge returns true.
        /// </summary>
        private void ButtonScheduleItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = sender as StiSchedulerListBoxItem;
            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            if (StiSchedulerBridge.Edit(intPtr, schedulerItem.ID))
            {
                UpdateSchedulerListBoxItem(item);
            }
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            StiSchedulerBridge.Edit(intPtr, schedulerItem.ID);
        }

        /// <summary>
        /// Removes the entry, deletes the stored task and then drops it from the collection. This
        /// keeps the collection's order matching the list, which the new-task handler relies on for
        /// its insert index.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            listBoxItems.Items.Remove(item);
            schedulerItem.TryDelete();

            collection.Remove(schedulerItem);

            // Removing the selected entry changes the selection, so the buttons are checked again.
            UpdateButtonsState();
        }

        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            InvokeRun();
        }

        /// <summary>
        /// Ends the five-second lock started by InvokeRun and enables Run again if an entry is
        /// still selected.
        /// </summary>
        private void TimerUnlock_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer)?.Stop();

            lockRunScheduler = false;
            UpdateButtonsState();
        }

        private void ButtonLogs_Click(object sender, RoutedEventArgs e)
        {
            InvokeLogs();
        }

        private void ListBoxItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Asks the host for the report path, then lets the bridge create a task and add it to the
        /// collection. Any exception is shown to the user.
        /// </summary>
        private void PageScheduleNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var path = InvokeAutoSaveReport();
                var reportId = report?.ReportGuid;

                var item = StiSchedulerBridge.New(collection, intPtr, path, reportId);
                if (item != null)
                {
                    var schedulerItem = CreateSchedulerListBoxItem(item);
                    // The entry is inserted at the index the task received in the collection,
                    // which assumes the list and the collection share the same order. For example,
                    // if the bridge places the task at index 0, the entry appears first and
                    // becomes selected.
                    listBoxItems.Items.Insert(collection.IndexOf(item), schedulerItem);
                    schedulerItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Opens the Windows Task Scheduler console, and ignores any failure to start it.
        /// </summary>
        private void ButtonOpenWndTaskScheduler_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("taskschd.msc");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enables the menu items from the current selection each time the menu opens. Delete-all
        /// needs a selection as well as a non-empty list.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var listBoxItem = listBoxItems.SelectedItem as StiSchedulerListBoxItem;

            if (listBoxItem == null)
            {
                itemEdit.IsEnabled = false;
                itemDelete.IsEnabled = false;
                itemDeleteAll.IsEnabled = false;
                itemRun.IsEnabled = false;
                itemLogs.IsEnabled = false;
            }
            else
            {
                itemEdit.IsEnabled = true;
                itemDelete.IsEnabled = true;
                itemDeleteAll.IsEnabled = listBoxItems.Items.Count > 0;
                itemRun.IsEnabled = !lockRunScheduler;
                itemLogs.IsEnabled = true;
            }
        }

        private void ItemEdit_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            StiSchedulerBridge.Edit(intPtr, schedulerItem.ID);
        }

        /// <summary>
        /// Follows the same steps as the Delete button: remove the entry, delete the stored task,
        /// update the collection and recheck the buttons.
        /// </summary>
        private void ItemDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxItems.SelectedItem as StiSchedulerListBoxItem;
            if (item == null) return;

            var schedulerItem = item.Tag as StiTaskSchedulerItem;

            listBoxItems.Items.Remove(item);
            schedulerItem.TryDelete();

            collection.Remove(schedulerItem);

            UpdateButtonsState();
        }

        /// <summary>
        /// Deletes every stored task in the collection, then empties both the list and the
        /// collection.
        /// </summary>
        private void ItemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (StiTaskSchedulerItem schedulerItem in collection)
            {
                schedulerItem.TryDelete();
            }

            listBoxItems.Items.Clear();
            collection.Clear();

            UpdateButtonsState();
        }

        private void ItemRun_Click(object sender, RoutedEventArgs e)
        {
            InvokeRun();
        }

        private void ItemLogs_Click(object sender, RoutedEventArgs e)
        {
            InvokeLogs();
        }
        #endregion
    }
}
