/*
 * Lets the user reorder styles in a style designer's tree view by dragging them. A left-button
 * press on a style node arms a check. Moving the mouse at least 10 units along either axis, while
 * still inside the tree, then starts a blocking WPF drag. A release, an enter, a leave or a second
 * press disarms the check instead. During the drag the node is taken out of its parent list, a
 * preview image follows the pointer, and a marker shows whether the drop lands above or below the
 * hovered node. After the drag returns, either the designer's ProcessDropStyleTo has handled the
 * drop or the node goes back to its old index, and the window's handlers, AllowDrop and overlay
 * are restored.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls.Wpf.ControlsV3;
#endregion

namespace Stimulsoft.Report.WpfDesign.Styles.DragDrop
{
    /// <summary>
    /// One instance serves one designer window; the constructor hooks the tree's mouse-down, and
    /// all other handlers are attached and detached around each gesture.
    /// </summary>
    internal sealed class StiStylesDragDropAction
    {
        #region Events
        /// <summary>
        /// Chosen by which half of the hovered node the pointer is in, and passed on as "insert
        /// above" when true.
        /// </summary>
        internal enum DropPosition { Up, Down }
        #endregion

        #region Fields
        private StiStyleDesigner styleWindow;
        private StiTreeView currentTreeView;

        /// <summary>
        /// Armed between a press on a style node and either the drag start or a disarming mouse
        /// event; dragDropCheckPos holds the press point in tree coordinates as the origin for the
        /// move threshold.
        /// </summary>
        private bool isDragDropCheckStarting = false;
        private Point dragDropCheckPos;
        
        /// <summary>
        /// Caches the last hit-tested element, so that GetNode's parent walk reruns only when the
        /// element under the pointer changes; it is cleared around the drag so the first DragOver
        /// always recomputes.
        /// </summary>
        private object lastDragDropOriginalSource;

        private StiDropPositionAdorner positionAdorner = null;
        private StiPreviewAdorner previewAdorner = null;

        /// <summary>
        /// The hovered drop target, and the node being dragged, which is detached from the tree
        /// while the drag lasts.
        /// </summary>
        private StiTreeViewItem lastDropNode = null;
        private StiTreeViewItem dragNode = null;
        private DropPosition dropPosition;

        /// <summary>
        /// Set only by OnDrop when a target exists; StartDragDrop reads it to decide whether to
        /// reinsert the node.
        /// </summary>
        private bool isHandledDrop = false;
        private bool isDragDropActive = false;
        #endregion

        #region Properties
        public bool IsDragDropActive => this.isDragDropActive;
        #endregion

        #region Methods.Internal
        /// <summary>
        /// Removing handlers that are not attached has no effect in WPF, so every disarming path
        /// can call this without checking state.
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

        /// <summary>
        /// Drags only the selected node, and only when its Tag is a style.
        /// </summary>
        private void StartDragDrop(Point pos)
        {
            this.dragNode = this.currentTreeView.SelectedItem as StiTreeViewItem;
            if ((this.dragNode == null) || !(this.dragNode.Tag is StiBaseStyle))
            {
                this.dragNode = null;
                return;
            }
            // Assumes the header is a Panel whose first child is the node's Image; any other
            // header layout makes these casts throw.
            var dragImage = (Image)((Panel)this.dragNode.Header).Children[0];
            var style = (StiBaseStyle)this.dragNode.Tag;
            this.isHandledDrop = false;
            this.isDragDropActive = true;

            // Removing the node before the drag means hit tests can never land on it, so it cannot
            // be dropped onto itself; the index is kept for restoring it.
            var parentItems = this.dragNode.Parent as ItemsControl;
            var indexDragged = parentItems.Items.IndexOf(this.dragNode);
            this.dragNode.IsSelected = false;

            parentItems.Items.RemoveAt(indexDragged);
            this.lastDropNode = null;
            this.styleWindow.lockRect.Visibility = Visibility.Visible;

            // The window's own AllowDrop value is saved and put back after the drag.
            var allowDrop = this.styleWindow.AllowDrop;

            this.styleWindow.DragEnter += OnDragEnter;
            this.styleWindow.DragLeave += OnDragLeave;
            this.styleWindow.DragOver += OnDragOver;
            this.styleWindow.Drop += OnDrop;
            this.styleWindow.AllowDrop = true;

            this.previewAdorner = new StiPreviewAdorner(this.currentTreeView, dragImage);
            this.previewAdorner.Show();

            this.lastDragDropOriginalSource = null;
            // DoDragDrop blocks until the drop or cancel, delivering the drag events to the
            // handlers attached above; this instance itself is the data object.
            var result = System.Windows.DragDrop.DoDragDrop(this.styleWindow, this, DragDropEffects.Move);
            this.lastDragDropOriginalSource = null;

            // A cancelled or unhandled drop puts the node back where it was, e.g. index 3 returns
            // to index 3.
            if (!this.isHandledDrop)
            {
                parentItems.Items.Insert(indexDragged, this.dragNode);
            }

            this.styleWindow.DragEnter -= OnDragEnter;
            this.styleWindow.DragLeave -= OnDragLeave;
            this.styleWindow.DragOver -= OnDragOver;
            this.styleWindow.Drop -= OnDrop;

            this.styleWindow.AllowDrop = allowDrop;

            this.styleWindow.lockRect.Visibility = Visibility.Collapsed;

            if (this.positionAdorner != null)
            {
                this.positionAdorner.Dispose();
                this.positionAdorner = null;
            }
            this.previewAdorner.Dispose();
            this.previewAdorner = null;

            this.isDragDropActive = false;
            // Reselects the node and scrolls it into view wherever it now sits.
            this.dragNode.IsSelected = true;
            this.dragNode.BringIntoView();

            this.dragNode = null;
            this.lastDropNode = null;
            this.dragNode = null;
        }

        /// <summary>
        /// Walks up the visual tree from the hit element, so the innermost enclosing item wins;
        /// reaching the StiTreeView first means the pointer is on the tree's empty area, which
        /// gives null.
        /// </summary>
        public static StiTreeViewItem GetNode(object sourceObj)
        {
            var item = sourceObj as DependencyObject;
            while (true)
            {
                if (item == null) return null;
                if (item is StiTreeView) return null;
                if (item is StiTreeViewItem) return (StiTreeViewItem)item;
                item = VisualTreeHelper.GetParent(item);
            }
        }

        /// <summary>
        /// Returns Move while the pointer is inside the tree's bounds and None outside, updating
        /// the target, selection and adorners on the way.
        /// </summary>
        private DragDropEffects ProcessDragOver(DragEventArgs e)
        {
            var pos = e.GetPosition(this.currentTreeView);
            var rect = new Rect(0, 0, this.currentTreeView.ActualWidth, this.currentTreeView.ActualHeight);
            if (rect.Contains(pos))
            {
                var lastDropNode = this.lastDropNode;
                var isChanged = false;

                var originalSource = this.currentTreeView.InputHitTest(pos);
                if (lastDragDropOriginalSource != originalSource)
                {
                    lastDragDropOriginalSource = originalSource;
                    lastDropNode = GetNode(originalSource);
                    // isChanged records a new target, so the marker is rebuilt only when the
                    // target or its half changes, not on every DragOver.
                    if (this.lastDropNode != lastDropNode)
                    {
                        isChanged = true;
                        this.lastDropNode = lastDropNode;
                    }
                }

                this.previewAdorner.ChangeVisibleState(true);
                this.previewAdorner.SetOffset(pos.X, pos.Y);

                // With no node under the pointer, the marker and selection are cleared and
                // lastDropNode stays null, so OnDrop does nothing.
                if (lastDropNode == null)
                {
                    if (this.positionAdorner != null)
                    {
                        this.positionAdorner.Dispose();
                        this.positionAdorner = null;
                    }
                    if (this.currentTreeView.SelectedItem != null) 
                        ((StiTreeViewItem)this.currentTreeView.SelectedItem).IsSelected = false;
                }
                else
                {
                    lastDropNode.IsSelected = true;

                    var relativePos = e.GetPosition(lastDropNode);
                    // String-tagged nodes use a fixed height of 24 and never get a marker; at y 12
                    // a node is Up and at y 13 it is Down, and for a 40-high style node y 20 is Up
                    // and y 21 is Down.
                    var height = lastDropNode.Tag is string ? 24 : lastDropNode.ActualHeight;
                    var newPosition = relativePos.Y <= height / 2 ? DropPosition.Up : DropPosition.Down;

                    if (this.dropPosition != newPosition)
                    {
                        this.dropPosition = newPosition;
                        isChanged = true;
                    }

                    if (isChanged)
                    {
                        if (this.positionAdorner != null)
                        {
                            this.positionAdorner.Dispose();
                            this.positionAdorner = null;
                        }
                        if (!(lastDropNode.Tag is string))
                        {
                            this.positionAdorner = new StiDropPositionAdorner(lastDropNode, this.dropPosition);
                            this.positionAdorner.Show();
                        }
                    }
                }
                return DragDropEffects.Move;
            }
            // Outside the tree the target is cleared, so a drop there is not handled and the node
            // is restored.
            this.lastDropNode = null;
            this.previewAdorner.ChangeVisibleState(false);
            if (this.positionAdorner != null)
            {
                this.positionAdorner.Dispose();
                this.positionAdorner = null;
            }
            return DragDropEffects.None;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// A press while already armed disarms instead of rearming.
        /// </summary>
        private void OnTreeViewLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;
            if (!this.styleWindow.AllowMoveStyles) return;
            if (!this.isDragDropCheckStarting)
            {
                var node = GetNode(e.OriginalSource);
                if ((node == null) || !(node.Tag is StiBaseStyle)) return;

                this.dragDropCheckPos = e.GetPosition(this.currentTreeView);
                this.isDragDropCheckStarting = true;

                this.currentTreeView.PreviewMouseMove += OnDragDropMouseMove;
                this.currentTreeView.PreviewMouseUp += OnDragDropMouseUp;
                this.currentTreeView.MouseEnter += OnDragDropMouseEnter;
                this.currentTreeView.MouseLeave += OnDragDropMouseLeave;
            }
            else DragDropCollectEvents();
        }

        /// <summary>
        /// Leaving the tree's bounds disarms; otherwise a move of 10 or more along either axis
        /// starts the drag, e.g. a press at (50,50) stays armed at (58,59) but starts at (60,50).
        /// </summary>
        private void OnDragDropMouseMove(object sender, MouseEventArgs e)
        {
            var currPos = e.GetPosition(this.currentTreeView);
            if ((currPos.X < 0) || (currPos.Y < 0) ||
                (currPos.X > this.currentTreeView.ActualWidth) || (currPos.Y > this.currentTreeView.ActualHeight))
            {
                DragDropCollectEvents();
                return;
            }
            var x = currPos.X - this.dragDropCheckPos.X;
            var y = currPos.Y - this.dragDropCheckPos.Y;
            const double gap = 10;
            if ((x >= gap) || (x <= -gap) ||
                (y >= gap) || (y <= -gap))
            {
                // The handlers are detached before the drag, so mouse moves during the blocking
                // drag cannot restart it.
                DragDropCollectEvents();
                StartDragDrop(currPos);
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
        /// Clears the selection, the hit-test cache, the target and the marker, but leaves the
        /// preview adorner as it is.
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            e.Handled = true;

            if (this.currentTreeView.SelectedItem != null) 
                ((StiTreeViewItem)this.currentTreeView.SelectedItem).IsSelected = false;

            this.lastDragDropOriginalSource = null;
            this.lastDropNode = null;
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

        /// <summary>
        /// Reports Move even when nothing is dropped; only with both nodes present does it mark the
        /// drop handled and pass the Up choice as the insert-above flag.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;
                        
            if ((this.dragNode == null) || (this.lastDropNode == null)) return;
            this.isHandledDrop = true;

            this.styleWindow.ProcessDropStyleTo(this.dragNode, this.lastDropNode, this.dropPosition == DropPosition.Up);
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Takes the designer's tree view as the only tree this instance ever watches.
        /// </summary>
        public StiStylesDragDropAction(StiStyleDesigner styleWindow)
        {
            this.styleWindow = styleWindow;
            this.currentTreeView = styleWindow.treeViewStyles;
            this.currentTreeView.PreviewMouseLeftButtonDown += OnTreeViewLeftButtonDown;
        }
        #endregion
    }
}
