/*
 * Moves a style node within the styles tree by drag and drop. A left press on a style node arms a
 * check that attaches temporary mouse handlers. Moving 10 pixels on either axis starts the drag,
 * while a release, a leave or enter of the tree, or a second press cancels it. StartDragDrop takes
 * the node out of the tree, hooks the window's drag events and runs a blocking DoDragDrop, during
 * which ProcessDragOver tracks the target node and which half of it the pointer is in. Afterwards
 * the node goes back to its place unless a drop was handled, and the hooks and adorners are
 * removed.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ObtaFen.Styles.DragDrop
{
    internal sealed class StiStylesDragDropAction
    {
        #region Fields
        private StiCloudStyleDesignerWindow styleWindow;

        private StiTreeView currentTreeView;

        /// <summary>
        /// True from an armed left press until the temporary mouse handlers are removed.
        /// </summary>
        private bool isDragDropCheckStarting;

        /// <summary>
        /// Press point in tree coordinates, used as the origin for the 10-pixel threshold.
        /// </summary>
        private Point dragDropCheckPos;

        /// <summary>
        /// Last element hit-tested during the drag. The target node is looked up again only when
        /// this changes.
        /// </summary>
        private object lastDragDropOriginalSource = null;

        private StiDropPositionAdorner positionAdorner = null;

        private StiPreviewAdorner previewAdorner = null;

        private StiTreeViewItem lastDropNode = null;

        /// <summary>
        /// The node being moved. It is out of the tree while the drag runs.
        /// </summary>
        private StiTreeViewItem dragNode = null;

        private DropPosition dropPosition = DropPosition.Up;

        /// <summary>
        /// Set by OnDrop. If it is still false after the drag, the node is reinserted at its old
        /// index.
        /// </summary>
        private bool isHandledDrop = false;

        private bool isDragDropActive = false;
        #endregion

        #region Properties
        public bool IsDragDropActive
        {
            get
            {
                return isDragDropActive;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Disarms the pending check and detaches the temporary handlers. Removing handlers that
        /// are not attached has no effect, so repeated calls change nothing more.
        /// </summary>
        private void DragDropCollectEvents()
        {
            isDragDropCheckStarting = false;

            if (currentTreeView != null)
            {
                currentTreeView.PreviewMouseMove -= OnDragDropMouseMove;
                currentTreeView.PreviewMouseUp -= OnDragDropMouseUp;
                currentTreeView.MouseEnter -= OnDragDropMouseEnter;
                currentTreeView.MouseLeave -= OnDragDropMouseLeave;
            }
        }

        private void StartDragDrop(Point pos)
        {
            dragNode = currentTreeView.SelectedItem as StiTreeViewItem;

            // Only nodes whose Tag is a style can be dragged. Anything else clears dragNode and
            // ends here.
            if (dragNode == null || !(dragNode.Tag is Stimulsoft.Report.StiBaseStyle))
            {
                dragNode = null;
                return;
            }

            // The header must be a Grid whose first child is the node's Image, or the casts throw.
            // The preview adorner shows that image.
            var image = (Image)((Grid)dragNode.Header).Children[0];

            isHandledDrop = false;
            isDragDropActive = true;

            // The node is removed from its parent so it disappears during the drag, and its index
            // is kept for putting it back.
            var itemsControl = dragNode.Parent as ItemsControl;
            var index = itemsControl.Items.IndexOf(dragNode);

            dragNode.IsSelected = false;
            itemsControl.Items.RemoveAt(index);

            lastDropNode = null;

            // lockRect is shown and AllowDrop is forced on for the drag. The previous AllowDrop
            // value is saved and restored afterwards.
            styleWindow.lockRect.Visibility = Visibility.Visible;
            var styleWindowAllowDrop = styleWindow.AllowDrop;

            styleWindow.DragEnter += OnDragEnter;
            styleWindow.DragLeave += OnDragLeave;
            styleWindow.DragOver += OnDragOver;
            styleWindow.Drop += OnDrop;
            styleWindow.AllowDrop = true;

            previewAdorner = new StiPreviewAdorner(currentTreeView, image);
            previewAdorner.Show();

            lastDragDropOriginalSource = null;
            // DoDragDrop blocks until a drop or a cancel, and the window's drag handlers run
            // inside this call. The hit-test cache is cleared on both sides so the first DragOver
            // resolves a node afresh.
            System.Windows.DragDrop.DoDragDrop(styleWindow, this, DragDropEffects.Move);
            lastDragDropOriginalSource = null;

            if (!isHandledDrop)
            {
                itemsControl.Items.Insert(index, dragNode);
            }

            styleWindow.DragEnter -= OnDragEnter;
            styleWindow.DragLeave -= OnDragLeave;
            styleWindow.DragOver -= OnDragOver;
            styleWindow.Drop -= OnDrop;
            styleWindow.AllowDrop = styleWindowAllowDrop;
            styleWindow.lockRect.Visibility = Visibility.Hidden;

            if (positionAdorner != null)
            {
                positionAdorner.Dispose();
                positionAdorner = null;
            }

            previewAdorner.Dispose();
            previewAdorner = null;

            isDragDropActive = false;

            // The moved node is reselected and scrolled into view whether or not it was dropped.
            dragNode.IsSelected = true;
            dragNode.BringIntoView();

            dragNode = null;
            lastDropNode = null;
            dragNode = null;
        }

        /// <summary>
        /// Walks up the visual parents from the hit element to the nearest StiTreeViewItem.
        /// Reaching the StiTreeView first, as over empty tree area, gives null, as does a null or
        /// non-visual source.
        /// </summary>
        public static StiTreeViewItem GetNode(object sourceObj)
        {
            var dep = sourceObj as DependencyObject;
            while (dep != null)
            {
                if (dep is StiTreeView)
                {
                    return null;
                }

                if (dep is StiTreeViewItem)
                {
                    return (StiTreeViewItem)dep;
                }

                dep = VisualTreeHelper.GetParent(dep);
            }

            return null;
        }

        /// <summary>
        /// Serves both DragEnter and DragOver. It returns Move while the pointer is inside the
        /// tree. Outside, it returns None, drops the target and marker, and hides the preview.
        /// </summary>
        private DragDropEffects ProcessDragOver(DragEventArgs e)
        {
            var pos = e.GetPosition(currentTreeView);
            var rect = new Rect(0, 0, currentTreeView.ActualWidth, currentTreeView.ActualHeight);

            if (rect.Contains(pos))
            {
                // Set when the target node or its half changes, meaning the position marker must
                // be rebuilt.
                var checkPosition = false;

                var sourceObj = currentTreeView.InputHitTest(pos);
                if (lastDragDropOriginalSource != sourceObj)
                {
                    lastDragDropOriginalSource = sourceObj;
                    var node = GetNode(sourceObj);
                    if (lastDropNode != node)
                    {
                        checkPosition = true;
                        lastDropNode = node;
                    }
                }

                previewAdorner.ChangeVisibleState(true);
                previewAdorner.SetOffset(pos.X, pos.Y);

                // With no target, the marker is removed and the selection cleared. Otherwise the
                // target is selected as a highlight.
                var myNode = lastDropNode;
                if (myNode == null)
                {
                    if (positionAdorner != null)
                    {
                        positionAdorner.Dispose();
                        positionAdorner = null;
                    }

                    if (currentTreeView.SelectedItem != null)
                    {
                        ((StiTreeViewItem)currentTreeView.SelectedItem).IsSelected = false;
                    }
                }
                else
                {
                    myNode.IsSelected = true;

                    var pos2 = e.GetPosition((IInputElement)myNode);
                    // String-tagged nodes use a fixed height of 24 for the halfway split. Example:
                    // with ActualHeight 30 and pointer Y 20 inside the node, 20 > 15 gives Down.
                    var height = (myNode.Tag is string) ? 24 : myNode.ActualHeight;

                    var position = DropPosition.Up;
                    if (pos2.Y > (height / 2)) position = DropPosition.Down;

                    if (dropPosition != position)
                    {
                        dropPosition = position;
                        checkPosition = true;
                    }

                    if (checkPosition)
                    {
                        if (positionAdorner != null)
                        {
                            positionAdorner.Dispose();
                            positionAdorner = null;
                        }

                        // String-tagged nodes get no position marker, though they can still be the
                        // drop target.
                        if (!(myNode.Tag is string))
                        {
                            positionAdorner = new StiDropPositionAdorner(myNode, dropPosition);
                            positionAdorner.Show();
                        }
                    }
                }

                return DragDropEffects.Move;
            }

            lastDropNode = null;
            previewAdorner.ChangeVisibleState(false);

            if (positionAdorner != null)
            {
                positionAdorner.Dispose();
                positionAdorner = null;
            }

            return DragDropEffects.None;
        }

        private void OnTreeViewLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Needs the left button and AllowMoveStyles. A press while a check is already armed
            // cancels it instead of arming another.
            if (e.LeftButton != MouseButtonState.Pressed || !styleWindow.AllowMoveStyles) return;

            if (isDragDropCheckStarting)
            {
                DragDropCollectEvents();
                return;
            }

            var node = GetNode(e.OriginalSource);
            if (node == null || !(node.Tag is Stimulsoft.Report.StiBaseStyle)) return;

            dragDropCheckPos = e.GetPosition(currentTreeView);
            isDragDropCheckStarting = true;

            currentTreeView.PreviewMouseMove += OnDragDropMouseMove;
            currentTreeView.PreviewMouseUp += OnDragDropMouseUp;
            currentTreeView.MouseEnter += OnDragDropMouseEnter;
            currentTreeView.MouseLeave += OnDragDropMouseLeave;
        }

        private void OnDragDropMouseMove(object sender, MouseEventArgs e)
        {
            var pos = e.GetPosition(currentTreeView);
            // Leaving the tree bounds cancels the pending drag.
            if (pos.X < 0 || pos.Y < 0 || pos.X > currentTreeView.ActualWidth || pos.Y > currentTreeView.ActualHeight)
            {
                DragDropCollectEvents();
                return;
            }

            var deltaX = pos.X - dragDropCheckPos.X;
            var deltaY = pos.Y - dragDropCheckPos.Y;

            // Example: a press at (50, 40) and a move to (50, 51) give deltaY 11, past the
            // threshold, so the drag starts.
            if (deltaX >= 10 || deltaX <= -10 || deltaY >= 10 || deltaY <= -10)
            {
                DragDropCollectEvents();
                StartDragDrop(pos);
            }
        }

        private void OnDragDropMouseUp(object sender, MouseButtonEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragDropMouseLeave(object sender, MouseEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragDropMouseEnter(object sender, MouseEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = ProcessDragOver(e);
        }

        /// <summary>
        /// Clears the highlight, the caches and the marker. The preview adorner stays until
        /// ProcessDragOver hides it or the drag ends.
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            e.Handled = true;

            if (currentTreeView.SelectedItem != null)
            {
                ((StiTreeViewItem)currentTreeView.SelectedItem).IsSelected = false;
            }

            lastDragDropOriginalSource = null;
            lastDropNode = null;

            if (positionAdorner != null)
            {
                positionAdorner.Dispose();
                positionAdorner = null;
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = ProcessDragOver(e);
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;
            // Without a target node the drop is ignored and isHandledDrop stays false, so the node
            // returns to its old place.
            if (dragNode == null || lastDropNode == null) return;

            isHandledDrop = true;

            // Up is passed as true and Down as false.
            styleWindow.ProcessDropStyleTo(dragNode, lastDropNode, dropPosition == DropPosition.Up);
        }
        #endregion

        #region Nested types
        internal enum DropPosition
        {
            Up,
            Down
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The tree's left-press hook is attached for the object's whole life and is never detached
        /// in this class.
        /// </summary>
        public StiStylesDragDropAction(StiCloudStyleDesignerWindow styleWindow)
        {
            this.styleWindow = styleWindow;

            this.currentTreeView = styleWindow.treeViewStyles;
            currentTreeView.PreviewMouseLeftButtonDown += OnTreeViewLeftButtonDown;
        }
        #endregion
    }
}
