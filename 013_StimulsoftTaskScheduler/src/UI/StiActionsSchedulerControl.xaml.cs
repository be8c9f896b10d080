/*
 * Hosts the list of scheduled actions (run report, send email) as a tree with a detail editor
 * beside it, and keeps that list in sync with a scheduler item. FillData builds one tree item and
 * one editor control per action, and actionControls ties each action to its editor. ApplyData
 * writes each editor back into its action, in the tree's current order. Validate checks the
 * editors before saving. Users can add, delete and drag-reorder actions; after each change the
 * items are renumbered and the send-email editors are told the new action list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.TaskScheduler.Images;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.TaskScheduler.UI.Actions;
using Stimulsoft.TaskScheduler.UI.Adorners;
using Image = System.Windows.Controls.Image;
using MenuItem = System.Windows.Controls.MenuItem;
using StackPanel = System.Windows.Controls.StackPanel;
using TextBlock = System.Windows.Controls.TextBlock;
using UserControl = System.Windows.Controls.UserControl;

namespace Stimulsoft.TaskScheduler.UI
{
    [DesignTimeVisible(false)]
    public partial class StiActionsSchedulerControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning window, used to show the shared error text and switch tabs, and passed to each
        /// new action editor.
        /// </summary>
        private StiSchedulerWindow schedulerWindow;

        /// <summary>
        /// Pointer position at mouse-down, relative to the tree, used to tell a click apart from
        /// the start of a drag.
        /// </summary>
        private Point pressedPoint;
        /// <summary>
        /// Tree item being dragged; it is taken out of the tree for the whole drag and put back
        /// either at the drop index or where it started.
        /// </summary>
        private TreeViewItem dragItem;

        private StiMoveActionAdorner moveActionAdorner;
        private StiPositionActionAdorner positionActionAdorner;

        /// <summary>
        /// True only while DoDragDrop is running, so selection changes caused by hovering do not
        /// swap the editor shown in the presenter.
        /// </summary>
        private bool isDragDrop;
        /// <summary>
        /// Index at which the dragged item will be inserted, counted among the items left after it
        /// was removed; -1 means the pointer is over no item.
        /// </summary>
        private int lastDropIndex;

        /// <summary>
        /// One editor per action, keyed by the action object that is also stored in the tree item's
        /// Tag; each editor's own Tag points back to its tree item.
        /// </summary>
        private Dictionary<StiActionItem, IStiActionControl> actionControls = new Dictionary<StiActionItem, IStiActionControl>();
        #endregion

        #region Methods
        public StiActionsSchedulerControl(StiSchedulerWindow schedulerWindow)
        {
			this.schedulerWindow = schedulerWindow;
            // InitializeComponent must run first, because Localize and DoScaling set properties on
            // the named elements it creates.
            this.InitializeComponent();
            this.Localize();
            this.DoScaling();
        }

        private void Localize()
        {
            this.menuAddLabel.Text = StiLocalization.Get("Scheduler", "NewAction");
            this.buttonNewRunReportAction.Header = StiLocalization.Get("Scheduler", "ActionRunReport");
            // The localized "send e-mail" text may end with an ellipsis, and Replace strips it so
            // the button reads as a direct command.
            this.buttonSendEmail.Header = StiLocalization.Get("FormViewer", "SendEMail").Replace("...", "");
            this.menuItemDeleteAll.Header = StiLocalization.Get("Cloud", "ButtonDeleteAll");
            this.menuItemNewRunReportAction.Header = StiLocalization.Get("Scheduler", "ActionRunReport");
            this.menuItemSendEmail.Header = StiLocalization.Get("FormViewer", "SendEMail").Replace("...", "");
            this.textBlockPressPlusIconToAddNewAction.Text = StiLocalization.Get("Scheduler", "TextPressPlusIconAddNewAction");
        }

        private void DoScaling()
        {
            // Gives the toolbar buttons and the context menu entries the same per-type icons that
            // GetIcon uses for tree items.
            this.buttonNewRunReportAction.Icon = StiTaskSchedulerImages.Actions.ActionReport().ToImage();
            this.buttonSendEmail.Icon = StiTaskSchedulerImages.Actions.ActionSendMail().ToImage();
            this.menuItemNewRunReportAction.Icon = StiTaskSchedulerImages.Actions.ActionReport().ToImage();
            this.menuItemSendEmail.Icon = StiTaskSchedulerImages.Actions.ActionSendMail().ToImage();
            this.menuItemDeleteAll.Icon = StiControlsWpfImages.Actions.Remove().ToImage();

            StiControlsWpfImages.InitImage(StiControlsWpfImages.SystemParts.Information(), this.panelAddNewActionMessageIcon);
        }

        internal bool Validate()
        {
            // An empty list fails at once: the Actions tab is brought forward so the error shown
            // in the window refers to what is visible.
            if (this.treeViewActions.Items.Count == 0)
            {
                this.schedulerWindow.tabControl.SelectedItem = this.schedulerWindow.tabItemActions;
                this.schedulerWindow.error.Text = "No action set!";
                this.schedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }
            foreach (KeyValuePair<StiActionItem, IStiActionControl> pair in actionControls)
            {
                // When an editor fails, its tree item (held in the editor's Tag) is selected, so
                // the selection handler puts that editor in the presenter; only the first failing
                // editor is acted on.
                if (!pair.Value.Validate())
                {
                    ((TreeViewItem)((UserControl) pair.Value).Tag).IsSelected = true;
                    pair.Value.Validate();
                    return false;
                }
            }
            return true;
        }

        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            // The target's list is rebuilt from scratch in tree order, so a drag-reorder changes
            // the saved order and deleted actions drop out.
            taskSchedulerItem.Actions.Clear();

            foreach (TreeViewItem item in this.treeViewActions.Items)
            {
                StiActionItem actionItem = (StiActionItem)item.Tag;
                // Each editor copies its field values into the same action object that sits in the
                // tree item's Tag, so the action instances themselves are changed.
                IStiActionControl actionItemControl = actionControls[actionItem];

                switch (actionItem.ActionType)
                {
                    case StiActionItemType.RunReport:
                        ((StiRunReportActionControl)actionItemControl).ApplyData((StiRunReportActionItem)actionItem);
                        break;

                    case StiActionItemType.SendEmail:
                        ((StiSendEmailActionControl)actionItemControl).ApplyData((StiSendEmailActionItem)actionItem);
                        break;
                }

                taskSchedulerItem.Actions.Add(actionItem);
            }
        }

        /// <summary>
        /// Picks the tree icon by action type; any type other than the two handled throws
        /// NotSupportedException.
        /// </summary>
        internal static Image GetIcon(StiActionItem action)
        {
            switch (action.ActionType)
            {
                case StiActionItemType.RunReport:
                    return StiTaskSchedulerImages.Actions.ActionReport().ToImage();

                case StiActionItemType.SendEmail:
                    return StiTaskSchedulerImages.Actions.ActionSendMail().ToImage();

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds the tree item header as an icon followed by a label such as "2. " plus the action
        /// name, where index starts at 1.
        /// </summary>
        internal static StackPanel CreateItemContent(StiActionItem action, int index)
        {
            Image image = GetIcon(action);

            TextBlock label = new TextBlock
            {
                Margin = new Thickness(4, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = string.Format("{0}. {1}", index, GetActionName(action.ActionType))
            };

            // IsHitTestVisible is false, so clicks and drag hit-testing land on the tree item
            // rather than on the image or text; UpdateActions relies on the label being
            // Children[1].
            StackPanel panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false,
                Children = { image, label }
            };

            return panel;
        }

        private static string GetActionName(StiActionItemType type)
        {
            switch (type)
            {
                case StiActionItemType.RunReport:
                    return StiLocalization.Get("Scheduler", "ActionRunReport");

                case StiActionItemType.SendEmail:
                    return StiLocalization.Get("FormViewer", "SendEMail").Replace("...", "");

                default:
                    // An unknown type gives an empty name, so its label is only the number and a
                    // dot.
                    return string.Empty;
            }
        }

        private Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete CreateItem(StiActionItem action, int index)
        {
            Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete item = new Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete
            {
                Header = CreateItemContent(action, index),
                Tag = action
            };
            // Each item routes its delete button to Item_DeleteClick, which uses the sender's Tag
            // to find the action.
            item.DeleteClick += this.Item_DeleteClick;

            return item;
        }

        private void AddAction(StiActionItem action)
        {
            // The new item is numbered one past the current count, e.g. with 2 actions it becomes
            // "3. …".
            Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete item = this.CreateItem(action, this.treeViewActions.Items.Count + 1);

            IStiActionControl control = null;

            switch (action.ActionType)
            {
                case StiActionItemType.RunReport:
                    control = new StiRunReportActionControl(this.schedulerWindow) { Tag = item };
                    break;

                case StiActionItemType.SendEmail:
                    control = new StiSendEmailActionControl(this.schedulerWindow) { Tag = item };
                    control.InitData(action);
                    break;
            }
            // The editor is registered before the item is added and selected, because selecting it
            // triggers the selection handler, which looks the editor up in actionControls.
            actionControls.Add(action, control);

            this.treeViewActions.Items.Add(item);
            item.IsSelected = true;

            // A new action changes the list the send-email editors work from, so they are
            // refreshed, and any earlier "no action" error is hidden.
            this.UpdateSendEmailItems();

            this.schedulerWindow.error.Visibility = Visibility.Collapsed;

            this.UpdateButtonsState();
        }

        private void UpdateSendEmailItems()
        {
            // A throw-away scheduler item is filled through ApplyData only to get the current
            // actions in tree order; as a side effect each editor's values are written into its
            // action.
            var taskSchedulerItem = new StiTaskSchedulerItem();
            this.ApplyData(taskSchedulerItem);

            foreach (KeyValuePair<StiActionItem, IStiActionControl> pair in actionControls)
            {
                if (pair.Value is StiSendEmailActionControl)
                {
                    ((StiSendEmailActionControl)pair.Value).UpdateFilesState(taskSchedulerItem.Actions);
                }
            }
        }

        internal void FillData(StiTaskSchedulerItem schedulerItem)
        {
            // With no scheduler item the tree stays empty; only the button and placeholder state
            // is set.
            if (schedulerItem == null)
            {
                this.UpdateButtonsState();
                return;
            }

            int index = 1;
            foreach (StiActionItem action in schedulerItem.Actions)
            {
                Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete item = this.CreateItem(action, index);
                // The item is added before its editor is created; no selection happens inside the
                // loop, so the editor lookup by the selection handler is not reached until all are
                // registered.
                this.treeViewActions.Items.Add(item);

                IStiActionControl control = null;
                switch (action.ActionType)
                {
                    case StiActionItemType.RunReport:
                        control = new StiRunReportActionControl(this.schedulerWindow) { Tag = item };
                        control.InitData(action);
                        break;

                    case StiActionItemType.SendEmail:
                        control = new StiSendEmailActionControl(this.schedulerWindow) { Tag = item };
                        control.InitData(action);
                        ((StiSendEmailActionControl)control).UpdateFilesState(schedulerItem.Actions);
                        break;
                }
                actionControls.Add(action, control);

                index++;
            }

            // The first action is selected so its editor is shown right after loading.
            if (this.treeViewActions.Items.Count > 0)
            {
                ((TreeViewItem)this.treeViewActions.Items[0]).IsSelected = true;
            }

            this.UpdateButtonsState();
        }

        /// <summary>
        /// Rewrites each label's number from its position, e.g. after deleting the first of three
        /// items the others become "1." and "2.".
        /// </summary>
        private void UpdateActions()
        {
            int index = 1;

            foreach (TreeViewItem item in this.treeViewActions.Items)
            {
                StiActionItem action = (StiActionItem)item.Tag;
                ((TextBlock)((StackPanel)item.Header).Children[1]).Text = string.Format("{0}. {1}", index, GetActionName(action.ActionType));
                index++;
            }
        }

        private void UpdateButtonsState()
        {
            // The hint to press the plus icon is shown only while the list is empty, and the tree
            // only while it has items.
            this.panelAddNewActionMessage.Visibility = this.treeViewActions.Items.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
            this.treeViewActions.Visibility = this.treeViewActions.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            // All four add controls share one flag: adding is allowed while there are fewer than
            // 15 actions, so the 15th addition disables them.
            this.buttonSendEmail.IsEnabled = this.buttonNewRunReportAction.IsEnabled =
                this.menuItemSendEmail.IsEnabled = this.menuItemNewRunReportAction.IsEnabled = this.treeViewActions.Items.Count < 15;
        }

        private void Item_DeleteClick(object sender, EventArgs e)
        {
            Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete item = (Controls.Wpf.ControlsV3.StiTreeViewItemWithDelete)sender;
            StiActionItem action = (StiActionItem)item.Tag;

            // The index is read before removal so the selection can stay at the same position.
            actionControls.Remove(action);

            int index = this.treeViewActions.Items.IndexOf(item);
            this.treeViewActions.Items.Remove(item);

            if (this.treeViewActions.Items.Count > 0)
            {
                // If the last item was deleted, the selection moves to the new last item; e.g.
                // deleting index 2 of 3 leaves 2 items, so index becomes 1.
                if (index > this.treeViewActions.Items.Count - 1)
                {
                    index--;
                }
                ((TreeViewItem)this.treeViewActions.Items[index]).IsSelected = true;
            }

            // Renumbering, refreshing the send-email editors and updating the buttons all run
            // after the removal, so each sees the shortened list.
            this.UpdateActions();
            this.UpdateSendEmailItems();
            this.UpdateButtonsState();
        }

        private void ListBoxActions_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // During a drag, hovering selects items; without this return the presenter would
            // switch editors while the pointer moves.
            if (this.isDragDrop)
            {
                return;
            }

            TreeViewItem trvi = this.treeViewActions.SelectedItem as TreeViewItem;
            if (trvi == null)
            {
                this.presenterAction.Content = null;
                return;
            }

            StiActionItem schemeFieldItem = (StiActionItem)trvi.Tag;
            // The tree item's Tag holds the action, which is the key to its editor.
            this.presenterAction.Content = actionControls[schemeFieldItem];
        }

        private void ButtonNewRunReportAction_Click(object sender, RoutedEventArgs e)
        {
            this.AddAction(new StiRunReportActionItem());
        }

        private void ButtonSendEmail_Click(object sender, RoutedEventArgs e)
        {
            this.AddAction(new StiSendEmailActionItem());
        }

        private void MenuItemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            this.actionControls.Clear();
            this.treeViewActions.Items.Clear();
            this.UpdateButtonsState();
        }
        #endregion

        #region DragDrop
        private void ListBoxActions_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With fewer than two items there is nothing to reorder, so no drag is armed.
            if (this.treeViewActions.Items.Count < 2)
            {
                   return;
            }

            this.dragItem = this.treeViewActions.SelectedItem as TreeViewItem;
            if (dragItem == null)
            {
                return;
            }
            // The drag starts from the item already selected, not the one under the pointer; the
            // handlers below wait for either movement or release.
            this.pressedPoint = e.GetPosition(this.treeViewActions);

            this.PreviewMouseLeftButtonUp += this.Global_PreviewMouseLeftButtonUp;
            this.treeViewActions.MouseMove += this.ListBoxActions_MouseMove;
        }

        private void ListBoxActions_MouseMove(object sender, MouseEventArgs e)
        {
            Point currentPoint = e.GetPosition(this.treeViewActions);

            // A drag starts only after the pointer moves more than 3 pixels on either axis;
            // smaller moves count as a click.
            if (Math.Abs(currentPoint.X - pressedPoint.X) > 3 || Math.Abs(currentPoint.Y - pressedPoint.Y) > 3)
            {
                this.PreviewMouseLeftButtonUp -= this.Global_PreviewMouseLeftButtonUp;
                this.treeViewActions.MouseMove -= this.ListBoxActions_MouseMove;

                // Handlers are detached before being attached, so they are never wired twice.
                this.treeViewActions.DragEnter -= this.ListBoxActions_DragEnter;
                this.treeViewActions.DragOver -= this.ListBoxActions_DragOver;
                this.treeViewActions.Drop -= this.ListBoxActions_Drop;

                this.treeViewActions.AllowDrop = true;
                this.treeViewActions.DragEnter += this.ListBoxActions_DragEnter;
                this.treeViewActions.DragOver += this.ListBoxActions_DragOver;
                this.treeViewActions.Drop += this.ListBoxActions_Drop;

                // The count is taken while the dragged item is still in the tree; if it was not
                // re-inserted by Drop, the count differs afterwards.
                int count = this.treeViewActions.Items.Count;

                StiActionItem action = (StiActionItem)dragItem.Tag;
                int indexDragItem = this.treeViewActions.Items.IndexOf(dragItem);

                // Removing the item first means DragOver measures only the other items, and
                // lastDropIndex is a position among them.
                this.treeViewActions.Items.Remove(dragItem);

                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                if (layer != null)
                {
                    this.moveActionAdorner = new StiMoveActionAdorner(this, action, indexDragItem);
                    this.positionActionAdorner = new StiPositionActionAdorner(this, new Point(0, 31));

                    layer.Add(this.moveActionAdorner);
                    layer.Add(this.positionActionAdorner);
                }

                // DoDragDrop blocks until the drop or cancel, so everything after it is cleanup
                // that runs once per drag.
                this.isDragDrop = true;
                DragDrop.DoDragDrop(dragItem, action, DragDropEffects.Move);
                this.isDragDrop = false;

                this.treeViewActions.AllowDrop = false;
                this.treeViewActions.DragEnter -= this.ListBoxActions_DragEnter;
                this.treeViewActions.DragOver -= this.ListBoxActions_DragOver;
                this.treeViewActions.Drop -= this.ListBoxActions_Drop;

                this.RemoveAdorners();

                // A drop outside any item or a cancelled drag leaves the item out of the tree, so
                // it goes back to its old index, e.g. index 1 of 3.
                if (this.treeViewActions.Items.Count != count)
                {
                    this.treeViewActions.Items.Insert(indexDragItem, dragItem);
                }

                // Reselecting the dragged item shows its editor again, now that isDragDrop is
                // false.
                this.dragItem.IsSelected = true;

                this.lastDropIndex = -1;
                this.dragItem = null;
            }
        }

        /// <summary>
        /// Mouse released before the 3-pixel threshold: no drag took place, so every handler armed
        /// on mouse-down is removed.
        /// </summary>
        private void Global_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.PreviewMouseLeftButtonUp -= this.Global_PreviewMouseLeftButtonUp;
            this.treeViewActions.MouseMove -= this.ListBoxActions_MouseMove;

            this.treeViewActions.AllowDrop = false;
            this.treeViewActions.DragEnter -= this.ListBoxActions_DragEnter;
            this.treeViewActions.DragOver -= this.ListBoxActions_DragOver;
            this.treeViewActions.Drop -= this.ListBoxActions_Drop;

            this.RemoveAdorners();
        }

        private void ListBoxActions_DragEnter(object sender, DragEventArgs e)
        {
            e.Handled = true;
            // Marking the event handled with all effects allowed lets the tree accept the drop.
            e.Effects = DragDropEffects.All;
        }

        private void ListBoxActions_DragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.All;

            Point currentPos = e.GetPosition(this);
            if (this.moveActionAdorner != null)
            {
                this.moveActionAdorner.SetOffsets(currentPos);
            }

            // Rows are taken as 28 pixels high, so yPositionOffset is the top of the current row
            // in the position indicator's coordinates.
            this.lastDropIndex = 0;
            double yPositionOffset = 0;
            bool isDropped = false;

            foreach (TreeViewItem item in this.treeViewActions.Items)
            {
                currentPos = e.GetPosition(item);

                // The pointer is checked against each item in that item's own coordinates, so each
                // test is against a rectangle starting at 0,0.
                Rect rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
                if (rect.Contains(currentPos))
                {
                    isDropped = true;
                    if (this.treeViewActions.SelectedItem != item)
                    {
                        item.IsSelected = true;
                    }

                    // Upper part of the row (Y below 14): insert before this item. Otherwise
                    // insert after it. E.g. over the third remaining item at Y 20, lastDropIndex
                    // becomes 3 and the line is shown at 84.
                    if (currentPos.Y < 8 + 6)
                    {
                        this.positionActionAdorner?.Show(yPositionOffset);
                    }
                    else
                    {
                        this.positionActionAdorner?.Show(yPositionOffset + 28);
                        this.lastDropIndex++;
                    }
                    break;
                }

                this.lastDropIndex++;
                yPositionOffset += 28;
            }

            // Outside every item, the index is -1 so Drop inserts nothing and the item returns to
            // its old place after DoDragDrop.
            if (!isDropped)
            {
                this.lastDropIndex = -1;
                this.positionActionAdorner?.Hide();
            }
        }

        private void ListBoxActions_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.All;

            // Drop only inserts the item and renumbers; detaching handlers, removing adorners and
            // selecting are left to the code after DoDragDrop.
            if (this.lastDropIndex != -1 && this.dragItem != null)
            {
                this.treeViewActions.Items.Insert(this.lastDropIndex, this.dragItem);
                this.UpdateActions();
            }
        }
        #endregion

        #region Adorners
        private void RemoveAdorners()
        {
            // Both adorner fields are cleared, so calling this again, from mouse-up or after the
            // drag ends, does nothing.
            if (this.moveActionAdorner != null || this.positionActionAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.treeViewActions);
                if (layer != null)
                {
                    if (this.moveActionAdorner != null)
                    {
                        layer.Remove(this.moveActionAdorner);
                    }
                    if (this.positionActionAdorner != null)
                    {
                        layer.Remove(this.positionActionAdorner);
                    }
                }
                this.moveActionAdorner = null;
                this.positionActionAdorner = null;
            }
        }
        #endregion
    }
}
