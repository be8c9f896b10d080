/*
 * Shows a designer's drill-down parameters as an owner-painted list, letting the user remove them
 * with a hover close button or the Delete key, reorder them with Ctrl+Up/Down, and reorder them by
 * dragging. Painting reads shared state: the hot-tracked row, the previously selected row and the
 * close-button hover flag. Each handler invalidates only the rows or strip it changed, so
 * OnDrawItem redraws them. A drag goes through four steps: mouse-down records the origin,
 * mouse-move past the system drag size starts DoDragDrop with the selected parameter, drag-over
 * selects the row under the cursor, and the drop reinserts the dragged item at that row's index.
 * Removals call Editor.RefreshUI so the owning editor stays in step with the list.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Components;

namespace Stimulsoft.Report.Design.Interaction
{
    public sealed class StiDrillDownParametersListBox : StiItemListBox
    {
        #region Fields
        /// <summary>
        /// Client point of the last mouse-down; IsOutsideDragZone measures drag distance from it.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set when a drag starts so mouse-move does not start another; cleared on mouse-up,
        /// drag-leave and drop.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Row under the cursor, or -1; OnDrawItem gives this row the hover look and its close
        /// button.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Row painted as selected last time, kept so it can be repainted once the selection moves
        /// away.
        /// </summary>
        private int currentSelectedIndex = -1;
        private bool isCloseButtonOver;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiInteractionDrilldownParametersControl Editor { get; set; }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsCloseButtonOver
        {
            get
            {
                return isCloseButtonOver;
            }
            // Repaints only when the value actually flips, so mouse-move does not invalidate the
            // close-button strip on every event.
            set
            {
                if (isCloseButtonOver != value)
                {
                    isCloseButtonOver = value;
                    InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDrillDownParameter SelectedParameter
        {
            get
            {
                // Guards against -1 and stale indices so the getter returns null instead of
                // throwing.
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count)
                    return null;

                return Items[SelectedIndex] as StiDrillDownParameter;
            }

            set
            {
                // IndexOf gives -1 for a parameter not in Items, so setting one that is absent
                // clears the selection.
                SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Methods.Override

        /// <summary>
        /// OnDrawItem decides the selected look from SelectedIndex, so both the old and the new row
        /// must be invalidated to repaint.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (currentSelectedIndex != -1 && currentSelectedIndex != SelectedIndex)
            {
                InvalidateItem(currentSelectedIndex);
            }

            base.OnSelectedIndexChanged(e);

            InvalidateItem(SelectedIndex);
            currentSelectedIndex = SelectedIndex;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The checks are independent, so each matching key runs its action after the base
            // handler.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            // ModifierKeys is read live, so Ctrl must be held when the arrow key arrives for the
            // item to move.
            if ((e.KeyCode == Keys.Up) && ((ModifierKeys & Keys.Control) > 0))
            {
                e.Handled = true;
                MoveItemUp();
            }

            if ((e.KeyCode == Keys.Down) && ((ModifierKeys & Keys.Control) > 0))
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Rows are custom-painted, so a vertical scrollbar message repaints the whole client
            // area at the new scroll position.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An empty list shows a localized label; the loop below then draws nothing.
            if (Items.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, ClientRectangle, Loc.GetMain("NoElements"));

            // Every row is drawn here with DrawItemState.Default, because OnDrawItem takes its
            // selection and hover state from fields, not from the state flags.
            OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, false, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            var parameter = Items[e.Index] as StiDrillDownParameter;
            if (parameter == null)
                return;

            var g = e.Graphics;
            bool isSelected = SelectedIndex == e.Index;
            bool hover = e.Index == this.hotTrackingIndex;
            var background = StiControlPaint.GetItemBackground(isSelected, hover, Focused);
            var foreground = StiControlPaint.GetItemForeground(isSelected, hover, Focused);
            var rect = e.Bounds;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            // The first row is moved down one pixel and shortened by one.
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, background, StiUX.DefaultItemCornerRadius);

            // While hovered, the text area gives up the close button's width, so the ellipsis ends
            // before the button.
            if(hover)
                rect.Width -= StiListBoxPainter.CloseButtonWidth;

            OnPaintName(g, parameter, foreground, rect);

            if (hover)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
        }

        private void OnPaintName(Graphics g, StiDrillDownParameter parameter, Color foreground, Rectangle rect)
        {
            var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            TextRenderer.DrawText(g, parameter.Name, Font, rect, foreground, flags);
        }

        private void OnPaintItems(Graphics g)
        {
            for (var index = 0; index < Items.Count; index++)
            {
                var rect = GetItemRectangle(index);
                OnDrawItem(new DrawItemEventArgs(g, Font, rect, index, DrawItemState.Default));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            dragOrigin = e.Location;

            var item = GetItemAt(e.Location);
            if (item == null)
                return;

            // Only the X position is tested: a press in the right-hand close-button column removes
            // the row under the cursor. Any other press selects that row.
            if(GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                BeginUpdate();

                int index = Items.IndexOf(item);
                Items.Remove(item);

                // After removal the last row is chosen if the removed index is past the end,
                // otherwise row 0. With A,B,C, removing C selects B and removing A selects B (now
                // at 0).
                if (Items.Count > 0)
                {
                    if (index >= Items.Count)
                    {
                        SelectedIndex = (Items.Count - 1);
                    }
                    else
                    {
                        SelectedIndex = (0);
                    }
                }

                Editor?.RefreshUI();

                EndUpdate();
            }
            else
            {
                SelectedParameter = item;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDragging = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The close-button column spans from Width minus CloseButtonWidth to Width, shifted
            // left by the scrollbar width when the scrollbar shows.
            IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();

            RefreshHotTracking();
            // A drag starts only with the left button held, a selection present and the cursor
            // outside the drag rectangle around dragOrigin.
            if (AllowDragItems && !isDragging && e.Button == MouseButtons.Left && IsOutsideDragZone(e.Location) && SelectedItem != null)
            {
                isDragging = true;
                // The parameter is wrapped in the private StiDraggableItem type; the drop handlers
                // fetch data by that type, so other payloads give null and are ignored.
                DoDragDrop(new StiDraggableItem(SelectedParameter), DragDropEffects.Move);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            IsCloseButtonOver = false;

            RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            isDragging = false;

            var data = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var draggedItem = data?.Parameter;
            if (draggedItem == null)
                return;

            // During the drag OnDragOver kept selecting the row under the cursor, so the selection
            // marks the drop target.
            var selected = SelectedParameter;
            if (draggedItem != selected)
            {
                BeginUpdate();

                // Example: in A,B,C, dropping A onto C gives destinationIndex 2; removing A leaves
                // B,C, and inserting at 2 yields B,C,A.
                int destinationIndex = selected != null ? Items.IndexOf(selected) : -1;
                Items.Remove(draggedItem);

                // With no selection the dragged item is only removed, not reinserted.
                if (destinationIndex != -1)
                    Items.Insert(destinationIndex, draggedItem);

                SelectedParameter = draggedItem;
                EndUpdate();
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            var data = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var draggedItem = data?.Parameter;

            // Only this control's wrapped parameters are accepted as a move; anything else shows
            // the no-drop effect.
            if (draggedItem != null)
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            isDragging = false;
            Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // DragEventArgs coordinates are in screen space, so the cursor position is converted
            // to client coordinates before hit-testing.
            var item = GetItemAt(PointToClient(Cursor.Position));
            if (item != null)
                SelectedParameter = item;
        }

        /// <summary>
        /// The rectangle is centered on dragOrigin: with DragSize 4x4 and origin (10,10) it covers
        /// x and y 8 to 11, so moving to (12,10) counts as outside.
        /// </summary>
        private bool IsOutsideDragZone(Point location)
        {
            int width = SystemInformation.DragSize.Width;
            int height = SystemInformation.DragSize.Height;
            var rect = new Rectangle(
                dragOrigin.X - width / 2,
                dragOrigin.Y - height / 2,
                width,
                height);

            return !rect.Contains(location);
        }

        public void DeleteItem()
        {
            if (SelectedParameter == null)
                return;

            BeginUpdate();

            int index = SelectedIndex;
            Items.Remove(SelectedParameter);

            // This keeps the same index so the next row takes the deleted one's place; only
            // deleting the last row steps back. With A,B,C, deleting B selects C and deleting C
            // selects B.
            if (Items.Count > 0)
            {
                if (index >= Items.Count)
                {
                    SelectedIndex = (Items.Count - 1);
                }
                else
                {
                    SelectedIndex = (index);
                }
            }

            Editor?.RefreshUI();

            EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();

                // With no selection IndexOf gives -1, which fails the > 0 test, so nothing moves;
                // the top row cannot move up.
                var selectedIndex = Items.IndexOf(SelectedParameter);
                if (selectedIndex > 0)
                {
                    var parameter = SelectedParameter;
                    Items.Remove(parameter);
                    // Remove then Insert one place earlier: with A,B,C and B selected this gives
                    // B,A,C, and B is reselected.
                    Items.Insert(selectedIndex - 1, parameter);
                    SelectedParameter = parameter;
                }

                EndUpdate();
            }
            catch
            {
            }
        }

        public void MoveItemDown()
        {
            try
            {
                BeginUpdate();

                var selectedIndex = Items.IndexOf(SelectedParameter);
                // With no selection the index is -1, so nothing moves.
                if (selectedIndex >= 0 && selectedIndex < Items.Count - 1)
                {
                    var parameter = SelectedParameter;
                    Items.Remove(parameter);
                    // With A,B,C and B selected, removing B leaves A,C and inserting at 2 gives
                    // A,C,B.
                    Items.Insert(selectedIndex + 1, parameter);
                    SelectedParameter = parameter;
                }

                EndUpdate();
            }
            catch
            {
            }
        }

        private void InvalidateCloseButton()
        {
            // A strip one close-button wide down the right edge, inset one pixel, moved left of
            // the scrollbar when it shows; it matches the hit-test column.
            var rect = new Rectangle(Width - StiListBoxPainter.CloseButtonWidth - 1, 1, StiListBoxPainter.CloseButtonWidth, Height - 2);
            if (IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;

            Invalidate(rect);
        }

        public int GetItemIndexAt(Point p)
        {
            return IndexFromPoint(p);
        }

        /// <summary>
        /// Returns null for points on no row or for items that are not drill-down parameters.
        /// </summary>
        public StiDrillDownParameter GetItemAt(Point p)
        {
            int index = GetItemIndexAt(p);
            if ((index < 0) || (index >= Items.Count)) 
                return null;
            else 
                return Items[index] as StiDrillDownParameter;
        }

        /// <summary>
        /// Drag-and-drop payload carrying the parameter being moved.
        /// </summary>
        private class StiDraggableItem
        {
            public StiDrillDownParameter Parameter { get; set; }

            public StiDraggableItem(StiDrillDownParameter parameter)
            {
                Parameter = parameter;
            }
        }

        private void RefreshHotTracking()
        {
            var location = PointToClient(Cursor.Position);
            // IndexFromPoint returns -1 for points off every row, which clears the hover row.
            var hotTrackingIndex = IndexFromPoint(location);

            if (this.hotTrackingIndex == hotTrackingIndex)
                return;

            var oldIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = hotTrackingIndex;
            // Both the old and the new hover rows are repainted; InvalidateItem skips -1.
            InvalidateItem(oldIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indices left stale by removals so GetItemRectangle never gets an
            // invalid row.
            if (index == -1 || index >= Items.Count)
                return;

            var rect = GetItemRectangle(index);
            Invalidate(rect);
        }

        private int GetRightFrameOfCloseButton()
        {
            return Width - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        private int GetLeftFrameOfCloseButton()
        {
            return Width - StiListBoxPainter.CloseButtonWidth - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        #endregion

        public StiDrillDownParametersListBox()
        {
            // Without AllowDrop the drag-enter, drag-over and drop handlers never run, so drag
            // reordering would not work.
            AllowDrop = true;
        }
    }
}
