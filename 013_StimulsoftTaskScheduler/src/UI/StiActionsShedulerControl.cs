/*
 * Manages the ordered list of a task's actions shown in listBoxActions, pairing each list entry
 * with an editor control kept in actionControls and keyed by the action stored in the entry's Tag.
 * FillData loads existing actions, and the New, Delete, Up and Down handlers edit the list. A
 * selection change swaps the matching editor into presenterAction. Before saving, Validate checks
 * that the list is not empty and asks each editor to validate, then ApplyData rebuilds the task's
 * Actions in list order. UpdateActions renumbers the labels after a removal or reordering.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.Base.Services;
using Stimulsoft.TaskScheduler.Core;

namespace Stimulsoft.TaskScheduler.UI
{
    /// <summary>
    /// Interaction logic for StiActionsShedulerControl.xaml
    /// </summary>
    public partial class StiActionsShedulerControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Supplies the error text block for validation messages and is handed to each new
        /// run-report editor.
        /// </summary>
        private StiShedulerWindow shedulerWindow;

        /// <summary>
        /// Maps each action, which is also the Tag of its list entry, to its editor, whose own Tag
        /// points back to that entry, so either side can be reached from the other. AddAction and
        /// FillData add pairs and ButtonDelete_Click removes them; an action whose type is not
        /// Report is stored with a null editor.
        /// </summary>
        private Dictionary<StiActionItem, Actions.IStiActionControl> actionControls = new Dictionary<StiActionItem, Actions.IStiActionControl>();

        #endregion

        #region Methods

        /// <summary>
        /// Returns false and shows a message when the list is empty. Otherwise it asks each editor
        /// in dictionary order and stops at the first one that fails, selecting that editor's list
        /// entry so the SelectionChanged handler places it in presenterAction.
        /// </summary>
        internal bool Validate()
        {
            if (listBoxActions.Items.Count == 0)
            {
                shedulerWindow.error.Text = "No action set!";
                shedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }
            foreach (var actionItem in actionControls)
            {
                if (!actionItem.Value.Validate())
                {
                    // The editor's Tag was set to its list entry when AddAction or FillData
                    // created it.
                    var actionListBoxItem = (StiListBoxItem)((UserControl)actionItem.Value).Tag;
                    listBoxActions.SelectedItem = actionListBoxItem;
                    // Validation runs a second time, now with the failing editor on screen.
                    actionItem.Value.Validate();

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the task's actions and adds them back in the current list order, so Up and Down
        /// moves carry over. Each editor first writes its fields into its action. The casts expect
        /// every entry to hold a run-report action.
        /// </summary>
        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.Actions.Clear();
            foreach (StiListBoxItem item in listBoxActions.Items)
            {
                var action = (StiRunReportActionItem)item.Tag;
                ((Actions.StiRunReportActionControl)actionControls[action]).ApplyData(action);
                taskSchedulerItem.Actions.Add(action);
            }
        }

        /// <summary>
        /// Returns a 16 by 16 image with no stretching; only Report actions get a source, any other
        /// type gets an empty image.
        /// </summary>
        private Image GetIcon(StiActionItem action)
        {
            var icon = new Image
            {
                Width = 16,
                Height = 16,
                Stretch = Stretch.None,
                VerticalAlignment = VerticalAlignment.Center
            };
            if (action.ActionType == StiActionType.Report)
            {
                icon.Source = new BitmapImage(new Uri("/Stimulsoft.TaskScheduler;component/UI/Images/ActionReport.png", UriKind.RelativeOrAbsolute));
            }
            return icon;
        }

        /// <summary>
        /// Builds a 28-pixel-high entry labelled "index. action", using the action's string form,
        /// so index 3 gives a label starting "3. ". Tag holds the action, which every handler uses
        /// to find the editor.
        /// </summary>
        private StiListBoxItem CreateItem(StiActionItem action, int index)
        {
            Image icon = GetIcon(action);

            TextBlock text = new TextBlock
            {
                Margin = new Thickness(4, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = string.Format("{0}. {1}", index, action)
            };

            // With hit testing off, clicks on the icon or text reach the list entry.
            var stackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };
            stackPanel.Children.Add(icon);
            stackPanel.Children.Add(text);

            StiListBoxItem actionListBoxItem = new StiListBoxItem
            {
                Height = 28,
                Content = stackPanel,
                Tag = action
            };

            return actionListBoxItem;
        }

        /// <summary>
        /// Numbers the new entry one past the current count, so with two actions listed it becomes
        /// "3.". Selecting it raises SelectionChanged, which shows its editor.
        /// </summary>
        private void AddAction(StiActionItem action)
        {
            StiListBoxItem listBoxItem = CreateItem(action, listBoxActions.Items.Count + 1);
            Actions.IStiActionControl actionControl = null;
            if (action.ActionType == StiActionType.Report)
            {
                actionControl = new Actions.StiRunReportActionControl(shedulerWindow) { Tag = listBoxItem };
            }
            // Dictionary.Add throws if this action instance is already a key.
            actionControls.Add(action, actionControl);
            listBoxActions.Items.Add(listBoxItem);
            listBoxActions.SelectedIndex = listBoxActions.Items.Count - 1;
            UpdateButtonsState();
        }

        /// <summary>
        /// Returns at once on null. Otherwise it adds an entry and an editor, initialized from the
        /// action, for each action, numbering from 1, and then selects the first entry so its
        /// editor is shown.
        /// </summary>
        internal void FillData(StiTaskSchedulerItem schedulerItem)
        {
            if (schedulerItem == null)
            {
                return;
            }
            
            int index = 1;
            foreach (StiRunReportActionItem action in schedulerItem.Actions)
            {
                var listBoxItem = CreateItem(action, index);
                listBoxActions.Items.Add(listBoxItem);
                Actions.IStiActionControl actionControl = null;
                if (action.ActionType == StiActionType.Report)
                {
                    actionControl = new Actions.StiRunReportActionControl(shedulerWindow) { Tag = listBoxItem };
                    actionControl.InitData(action);
                }
                actionControls.Add(action, actionControl);
                index++;
            }
            if (listBoxActions.Items.Count > 0)
            {
                listBoxActions.SelectedIndex = 0;
            }
            UpdateButtonsState();
        }

        /// <summary>
        /// Relabels every entry from 1 in its current position. It relies on the layout from
        /// CreateItem, where child 0 of the stack panel is the icon and child 1 the TextBlock.
        /// </summary>
        private void UpdateActions()
        {
            int index = 1;
            foreach (StiListBoxItem item in listBoxActions.Items)
            {
                var action = (StiActionItem)item.Tag;
                ((TextBlock)((StackPanel)((ContentControl)item).Content).Children[1]).Text = string.Format("{0}. {1}", index, action);
                index++;
            }
        }

        /// <summary>
        /// Delete needs any selection; Up is off for the first entry and Down for the last. With
        /// three entries and index 2 selected, Down is disabled and Up enabled.
        /// </summary>
        private void UpdateButtonsState()
        {
            if (listBoxActions.SelectedItem == null)
            {
                buttonDelete.IsEnabled = false;
                buttonDown.IsEnabled = false;
                buttonUp.IsEnabled = false;
            }
            else
            {
                buttonDelete.IsEnabled = true;
                int index = listBoxActions.SelectedIndex;
                buttonDown.IsEnabled = (index < listBoxActions.Items.Count - 1);
                buttonUp.IsEnabled = (index > 0);
            }
        }
        #endregion

        #region Events

        private void ButtonNewRunReportAction_Click(object sender, RoutedEventArgs e)
        {
            AddAction(new StiRunReportActionItem());
        }

        private void ButtonSendEmail_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the selection at the same position, or one earlier when the last entry was
        /// removed. Deleting index 2 of three leaves two entries, and since 2 is greater than 1 the
        /// index becomes 1. The remaining labels are then renumbered.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            StiListBoxItem actionListBoxItem = listBoxActions.SelectedItem as StiListBoxItem;
            if (actionListBoxItem != null)
            {
                StiActionItem action = (StiActionItem)actionListBoxItem.Tag;
                actionControls.Remove(action);
                int index = listBoxActions.Items.IndexOf(actionListBoxItem);
                listBoxActions.Items.Remove(actionListBoxItem);
                if (listBoxActions.Items.Count > 0)
                {
                    if (index > listBoxActions.Items.Count - 1)
                    {
                        index--;
                    }
                    listBoxActions.SelectedIndex = index;
                }
                UpdateActions();
            }
        }

        /// <summary>
        /// UpdateButtonsState only enables this above index 0, so the insert index never goes
        /// negative. The entry is reselected because removing it from the list clears the
        /// selection.
        /// </summary>
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            StiListBoxItem actionListBoxItem = listBoxActions.SelectedItem as StiListBoxItem;
            if (actionListBoxItem != null)
            {
                int index = listBoxActions.Items.IndexOf(actionListBoxItem) - 1;
                listBoxActions.Items.Remove(actionListBoxItem);
                listBoxActions.Items.Insert(index, actionListBoxItem);
                listBoxActions.SelectedItem = actionListBoxItem;
                UpdateActions();
            }
        }

        /// <summary>
        /// The index is taken before removal, so inserting at it places the entry after its old
        /// neighbour: the entry at 0 of three is removed and reinserted at 1.
        /// </summary>
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            StiListBoxItem actionListBoxItem = listBoxActions.SelectedItem as StiListBoxItem;
            if (actionListBoxItem != null)
            {
                int index = listBoxActions.Items.IndexOf(actionListBoxItem) + 1;
                listBoxActions.Items.Remove(actionListBoxItem);
                listBoxActions.Items.Insert(index, actionListBoxItem);
                listBoxActions.SelectedItem = actionListBoxItem;
                UpdateActions();
            }
        }

        /// <summary>
        /// Shows the selected action's editor, or hides the editor and shows the add-action hint
        /// when nothing is selected. Button states are refreshed either way.
        /// </summary>
        private void ListBoxActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StiListBoxItem actionListBoxItem = listBoxActions.SelectedItem as StiListBoxItem;
            if (actionListBoxItem == null)
            {
                presenterAction.Content = null;
                panelAddNewActionMessage.Visibility = Visibility.Visible;
            }
            else
            {
                var action = (StiActionItem)actionListBoxItem.Tag;
                presenterAction.Content = actionControls[action];
                panelAddNewActionMessage.Visibility = Visibility.Collapsed;
            }
            UpdateButtonsState();
        }

        #endregion

        /// <summary>
        /// The window is stored before InitializeComponent so it is available to anything the XAML
        /// triggers.
        /// </summary>
        public StiActionsShedulerControl(StiShedulerWindow shedulerWindow)
        {
            this.shedulerWindow = shedulerWindow;
            InitializeComponent();
            this.Content = null;
        }
    }
}
