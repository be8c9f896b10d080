/*
 * A list box of data parameters that paints its own rows, each with a rounded background and
 * ellipsized text, and shows a close button on the row under the mouse. The user can remove a row
 * through that button or the Delete key, and reorder rows with Ctrl+Up/Down or by dragging within
 * the list. Mouse events keep the hot row index and the close-button hover flag in fields, and
 * only the affected rows or strip are invalidated. A drag starts only once the pointer leaves a
 * system drag-size box centred on the last mouse-down point. During a drag, the selection follows
 * the row under the cursor and marks where the drop lands.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Controls
{
    public sealed class StiDataParameterListBox : StiItemListBox
    {
        #region Fields
        /// <summary>
        /// Recorded on every mouse down; IsOutsideDragZone measures the drag threshold from this
        /// point.
        /// </summary>
        Point dragOrigin;
        /// <summary>
        /// Set when DoDragDrop starts and cleared on mouse up, drop and drag leave, so one press
        /// cannot start a second drag.
        /// </summary>
        bool isDragging;

        /// <summary>
        /// Row under the cursor, or -1 for none; OnDrawItem gives this row hot colours and the
        /// close button.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Previous selection, kept so its row can be repainted unselected when the selection
        /// moves.
        /// </summary>
        private int currentSelectedIndex = -1;
        private bool isCloseButtonOver;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsCloseButtonOver
        {
            get
            {
                return this.isCloseButtonOver;
            }
            // Invalidates the close-button strip only on a real change, so mouse moves inside the
            // same zone do not repaint.
            set
            {
                if (this.isCloseButtonOver != value)
                {
                    this.isCloseButtonOver = value;
                    this.InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataParameter SelectedParameter
        {
            // Null when nothing is selected, the index is out of range, or the item is not a
            // StiDataParameter.
            get
            {
                if (this.SelectedIndex < 0 || this.SelectedIndex >= Items.Count)
                    return null;

                return Items[this.SelectedIndex] as StiDataParameter;
            }
            set
            {
                // A value not in Items gets -1 from IndexOf, which clears the selection just as
                // null does.
                this.SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Invalidates the old row before the base raises the event and the new row after it, then
        /// records the new index so the next change knows which row to repaint.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
                this.InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }
            // Control.ModifierKeys reads the live keyboard state rather than the event's
            // modifiers; the three checks are independent ifs.
            if (e.KeyCode == Keys.Up && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                MoveItemUp();
            }
            if (e.KeyCode == Keys.Down && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // After the base has scrolled, the whole control is invalidated so custom-drawn rows
            // are repainted at their new positions.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Items.Count == 0)
            {
                // The empty-list label is drawn here; OnPaintItems then draws nothing because its
                // loop has no rows.
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Stimulsoft.Base.Localization.Loc.GetMain("NoElements"));
            }

            this.OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Replaces the default background erase with the painter's border, which also receives
            // the item count.
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            var parameter = this.Items[e.Index] as StiDataParameter;
            if (parameter == null)
                return;

            var g = e.Graphics;
            var isSelected = this.SelectedIndex == e.Index;
            var isHot = e.Index == this.hotTrackingIndex;
            var background = StiControlPaint.GetItemBackground(isSelected, isHot, this.Focused);
            var foreground = StiControlPaint.GetItemForeground(isSelected, isHot, this.Focused);
            var rect = e.Bounds;
            // Insets the row by I2 horizontally and I1 vertically; the first row is pushed down
            // one more pixel and made one pixel shorter.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            if (e.Index == 0)
            {
                rect.Y += 1;
                rect.Height -= 1;
            }

            Stimulsoft.Controls.StiButtonHelper.DrawButtonBackground(g, rect, background, Base.Drawing.StiUX.DefaultItemCornerRadius);

            // On the hot row the text area loses CloseButtonWidth, so the ellipsis stops before
            // the button, which is then drawn over the full e.Bounds.
            if (isHot)
                rect.Width -= StiListBoxPainter.CloseButtonWidth;

            OnPaintText(g, parameter, foreground, rect);

            if (isHot)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, this.IsCloseButtonOver);
        }

        private void OnPaintText(Graphics g, StiDataParameter parameter, Color foreground, Rectangle rect)
        {
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.SingleLine |
                                          TextFormatFlags.VerticalCenter | TextFormatFlags.GlyphOverhangPadding |
                                          TextFormatFlags.EndEllipsis;

            // Indents the text by I4 inside the already inset row rectangle.
            rect.X += StiScaleUI.I4;
            rect.Width -= StiScaleUI.I4;

            TextRenderer.DrawText(g, parameter.ToString(), this.Font, rect, foreground, flags);
        }

        private void OnPaintItems(Graphics g)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                var rect = this.GetItemRectangle(i);
                // Always passes DrawItemState.Default; OnDrawItem derives the selected and hot
                // looks from SelectedIndex and hotTrackingIndex instead.
                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, rect, i, DrawItemState.Default));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.Focus();

            this.dragOrigin = e.Location;

            var parameter = GetItemAt(e.Location);
            if (parameter == null)
                return;

            // A click inside the close-button strip, whose limits are tested strictly and on X
            // only, removes that row instead of selecting it.
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                this.BeginUpdate();

                var indx = Items.IndexOf(parameter);
                Items.Remove(parameter);

                // With 3 rows, removing index 2 leaves 2, and 2 >= 2 selects the last row (index
                // 1); removing index 1 selects index 0.
                if (Items.Count > 0)
                {
                    if (indx >= Items.Count)
                        this.SelectedIndex = Items.Count - 1;
                    else
                        this.SelectedIndex = 0;
                }
                this.EndUpdate();
                return;
            }

            SelectedParameter = parameter;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.isDragging = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hover depends only on X, so the strip counts as hovered on any row.
            this.IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();
            this.RefreshHotTracking();

            // A drag needs dragging enabled, the left button held, no drag already in progress,
            // movement beyond the drag box and a selected item.
            if (this.AllowDragItems &&
                !isDragging &&
                e.Button == MouseButtons.Left &&
                IsOutsideDragZone(e.Location) &&
                SelectedItem != null)
            {
                isDragging = true;
                // DoDragDrop blocks until the drop ends, and the data is the selected item itself.
                this.DoDragDrop(SelectedItem, DragDropEffects.Move);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.IsCloseButtonOver = false;
            this.RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.RefreshHotTracking();
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            isDragging = false;
            // The selected parameter marks the drop target because OnDragOver keeps the selection
            // on the row under the cursor.
            var parameter = e.Data.GetData(typeof(StiDataParameter)) as StiDataParameter;
            if (parameter != null)
            {
                var selectedParameter = this.SelectedParameter;
                if (parameter != selectedParameter)
                {
                    BeginUpdate();

                    // The target index is read before removal. For A,B,C,D with A dropped on C,
                    // indx is 2; removing A gives B,C,D, and inserting at 2 gives B,C,A,D.
                    var indx = selectedParameter != null ? Items.IndexOf(selectedParameter) : -1;

                    Items.Remove(parameter);
                    if (indx != -1)
                        Items.Insert(indx, parameter);

                    this.SelectedParameter = parameter;
                    EndUpdate();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);
            var parameter = e.Data.GetData(typeof(StiDataParameter)) as StiDataParameter;
            // Move is offered only when the data holds a StiDataParameter.
            if (parameter != null)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.isDragging = false;
            this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Converts the screen cursor position to client coordinates and selects the row under
            // it, so the drop target follows the pointer.
            var parameter = GetItemAt(this.PointToClient(Cursor.Position));
            if (parameter != null)
                this.SelectedParameter = parameter;
        }

        private bool IsOutsideDragZone(Point location)
        {
            var w = SystemInformation.DragSize.Width;
            var h = SystemInformation.DragSize.Height;
            // A box of DragSize centred on dragOrigin. With DragSize 4×4 and origin (10,10), the
            // box covers x 8–11, so a move to (12,10) starts the drag.
            var rect = new Rectangle(new Point(this.dragOrigin.X - w / 2, this.dragOrigin.Y - h / 2), new Size(w, h));
            return !rect.Contains(location);
        }

        public void DeleteItem()
        {
            if (this.SelectedParameter == null)
                return;

            this.BeginUpdate();
            var indx = this.SelectedIndex;

            this.Items.Remove(this.SelectedParameter);

            if (this.Items.Count > 0)
            {
                // Keeps the same index so the next row takes the selection; deleting index 2 of 3
                // selects the new last row, index 1.
                if (indx >= Items.Count)
                    this.SelectedIndex = this.Items.Count - 1;
                else
                    this.SelectedIndex = indx;
            }
            this.EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();

                var indx = this.Items.IndexOf(this.SelectedParameter);
                // Index 0 (already first) and -1 (no selection) both leave the list unchanged.
                if (indx > 0)
                {
                    var parameter = this.SelectedParameter;
                    this.Items.Remove(parameter);
                    this.Items.Insert(indx - 1, parameter);
                    this.SelectedParameter = parameter;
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
                // After removal, indx + 1 is at most Count, so Insert stays in range: moving index
                // 1 of 3 inserts at 2, the end.
                BeginUpdate();

                var indx = this.Items.IndexOf(this.SelectedParameter);
                // Only a selected item that is not already last can move down; with no selection
                // IndexOf returns -1 and nothing moves.
                if (indx >= 0 && indx < this.Items.Count - 1)
                {
                    var parameter = this.SelectedParameter;
                    Items.Remove(parameter);
                    Items.Insert(indx + 1, parameter);
                    this.SelectedParameter = parameter;
                }

                EndUpdate();
            }
            catch
            {
            }
        }

        private void InvalidateCloseButton()
        {
            // The strip runs down the whole right edge, inset one pixel top, bottom and right,
            // because hover is tracked per control rather than per row.
            var rect = new Rectangle(
                Width - StiListBoxPainter.CloseButtonWidth - 1,
                1,
                StiListBoxPainter.CloseButtonWidth,
                Height - 2);

            if (this.IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;

            Invalidate(rect);
        }

        public int GetItemIndexAt(Point p) => IndexFromPoint(p);
        /// <summary>
        /// Null when the point hits no row or the index is out of range.
        /// </summary>
        public StiDataParameter GetItemAt(Point p)
        {
            var indx = GetItemIndexAt(p);
            if (indx < 0 || indx >= this.Items.Count)
                return null;

            return this.Items[indx] as StiDataParameter;
        }

        private void RefreshHotTracking()
        {
            // Reads the cursor position itself, so leave and hover events, which carry no
            // location, can call it too.
            var clientPoint = PointToClient(Cursor.Position);
            var index = IndexFromPoint(clientPoint);
            if (this.hotTrackingIndex == index)
                return;

            var oldIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            // Only the old and new hot rows are repainted; InvalidateItem ignores -1.
            this.InvalidateItem(oldIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indices that removals may have left past the end.
            if (index == -1 || index >= Items.Count)
                return;

            Invalidate(GetItemRectangle(index));
        }

        /// <summary>
        /// Both edges are in client X coordinates and shift left by the scrollbar width when the
        /// scrollbar is visible.
        /// </summary>
        private int GetRightFrameOfCloseButton() => Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        private int GetLeftFrameOfCloseButton() => Width - StiListBoxPainter.CloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        #endregion

        #region Constructors
        public StiDataParameterListBox()
        {
            // Needed for the control to receive the drag-enter, drag-over and drop events used for
            // reordering.
            this.AllowDrop = true;
        }
        #endregion
    }
}
