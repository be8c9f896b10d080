/*
 * Edits the ordered list of actions for a scheduler job. Each list box row carries its
 * StiActionItem in Tag, and actionControls maps that action to an editor control whose Tag points
 * back to the row. Fill builds rows and editors from the job when the control is constructed, and
 * the add button appends more. The up, down and delete buttons reorder or drop rows and renumber
 * them. Selecting a row shows its editor in presenterAction, Validate checks the editors, and
 * ApplyData rewrites the job's Actions in row order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.TaskScheduler.SaveLoad;
using Stimulsoft.Report.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.Report.TaskScheduler.UI.Actions;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.TaskScheduler.UI
{
    public partial class StiActionsShedulerControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The owning window. Validate writes its error banner through it, and every editor is
        /// created with it.
        /// </summary>
        private StiShedulerWindow shedulerWindow;
        /// <summary>
        /// Keyed by action, with one entry added alongside each row and removed when that row is
        /// deleted, so the SelectionChanged handler can look up the editor for the selected row.
        /// </summary>
        private Dictionary<StiActionItem, IStiActionControl> actionControls = new Dictionary<StiActionItem, IStiActionControl>();
        #endregion

        #region Methods
        internal bool Validate()
        {
            if (this.listBoxActions.Items.Count == 0)
            {
                // Blocks saving a job with no actions. The message is written here and shown on
                // the line below.
                this.shedulerWindow.error.Text = "No action set!";
                this.shedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }

            // Returns at the first editor that fails, so only one failing action is selected and
            // shown.
            foreach (var item in this.actionControls)
            {
                if (!item.Value.Validate())
                {
                    // The editor's Tag was set to its row when the editor was created, which is
                    // how the failing action's row is found and selected so that its editor
                    // appears in the presenter.
                    var listBoxItem = (StiListBoxItem)((UserControl)item.Value).Tag;
                    this.listBoxActions.SelectedItem = listBoxItem;
                    item.Value.Validate();
                    return false;
                }
            }

            return true;
        }

        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            // Actions is cleared and refilled from the rows, so the job keeps the order left by
            // the up and down buttons, and deleted actions drop out.
            taskSchedulerItem.Actions.Clear();

            foreach (StiListBoxItem listBoxItem in this.listBoxActions.Items)
            {
                var actionItem = (StiActionItem)listBoxItem.Tag;
                var control = this.actionControls[actionItem];

                // Only run-report editors copy their fields into the action here; any other action
                // type is added unchanged.
                if (actionItem is StiRunReportActionItem)
                {
                    ((StiRunReportActionControl)control).ApplyData((StiRunReportActionItem)actionItem);
                }
                taskSchedulerItem.Actions.Add(actionItem);
            }
        }

        private Image GetIcon(StiActionItem action)
        {
            // A fixed 16 by 16 image. An action type with no case below keeps an image with no
            // source.
            var image = new Image
            {
                Width = 16,
                Height = 16,
                Stretch = Stretch.None,
                VerticalAlignment = VerticalAlignment.Center
            };
            switch (action.ActionType)
            {
                case StiActionItemType.RunReport:
                    image.Source = new BitmapImage(new Uri(@"/Stimulsoft.Report.TaskScheduler;component/UI/Images/ActionReport.png", UriKind.RelativeOrAbsolute));
                    break;
            }

            return image;
        }

        private StiListBoxItem CreateItem(StiActionItem action, int index)
        {
            Image icon = this.GetIcon(action);

            // Shows the one-based number, a dot and the action's ToString, so the text for index 2
            // begins with "2. ". UpdateActions rewrites this text and relies on it being the
            // second child of the panel.
            TextBlock textBlock = new TextBlock
            {
                Margin = new Thickness(4, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = string.Format("{0}. {1}", index, action)
            };

            var stackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };
            stackPanel.Children.Add(icon);
            stackPanel.Children.Add(textBlock);

            return new StiListBoxItem
            {
                Height = 28,
                Content = stackPanel,
                Tag = action
            };
        }

        private void AddAction(StiActionItem action)
        {
            // Count + 1 gives the next one-based number: a list with two rows numbers the new one
            // 3.
            var item = this.CreateItem(action, this.listBoxActions.Items.Count + 1);
            IStiActionControl actionControl = null;
            switch (action.ActionType)
            {
                case StiActionItemType.RunReport:
                    actionControl = new StiRunReportActionControl(this.shedulerWindow, (StiRunReportActionItem)action) { Tag = item };
                    break;
            }

            // The editor must be in the dictionary before the selection changes below, because the
            // SelectionChanged handler looks it up by action and would throw if it were missing.
            // An action that is already present throws here.
            this.actionControls.Add(action, actionControl);

            this.listBoxActions.Items.Add(item);
            // Selecting the new last row shows its editor and updates the buttons.
            this.listBoxActions.SelectedIndex = this.listBoxActions.Items.Count - 1;

            this.UpdateButtonsState();
        }

        private void Fill(StiTaskSchedulerItem schedulerItem)
        {
            int index = 1;
            foreach (var action in schedulerItem.Actions)
            {
                // Rows are numbered from 1 in the order the job stores its actions.
                var item = this.CreateItem(action, index);
                this.listBoxActions.Items.Add(item);
                IStiActionControl actionControl = null;

                switch (action.ActionType)
                {
                    case StiActionItemType.RunReport:
                        actionControl = new StiRunReportActionControl(this.shedulerWindow, (StiRunReportActionItem)action) { Tag = item };
                        break;
                }

                this.actionControls.Add(action, actionControl);
                index++;
            }

            // Selecting the first row shows its editor. With no actions nothing is selected, and
            // the buttons stay disabled.
            if (this.listBoxActions.Items.Count > 0)
                this.listBoxActions.SelectedIndex = 0;

            this.UpdateButtonsState();
        }

        private void UpdateActions()
        {
            // Renumbers every row from 1 after a delete or a move. It keeps the icon and replaces
            // only the text block built by CreateItem.
            int index = 1;
            foreach (StiListBoxItem item in this.listBoxActions.Items)
            {
                var action = (StiActionItem)item.Tag;
                ((TextBlock)((StackPanel)item.Content).Children[1]).Text = string.Format("{0}. {1}", index, action);
                index++;
            }
        }

        private void UpdateButtonsState()
        {
            if (this.listBoxActions.SelectedItem == null)
            {
                this.buttonDelete.IsEnabled = false;
                this.buttonDown.IsEnabled = false;
                this.buttonUp.IsEnabled = false;
            }
            else
            {
                this.buttonDelete.IsEnabled = true;

                int index = this.listBoxActions.SelectedIndex;

                // With three rows and index 2 selected, down is disabled because 2 < 2 is false,
                // and up is enabled.
                this.buttonDown.IsEnabled = index < this.listBoxActions.Items.Count - 1;
                this.buttonUp.IsEnabled = index > 0;
            }
        }
        #endregion

        #region Events
        public StiActionsShedulerControl(StiShedulerWindow shedulerWindow, StiTaskSchedulerItem schedulerItem)
        {
            this.shedulerWindow = shedulerWindow;
            this.InitializeComponent();
            // Content is cleared after the markup loads, and the window then takes tabItemActions
            // from this control into its own tab control.
            this.Content = null;

            // Fill creates editors with shedulerWindow, so the window is assigned first.
            this.Fill(schedulerItem);
        }

        private void ButtonNewRunReportAction_Click(object sender, RoutedEventArgs e)
        {
            this.AddAction(new StiRunReportActionItem());
        }

        private void ButtonSendEmail_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxActions.SelectedItem as StiListBoxItem;
            if (item != null)
            {
                var action = (StiActionItem)item.Tag;
                this.actionControls.Remove(action);
                var index = this.listBoxActions.Items.IndexOf(item);
                this.listBoxActions.Items.Remove(item);
                // If rows remain, the same position is selected, or the previous one when the last
                // row was removed. For example, deleting index 2 of three rows leaves two, so 2
                // becomes 1. When the list empties, no row is selected, and SelectionChanged shows
                // the add-new-action message.
                if (this.listBoxActions.Items.Count > 0)
                {
                    if (index > this.listBoxActions.Items.Count - 1)
                        index--;
                    this.listBoxActions.SelectedIndex = index;
                }

                this.UpdateActions();
            }
        }

        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxActions.SelectedItem as StiListBoxItem;
            if (item != null)
            {
                // The up button is disabled on the first row, so this index stays at 0 or more.
                // The row is removed, inserted one place earlier and selected again so it stays
                // the current row.
                var index = this.listBoxActions.Items.IndexOf(item) - 1;
                this.listBoxActions.Items.Remove(item);
                this.listBoxActions.Items.Insert(index, item);
                this.listBoxActions.SelectedItem = item;

                this.UpdateActions();
            }
        }

        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            StiListBoxItem item = this.listBoxActions.SelectedItem as StiListBoxItem;
            if (item != null)
            {
                // Inserting at the old index plus one, after the removal, moves the row down one
                // place: in rows a, b, c with a selected, index 1 gives b, a, c.
                var index = this.listBoxActions.Items.IndexOf(item) + 1;
                this.listBoxActions.Items.Remove(item);
                this.listBoxActions.Items.Insert(index, item);
                this.listBoxActions.SelectedItem = item;

                this.UpdateActions();
            }
        }

        private void ListBoxActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This also runs when the selection changes during a delete or a move. With no row
            // selected, the editor is removed and the add-new-action message is shown.
            var item = this.listBoxActions.SelectedItem as StiListBoxItem;
            if (item == null)
            {
                this.presenterAction.Content = null;
                this.panelAddNewActionMessage.Visibility = Visibility.Visible;
            }
            else
            {
                StiActionItem action = (StiActionItem)item.Tag;
                this.presenterAction.Content = this.actionControls[action];
                this.panelAddNewActionMessage.Visibility = Visibility.Collapsed;
            }

            // The button states follow every selection change, including the reselection done by
            // the move and delete handlers.
            UpdateButtonsState();
        }

        #endregion
    }
}
