/*
 * Two WPF windows manage scheduled tasks. The list window shows each item of a shared
 * StiTaskSchedulerItemCollection as a row with edit and delete buttons, and it keeps the rows and
 * the collection aligned by hand: new items are sorted into the collection and their row is
 * inserted at the same index, and a delete removes the item from both. The editor window creates
 * or edits one item through three tabs (type, settings, actions). When it creates an item, the
 * settings and actions tabs stay disabled until SelectTrigger runs. On OK it validates, copies the
 * control values into the item, saves the item and registers a task that starts Designer.exe with
 * "-schedule" and the item ID.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.TaskScheduler.UI
{
    public partial class StiShedulersWindow : StiWindow
    {
        /// <summary>
        /// This window adds and removes items in the caller's collection directly, so the caller
        /// sees every change. The insert-at-index logic in ButtonNew_Click relies on the row order
        /// in listBoxItems matching the order of this collection.
        /// </summary>
        private StiTaskSchedulerItemCollection collection;

        public StiShedulersWindow(StiTaskSchedulerItemCollection collection)
        {
            this.collection = collection;
            this.InitializeComponent();
            // Build must run after InitializeComponent, because listBoxItems and panelNoShedulers
            // are created there.
            this.Build();
        }

        /// <summary>
        /// Adds one row per item in the collection's current order. The empty-state panel is shown
        /// only when the collection has no items, and the first row is selected when at least one
        /// row exists.
        /// </summary>
        private void Build()
        {
            foreach (var item in this.collection)
            {
                var listBoxItem = new StiListBoxItemWithActions
                {
                    Height = 54,
                    Content = this.CreateNodeContent(item),
                    Tag = item
                };
                // The buttons are made after the row exists, because each button's Tag must point
                // to the row itself.
                listBoxItem.Actions = CreateActionButtons(listBoxItem);
                this.listBoxItems.Items.Add(listBoxItem);
            }

            this.panelNoShedulers.Visibility = this.collection.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
            if (this.listBoxItems.Items.Count > 0)
                this.listBoxItems.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the five time-based types have their own icons; Boot, Idle, Logon and
        /// TaskRegistration fall to the default. The returned name becomes part of a pack URI in
        /// CreateNodeContent.
        /// </summary>
        private string GetIconName(StiQuickTriggerType triggerType)
        {
            switch (triggerType)
            {
                case StiQuickTriggerType.Once:
                    return "BigOnce";

                case StiQuickTriggerType.Hourly:
                    return "BigHourly";

                case StiQuickTriggerType.Daily:
                    return "BigDaily";

                case StiQuickTriggerType.Weekly:
                    return "BigWeekly";

                case StiQuickTriggerType.Monthly:
                    return "BigMonthly";

                default:
                    return "BigOnce";
            }
        }

        /// <summary>
        /// A one-time trigger shows only the long date of StartBoundary. The four recurring types
        /// show only the short time, for example a 14:30 start shows as its culture-formatted time
        /// of day. Any other type gets the full ToString text.
        /// </summary>
        private string GetRunAtTime(StiTaskSchedulerItem item)
        {
            switch (item.TriggerType)
            {
                case StiQuickTriggerType.Once:
                    return item.StartBoundary.ToLongDateString();

                case StiQuickTriggerType.Hourly:
                case StiQuickTriggerType.Daily:
                case StiQuickTriggerType.Weekly:
                case StiQuickTriggerType.Monthly:
                    return item.StartBoundary.ToShortTimeString();

                default:
                    return item.StartBoundary.ToString();
            }
        }

        /// <summary>
        /// Layout: a 48px icon column, a 6px gap and a star-sized text column. The rows are star,
        /// 2px and star, so the header sits at the bottom of the upper half and the description at
        /// the top of the lower half. IsHitTestVisible is false, so mouse input goes to the list
        /// item instead of this grid.
        /// </summary>
        private Grid CreateNodeContent(StiTaskSchedulerItem item)
        {
            var imageIcon = new Image
            {
                Width = 32,
                Height = 32,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Stretch = Stretch.None,
                Source = new BitmapImage(new Uri("/Stimulsoft.TaskScheduler;component/UI/Images/" + this.GetIconName(item.TriggerType) + ".png", UriKind.RelativeOrAbsolute))
            };
            // The icon spans all three rows, so it is centred vertically over both text lines.
            imageIcon.SetValue(Grid.RowSpanProperty, 3);

            var textBlockHeader = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Text = item.Name,
                FontWeight = FontWeights.Bold,
            };

            // Column 2 is the star-sized text column; the row stays at the default of 0.
            textBlockHeader.SetValue(Grid.ColumnProperty, 2);

            // The text joins the trigger type name, the value from GetRunAtTime and the number of
            // actions.
            var textBlockDescription = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Top,
                Text = $"Type: {StiEnumLocHelper.GetTriggerTypeName(item.TriggerType)}. Run at Time: {this.GetRunAtTime(item)}. Actions: {item.Actions.Count}"
            };

            textBlockDescription.SetValue(Grid.ColumnProperty, 2);
            // Row 2 is the lower star row, below the 2px spacer.
            textBlockDescription.SetValue(Grid.RowProperty, 2);

            return new Grid
            {
                IsHitTestVisible = false,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(48, GridUnitType.Pixel) },
                    new ColumnDefinition { Width = new GridLength(6, GridUnitType.Pixel) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(2, GridUnitType.Pixel) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },
                Children = { imageIcon, textBlockHeader, textBlockDescription }
            };
        }

        /// <summary>
        /// The Tag of both buttons holds the list row, not the scheduler item, so the handlers go
        /// from button to row to row.Tag. The delete button gets a 4px left margin to separate it
        /// from edit.
        /// </summary>
        private StackPanel CreateActionButtons(StiListBoxItemWithActions tag)
        {
            var buttonEdit = new RibbonButton
            {
                MinWidth = 24,
                MinHeight = 24,
                Width = 24,
                Height = 24,
                Tag = tag,
                Content = new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.None,
                    Source = new BitmapImage(new Uri("/Stimulsoft.TaskScheduler;component/UI/Images/Edit.png", UriKind.RelativeOrAbsolute))
                }
            };
            buttonEdit.Click += EditButton_Click;

            var buttonRemove = new RibbonButton
            {
                MinWidth = 24,
                MinHeight = 24,
                Width = 24,
                Height = 24,
                Tag = tag,
                Margin = new Thickness(4, 0, 0, 0),
                Content = new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.None,
                    Source = new BitmapImage(new Uri("/Stimulsoft.TaskScheduler;component/UI/Images/Delete.png", UriKind.RelativeOrAbsolute))
                }
            };
            buttonRemove.Click += DeleteButton_Click;

            return new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Children = { buttonEdit, buttonRemove }
            };
        }

        /// <summary>
        /// The existing item is passed in, so the editor opens in edit mode and writes changes into
        /// that same object. The row's text is not rebuilt here.
        /// </summary>
        private void EditItem(StiListBoxItemWithActions item)
        {
            StiTaskSchedulerItem shedulerItem = item.Tag as StiTaskSchedulerItem;
            var editWindow = new StiShedulerWindow(shedulerItem, null)
            {
                Owner = this,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            editWindow.ShowDialog();
        }

        /// <summary>
        /// Opens an empty editor. Both the collection and the list change only when the dialog
        /// returns true.
        /// </summary>
        private void ButtonNew_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var newWindow = new StiShedulerWindow(null, null)
            {
                Owner = this,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (newWindow.ShowDialog() == true)
            {
                collection.Add(newWindow.TaskSchedulerItem);
                // The collection is sorted first and then searched. The new row is inserted at
                // that same index so the list order keeps matching the collection. For example, an
                // item that sorts to position 2 of 5 is inserted and selected at row 2.
                collection.Sort(new StiTaskSchedulerItemCollection.ShedulerComparison());
                int index = this.collection.IndexOf(newWindow.TaskSchedulerItem);
                StiListBoxItemWithActions item = new StiListBoxItemWithActions
                {
                    Height = 54,
                    Content = this.CreateNodeContent(newWindow.TaskSchedulerItem),
                    Tag = newWindow.TaskSchedulerItem
                };
                item.Actions = CreateActionButtons(item);
                this.listBoxItems.Items.Insert(index, item);
                this.listBoxItems.SelectedIndex = index;

                // After an add the count is at least one, so this always hides the empty-state
                // panel.
                this.panelNoShedulers.Visibility = this.collection.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Escape closes the window, the same as the close button.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Opens the editor for the selected row only when the double-click point lies within that
        /// row's own bounds, measured from its top-left corner.
        /// </summary>
        private void ListBoxItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiListBoxItemWithActions item = this.listBoxItems.SelectedItem as StiListBoxItemWithActions;
            if (item != null)
            {
                var p = e.GetPosition(item);
                Rect rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
                if (rect.Contains(p))
                {
                    this.EditItem(item);
                }
            }
        }

        /// <summary>
        /// Handled stops the click from also reaching the list item under the button.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RibbonButton button = sender as RibbonButton;
            StiListBoxItemWithActions item = button.Tag as StiListBoxItemWithActions;
            this.EditItem(item);
        }

        /// <summary>
        /// Deletes in order: the scheduled task registered under the item's final name, then the
        /// item's own stored data through TryDelete, then the item from the collection and its row
        /// from the list.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RibbonButton button = sender as RibbonButton;
            StiListBoxItemWithActions item = button.Tag as StiListBoxItemWithActions;
            StiTaskSchedulerItem scheduler = item.Tag as StiTaskSchedulerItem;
            StiTaskShedulerService.Instance.StimulsoftFolder.TryDeleteTask(scheduler.GetFinalName());
            scheduler.TryDelete();
            this.collection.Remove(scheduler);

            // The index is read before the row is removed so it can be used to pick the next
            // selection.
            int index = this.listBoxItems.Items.IndexOf(item);
            this.listBoxItems.Items.Remove(item);

            if (this.listBoxItems.Items.Count > 0)
            {
                // If the last row was deleted, the selection moves back one. For example, deleting
                // index 2 of three rows leaves two, so row 1 is selected. Deleting row 0 keeps
                // index 0, which selects the row that followed it.
                if (index > this.listBoxItems.Items.Count - 1) index--;
                this.listBoxItems.SelectedIndex = index;
            }

            this.panelNoShedulers.Visibility = this.collection.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public partial class StiShedulerWindow : StiWindow
    {
        #region Properties

        /// <summary>
        /// True only when the constructor receives an existing item.
        /// </summary>
        internal bool IsEditMode { get; private set; }

        /// <summary>
        /// In edit mode this is the caller's item; otherwise the constructor creates it.
        /// ButtonNew_Click reads it after ShowDialog returns true.
        /// </summary>
        internal StiTaskSchedulerItem TaskSchedulerItem { get; private set; }

        #endregion

        private StiTypeShedulerControl typeShedulerControl;

        private StiSettingsShedulerControl settingsShedulerControl;

        private StiActionsShedulerControl actionsShedulerControl;

        #region Methods

        /// <summary>
        /// Enables the settings and actions tabs, passes the type to the settings control and
        /// switches to index 1, the settings tab, which the constructor adds second.
        /// </summary>
        internal void SelectTrigger(StiQuickTriggerType type)
        {
            this.settingsShedulerControl.tabItemSettings.IsEnabled = true;
            this.actionsShedulerControl.tabItemActions.IsEnabled = true;
            this.settingsShedulerControl.SelectTrigger(type);
            this.tabControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Checks settings first and stops at the first control that fails. Only a failure in the
        /// actions check selects the actions tab here.
        /// </summary>
        private bool Validate()
        {
            if (!this.settingsShedulerControl.Validate()) return false;
            if (!this.actionsShedulerControl.Validate())
            {
                this.tabControl.SelectedItem = this.actionsShedulerControl.tabItemActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the values of both controls into TaskSchedulerItem. In edit mode this changes the
        /// caller's object directly.
        /// </summary>
        private void ApplyData()
        {
            this.settingsShedulerControl.ApplyData(this.TaskSchedulerItem);
            this.actionsShedulerControl.ApplyData(this.TaskSchedulerItem);
        }


        #endregion

        /// <summary>
        /// reportPath is used only when a new item is created: it adds an action that runs that
        /// report.
        /// </summary>
        public StiShedulerWindow(StiTaskSchedulerItem schedulerItem, string reportPath)
        {
            this.InitializeComponent();


            if (schedulerItem != null)
            {
                this.IsEditMode = true;
                this.TaskSchedulerItem = schedulerItem;
            }
            else
            {
                // The ID is a GUID with its hyphens removed, so it has 32 hexadecimal characters.
                // ButtonOK_Click later passes it as the "-schedule" argument.
                this.TaskSchedulerItem = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString().Replace("-", "") };
                if (!string.IsNullOrEmpty(reportPath))
                {
                    this.TaskSchedulerItem.Actions.Add(new StiRunReportActionItem {Path = reportPath});
                }
            }


            // The order in which the tabs are added sets their indexes: 0 is type, 1 is settings
            // and 2 is actions. The SelectedIndex values in this class depend on that order.
            this.typeShedulerControl = new StiTypeShedulerControl(this);
            this.tabControl.Items.Add(this.typeShedulerControl.tabType);
            this.settingsShedulerControl = new StiSettingsShedulerControl(this);
            this.tabControl.Items.Add(this.settingsShedulerControl.tabItemSettings);
            this.actionsShedulerControl = new StiActionsShedulerControl(this);
            this.tabControl.Items.Add(this.actionsShedulerControl.tabItemActions);
            // Edit mode skips the type tab and loads the existing item into the settings and
            // actions controls.
            if (this.IsEditMode)
            {
                this.tabControl.SelectedIndex = 1;
                this.settingsShedulerControl.InitData(schedulerItem);
                this.actionsShedulerControl.FillData(schedulerItem);
            }
            else
            {
                // The actions control is filled only when a report action was added above.
                if (!string.IsNullOrEmpty(reportPath))
                {
                    this.actionsShedulerControl.FillData(this.TaskSchedulerItem);
                }
                this.settingsShedulerControl.tabItemSettings.IsEnabled = false;
                this.actionsShedulerControl.tabItemActions.IsEnabled = false;
                this.tabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// After validation passes, the data is applied and saved before the task is registered, so
        /// the task never refers to an item ID that has no saved data.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (!this.Validate()) return;

            this.ApplyData();

            this.TaskSchedulerItem.TrySave();

            // The full path of Designer.exe in the folder of the executing assembly.
            var assemblyDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Designer.exe");
            var trigger = this.settingsShedulerControl.CreateTrigger();
            var taskName = this.TaskSchedulerItem.GetFinalName();
            // The task name comes from GetFinalName, the same name that DeleteButton_Click uses to
            // remove the task. The task uses an interactive-token logon.
            StiTaskShedulerService.Instance.AddTask(taskName, this.TaskSchedulerItem.Description, trigger, assemblyDirectory, "-schedule " + this.TaskSchedulerItem.ID, null, null, StiTaskLogonType.InteractiveToken);

            // Setting DialogResult closes the window, so ShowDialog on it returns true after a
            // successful save.
            this.DialogResult = true;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, so the list window
        /// adds nothing.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Escape acts the same as Cancel.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
    }
}
