/*
 * Lets the user reorder styles in the style designer's tree by dragging them. A left press on a
 * style node arms a check and subscribes temporary mouse handlers. Moving at least 10 pixels on
 * either axis starts a drag, while a mouse-up, leaving or entering the tree, or moving outside it
 * drops the check. During the drag the node is taken out of the tree. The window's drag events
 * track the target node and whether the drop goes above or below it, using adorners for feedback.
 * A drop is passed to the window to carry out; otherwise the node is put back where it was.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Styles.DragDrop;

namespace ObtaFen.Styles.Adorners
{
    internal sealed class StiStylesDragDropAction
    {
        #region Enums

        internal enum DropPosition
        {
            Up,
            Down
        }

        #endregion

        #region Properties
        public bool IsDragDropActive { get; private set; }
        public StiBaseStyle DragStyle { get; private set; } = null!;
        public static StiStylesDragDropAction? Current { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// The window provides the tree, the lock overlay, the move permission and the code that
        /// performs the drop.
        /// </summary>
        private StiStyleDesignerWindow styleWindow = null!;
        private StiTreeView currentTreeView = null!;
        private bool isDragDropCheckStarting;
        /// <summary>
        /// Tree-relative point of the press; the mouse-move handler measures the drag threshold
        /// from it.
        /// </summary>
        private Point dragDropCheckPos;
        /// <summary>
        /// Last element hit-tested under the cursor; the drop node is looked up again only when
        /// this changes.
        /// </summary>
        private object lastDragDropOriginalSource = null!;
        private StiDropPositionAdorner? positionAdorner;
        private StiPreviewAdorner? previewAdorner;
        /// <summary>
        /// Candidate target under the cursor, or null when the cursor is over no node or is outside
        /// the tree.
        /// </summary>
        private StiTreeViewItem lastDropNode = null!;
        private StiTreeViewItem dragNode = null!;
        private DropPosition dropPosition;
        /// <summary>
        /// Set only by a completed drop onto a node; when it stays false the dragged node is
        /// reinserted.
        /// </summary>
        private bool isHandledDrop;
        #endregion

        #region Methods
        /// <summary>
        /// Ends the pre-drag check by removing the temporary handlers. A second call does nothing
        /// harmful, because removing a handler that is not attached has no effect.
        /// </summary>
        private void DragDropCollectEvents()
        {
            this.isDragDropCheckStarting = false;
            if (this.currentTreeView != null)
            {
                this.currentTreeView.PreviewMouseMove -= OnDragDropMouseMove;
                this.currentTreeView.PreviewMouseUp -= OnDragDropMouseUp;
                this.currentTreeView.MouseEnter -= OnDragDropMouseEnter;
                this.currentTreeView.MouseLeave -= OnDragDropMouseLeave;
            }
        }

        private void StartDragDrop()
        {
            // Only a selected node tagged with a style can be dragged; anything else ends the
            // method before any state changes.
            this.dragNode = this.currentTreeView.SelectedItem as StiTreeViewItem;
            if (this.dragNode == null || this.dragNode.Tag is not StiBaseStyle)
            {
                this.dragNode = null;
                return;
            }

            // The node header must be a Grid whose first child is an Image; that image is reused
            // for the drag preview.
            var image = (Image)((Grid)this.dragNode.Header).Children[0];

            var tempNode = (StiBaseStyle)dragNode.Tag;
            this.DragStyle = tempNode;

            this.isHandledDrop = false;
            this.IsDragDropActive = true;
            var itemsControl = this.dragNode.Parent as ItemsControl;
            // The index is taken before removal so that a cancelled drag can reinsert the node at
            // the same place.
            int nodeIndex = itemsControl!.Items.IndexOf(this.dragNode);

            this.dragNode.IsSelected = false;
            // While the drag runs, the node is out of the tree, so hit-testing can never pick it
            // as its own target.
            itemsControl.Items.RemoveAt(nodeIndex);

            this.lastDropNode = null!;
            // The lock rectangle is shown for the whole drag and collapsed again after DoDragDrop
            // returns.
            this.styleWindow.lockRect.Visibility = Visibility.Visible;

            var oldAllowDrop = this.styleWindow.AllowDrop;
            this.styleWindow.DragEnter += OnDragEnter;
            this.styleWindow.DragLeave += OnDragLeave;
            this.styleWindow.DragOver += OnDragOver;
            this.styleWindow.Drop += OnDrop;

            this.styleWindow.AllowDrop = true;

            this.previewAdorner = new StiPreviewAdorner(this.currentTreeView, image);
            this.previewAdorner.Show();

            this.lastDragDropOriginalSource = null!;

            // DoDragDrop blocks until the drop or cancel; during that loop the window's DragEnter,
            // DragOver, DragLeave and Drop handlers above do all the tracking.
            System.Windows.DragDrop.DoDragDrop(this.styleWindow, this, DragDropEffects.Move);
            this.lastDragDropOriginalSource = null!;

            // Cancelled or rejected drags leave isHandledDrop false, so the node returns to its
            // original index.
            if (!this.isHandledDrop)
            {
                itemsControl.Items.Insert(nodeIndex, this.dragNode);
            }

            this.styleWindow.DragEnter -= OnDragEnter;
            this.styleWindow.DragLeave -= OnDragLeave;
            this.styleWindow.DragOver -= OnDragOver;
            this.styleWindow.Drop -= OnDrop;

            this.styleWindow.AllowDrop = oldAllowDrop;

            this.styleWindow.lockRect.Visibility = Visibility.Collapsed;

            if (this.positionAdorner != null)
            {
                this.positionAdorner.Dispose();
                this.positionAdorner = null;
            }

            this.previewAdorner.Dispose();
            this.previewAdorner = null!;
            this.IsDragDropActive = false;
            // The dragged node is selected and scrolled into view whether or not it moved.
            dragNode.IsSelected = true;

            dragNode.BringIntoView();

            dragNode = null!;
            lastDropNode = null!;
            dragNode = null!;
        }

        /// <summary>
        /// Walks up the visual tree from the hit element to the nearest tree item. Reaching the
        /// StiTreeView first, as on empty tree background, gives null.
        /// </summary>
        public static StiTreeViewItem? GetNode(object sourceObj)
        {
            var obj = sourceObj as DependencyObject;
            while (obj != null)
            {
                if (obj is StiTreeView)
                    return null;

                if (obj is StiTreeViewItem)
                    return (StiTreeViewItem)obj;

                obj = VisualTreeHelper.GetParent(obj);
            }

            return null;
        }

        /// <summary>
        /// Handles both DragEnter and DragOver and returns Move inside the tree bounds and None
        /// outside. It also updates the drop node and the drop position, and rebuilds the position
        /// adorner only when either of them changes.
        /// </summary>
        private DragDropEffects ProcessDragOver(DragEventArgs e)
        {
            var point = e.GetPosition(this.currentTreeView);
            var rect = new Rect(0.0, 0.0, this.currentTreeView.ActualWidth, this.currentTreeView.ActualHeight);

            if (rect.Contains(point))
            {
                StiTreeViewItem? item = this.lastDropNode;
                bool isChanged = false;

                // Hit-testing runs on every call, but the node lookup runs only when the element
                // under the cursor differs from the last one.
                var hitTestResult = this.currentTreeView.InputHitTest(point) as DependencyObject;
                if (this.lastDragDropOriginalSource != hitTestResult)
                {
                    this.lastDragDropOriginalSource = hitTestResult!;

                    item = GetNode(this.lastDragDropOriginalSource);
                    if (this.lastDropNode != item)
                    {
                        isChanged = true;
                        this.lastDropNode = item!;
                    }
                }

                this.previewAdorner!.ChangeVisibleState(true);
                this.previewAdorner.SetOffset(point.X, point.Y);

                if (item == null)
                {
                    if (this.positionAdorner != null)
                    {
                        this.positionAdorner.Dispose();
                        this.positionAdorner = null;
                    }

                    if (this.currentTreeView.SelectedItem != null)
                    {
                        ((StiTreeViewItem)this.currentTreeView.SelectedItem).IsSelected = false;
                    }
                }
                else
                {
                    item.IsSelected = true;

                    var p = e.GetPosition(item);
                    // Items tagged with a string are measured against a fixed 24 pixels; other
                    // items use their full rendered height.
                    double y = item.Tag is string ? 24 : item.ActualHeight;

                    DropPosition tempPos = DropPosition.Up;

                    // Example: an item 30 pixels high with the cursor at Y 16 gives 16 > 15, so
                    // the position is Down; at Y 10 it is Up.
                    if (p.Y > y / 2)
                    {
                        tempPos = DropPosition.Down;
                    }

                    if (this.dropPosition != tempPos)
                    {
                        this.dropPosition = tempPos;
                        isChanged = true;
                    }

                    if (isChanged)
                    {
                        if (this.positionAdorner != null)
                        {
                            this.positionAdorner.Dispose();
                            this.positionAdorner = null;
                        }

                        // String-tagged items can be selected as targets but get no position
                        // marker.
                        if (item.Tag is not string)
                        {
                            // The value is converted by number to the DropPosition of the same
                            // name in ObtaFen.Styles.DragDrop, so Up and Down must keep the same
                            // order in both enums.
                            this.positionAdorner = new StiDropPositionAdorner(item, (ObtaFen.Styles.DragDrop.StiStylesDragDropAction.DropPosition)this.dropPosition);
                            this.positionAdorner.Show();
                        }
                    }
                }

                return DragDropEffects.Move;
            }

            // Outside the tree the target is cleared, which makes a later drop there do nothing,
            // and the preview is hidden.
            this.lastDropNode = null!;
            this.previewAdorner!.ChangeVisibleState(false);
            if (this.positionAdorner != null)
            {
                this.positionAdorner.Dispose();
                this.positionAdorner = null;
            }
            return DragDropEffects.None;
        }

        private void OnTreeViewLeftButtonDown(object? sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!this.styleWindow.AllowMoveStyles)
                    return;

                // A press while a check is already armed cancels that check instead of starting
                // another.
                if (!this.isDragDropCheckStarting)
                {
                    var node = GetNode(e.OriginalSource);
                    // Presses on anything other than a style node, such as group items, start no
                    // drag.
                    if (node == null || node.Tag is not StiBaseStyle)
                        return;

                    this.dragDropCheckPos = e.GetPosition(this.currentTreeView);
                    this.isDragDropCheckStarting = true;
                    this.currentTreeView.PreviewMouseMove += OnDragDropMouseMove;
                    this.currentTreeView.PreviewMouseUp += OnDragDropMouseUp;
                    this.currentTreeView.MouseEnter += OnDragDropMouseEnter;
                    this.currentTreeView.MouseLeave += OnDragDropMouseLeave;
                }
                else
                {
                    DragDropCollectEvents();
                }
            }
        }

        private void OnDragDropMouseMove(object? sender, MouseEventArgs e)
        {
            var point = e.GetPosition(this.currentTreeView);
            if (point.X < 0 || point.Y < 0 ||
                point.X > this.currentTreeView.ActualWidth ||
                point.Y > this.currentTreeView.ActualHeight)
            {
                DragDropCollectEvents();
                return;
            }

            double delta1 = point.X - this.dragDropCheckPos.X;
            double delta2 = point.Y - this.dragDropCheckPos.Y;

            // Example: a press at (50, 40) and a move to (55, 51) gives a Y change of 11, so the
            // drag starts; a move to (55, 49) does not.
            if (delta1 >= 10 || delta1 <= -10 || delta2 >= 10 || delta2 <= -10)
            {
                // The temporary handlers are removed before the blocking DoDragDrop call so that
                // they cannot fire during the drag.
                DragDropCollectEvents();
                StartDragDrop();
            }
        }

        private void OnDragDropMouseUp(object? sender, MouseButtonEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragDropMouseLeave(object? sender, MouseEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragDropMouseEnter(object? sender, MouseEventArgs e)
        {
            DragDropCollectEvents();
        }

        private void OnDragEnter(object? sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = ProcessDragOver(e);
        }

        /// <summary>
        /// Clears the selection, the remembered hit element and the target, so the next DragEnter
        /// computes the target again.
        /// </summary>
        private void OnDragLeave(object? sender, DragEventArgs e)
        {
            e.Handled = true;
            if (this.currentTreeView.SelectedItem != null)
            {
                ((StiTreeViewItem)this.currentTreeView.SelectedItem).IsSelected = false;
            }
            this.lastDragDropOriginalSource = null!;
            this.lastDropNode = null!;

            if (this.positionAdorner != null)
            {
                this.positionAdorner.Dispose();
                this.positionAdorner = null;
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

            // A drop with no target under the cursor leaves isHandledDrop false, and StartDragDrop
            // then restores the node.
            if (this.dragNode == null || this.lastDropNode == null)
                return;

            this.isHandledDrop = true;
            // The final flag is true for Up, that is, insert before the target; it is false for
            // Down.
            this.styleWindow.ProcessDropStyleTo(this.dragNode, this.lastDropNode, this.dropPosition == DropPosition.Up);
        }
        #endregion

        #region.ctors
        public StiStylesDragDropAction(StiStyleDesignerWindow styleWindow)
        {
            this.styleWindow = styleWindow;
            this.currentTreeView = styleWindow.treeViewStyles;
            // Only this handler stays attached for the lifetime of the action; all other handlers
            // are added and removed for each drag.
            this.currentTreeView.PreviewMouseLeftButtonDown += OnTreeViewLeftButtonDown;
        }
        #endregion
    }
}
