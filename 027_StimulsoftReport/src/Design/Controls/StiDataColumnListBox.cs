/*
 * Themed list box of StiDataColumn items that the user can edit. Clicking the close button on the
 * hovered row or pressing Delete removes an item, and Ctrl+Up/Down or drag and drop within the
 * list reorders items. The control paints itself in OnPaint by calling OnDrawItem for every item,
 * with a border and a "no elements" label when empty. Hot tracking and the close-button hover
 * state repaint only the affected rows and strip. The drag starts only after the mouse leaves the
 * system drag rectangle around the press point. OnDragOver keeps the selection on the row under
 * the cursor, and OnDragDrop puts the dropped column at that row.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    public sealed class StiDataColumnListBox : StiItemListBox
    {
        #region Fields
        /// <summary>
        /// Index of the row under the mouse, or -1; only that row shows the close button.
        /// </summary>
        private int hotTrackingIndex = -1;
        private int currentSelectedIndex = -1;

        /// <summary>
        /// Point of the last mouse press; the drag threshold is measured from it.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set when DoDragDrop starts, so further mouse moves during the same press do not start
        /// another drag; cleared on mouse up, drop and drag leave.
        /// </summary>
        private bool isDragging;
        private bool isCloseButtonOver;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsCloseButtonOver
        {
            get
            {
                return this.isCloseButtonOver;
            }
            set
            {
                // Repaints only the close-button strip, and only when the hover state actually
                // changes.
                if (this.isCloseButtonOver != value)
                {
                    this.isCloseButtonOver = value;
                    InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataColumn SelectedColumn
        {
            get
            {
                // Returns null when nothing is selected or the selected item is not a
                // StiDataColumn.
                if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                    return null;

                return this.Items[this.SelectedIndex] as StiDataColumn;
            }
            set
            {
                // A column that is not in the list makes IndexOf return -1, which clears the
                // selection.
                this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;
        #endregion

        #region Methods.Overrides
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Repaints the row that lost selection; -1 means nothing was selected before.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
                InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);

            InvalidateItem(this.SelectedIndex);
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

            // ModifierKeys reads the live keyboard state, so Ctrl must be held when the arrow is
            // pressed.
            if (e.KeyCode == Keys.Up && (ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                MoveItemUp();
            }

            if (e.KeyCode == Keys.Down && (ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);

            // After a scrollbar message the whole control is repainted, because the rows are drawn
            // by this control.
            if (Components.StiListBoxPainter.IsVerticalScrollbar(m))
                this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The label is drawn only when empty; the item loop below then draws nothing.
            if (Items.Count == 0)
                Components.StiListBoxPainter.PaintLabel(e.Graphics, ClientRectangle, Loc.GetMain("NoElements"));

            // Draws every item itself instead of relying only on WM_DRAWITEM.
            OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Border painting also takes the item count.
            Components.StiListBoxPainter.PaintBorder(pevent.Graphics, ClientRectangle, Items.Count, false, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            var column = Items[e.Index] as StiDataColumn;
            if (column == null)
                return;

            Graphics g = e.Graphics;

            // Only SelectedIndex is checked, so at most one row is drawn as selected.
            bool isSelected = this.SelectedIndex == e.Index;
            bool isHot = e.Index == this.hotTrackingIndex;

            // Focus decides between the active and inactive selection colors.
            Color back = StiControlPaint.GetItemBackground(isSelected, isHot, this.Focused);
            Color fore = StiControlPaint.GetItemForeground(isSelected, isHot, this.Focused);

            var rect = e.Bounds;
            // Shrinks the row by 2 scaled pixels on each side and 1 at top and bottom, leaving
            // gaps between the rounded item backgrounds.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            // The first row is moved down 1 pixel to clear the top border.
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, back, StiUX.DefaultItemCornerRadius);

            // On the hovered row, the text area loses the close-button width so the ellipsis ends
            // before the button.
            if (isHot)
                rect.Width -= Components.StiListBoxPainter.CloseButtonWidth;

            OnPaintText(g, column, fore, rect);

            // The button is placed within the full row bounds, not the shrunk text rectangle.
            if (isHot)
                Components.StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
        }

        private void OnPaintText(Graphics g, StiDataColumn column, Color foreground, Rectangle rect)
        {
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            var r = rect;
            // Indents the text 4 scaled pixels from the background edge, narrowing it by the same
            // amount so the right edge stays put.
            r.X += StiScaleUI.I4;
            r.Width -= StiScaleUI.I4;

            TextRenderer.DrawText(g, column.ToString(), this.Font, r, foreground, flags);
        }

        private void OnPaintItems(Graphics g)
        {
            // Rows scrolled out of view get rectangles outside the client area, so their drawing
            // is clipped.
            for (int index = 0; index < this.Items.Count; index++)
            {
                var rect = GetItemRectangle(index);

                OnDrawItem(new DrawItemEventArgs(g, this.Font, rect, index, DrawItemState.Default));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Taking focus lets the Delete and Ctrl+arrow keys act on this list right after a
            // click.
            this.Focus();

            this.dragOrigin = e.Location;

            var column = GetItemAt(e.Location);
            if (column == null)
                return;

            // The close-button hit test uses only X, so a click in the right-hand strip of any row
            // removes that row.
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                this.BeginUpdate();

                int index = this.Items.IndexOf(column);
                this.Items.Remove(column);

                // Keeps the selection at the same position, or on the last item when the removed
                // one was last; for 3 items, removing index 2 leaves 2 items and selects index 1.
                if (this.Items.Count > 0)
                {
                    if (index >= this.Items.Count)
                        this.SelectedIndex = this.Items.Count - 1;
                    else
                        this.SelectedIndex = index;
                }

                this.EndUpdate();
            }
            else
            {
                // Any click outside the strip selects the clicked column.
                SelectedColumn = column;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.isDragging = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Tests only the X coordinate against the strip at the right edge, moved left by the
            // scrollbar when one is visible.
            IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();

            RefreshHotTracking();

            // A drag starts only with the left button held, once the cursor leaves the drag zone
            // around the press point, and when an item is selected.
            if (AllowDragItems && !this.isDragging && e.Button == MouseButtons.Left &&
                IsOutsideDragZone(e.Location) && this.SelectedItem != null)
            {
                this.isDragging = true;
                // DoDragDrop runs until the drag ends, with the selected column as the data.
                DoDragDrop(SelectedItem, DragDropEffects.Move);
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

            this.isDragging = false;

            // Only StiDataColumn data is handled; anything else is ignored.
            var item = e.Data.GetData(typeof(StiDataColumn)) as StiDataColumn;
            if (item != null)
            {
                var selectedItem = this.SelectedColumn;

                // Dropping a column onto itself changes nothing.
                if (item != selectedItem)
                {
                    this.BeginUpdate();

                    // OnDragOver has already selected the row under the cursor, so the drop target
                    // is the selected row. For A,B,C,D with A dragged onto C: C is at index 2,
                    // removing A gives B,C,D, and inserting at 2 gives B,C,A,D.
                    int index = selectedItem != null ? this.Items.IndexOf(selectedItem) : -1;

                    this.Items.Remove(item);
                    if (index != -1)
                        this.Items.Insert(index, item);

                    // Reselects the moved column, since removing and inserting it changes the
                    // selection.
                    SelectedColumn = item;
                    this.EndUpdate();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            var item = e.Data.GetData(typeof(StiDataColumn)) as StiDataColumn;
            // Allows a move only when the data holds a StiDataColumn, so other drags show the
            // no-drop effect.
            e.Effect = item != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            this.isDragging = false;
            Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Hit-tests the cursor position in client coordinates and selects that row, so the
            // selection follows the drop target.
            var item = GetItemAt(this.PointToClient(Cursor.Position));

            if (item != null)
                this.SelectedColumn = item;
        }
        #endregion

        #region Methods
        /// <summary>
        /// True once location leaves a rectangle of the system drag size centered on the press
        /// point. With a 4x4 drag size and a press at (10,10) the zone is (8,8,4,4); (12,10) is
        /// outside because Rectangle.Contains excludes the right and bottom edges.
        /// </summary>
        private bool IsOutsideDragZone(Point location)
        {
            int dragSizeX = SystemInformation.DragSize.Width;
            int dragSizeY = SystemInformation.DragSize.Height;

            var dragZone = new Rectangle(this.dragOrigin.X - dragSizeX / 2, this.dragOrigin.Y - dragSizeY / 2, dragSizeX, dragSizeY);

            return !dragZone.Contains(location);
        }

        public void DeleteItem()
        {
            if (this.SelectedColumn == null)
                return;

            // BeginUpdate and EndUpdate group the removal and reselection into a single repaint.
            this.BeginUpdate();

            int index = this.SelectedIndex;
            this.Items.Remove(this.SelectedColumn);

            // Same rule as the close-button click: keep the position, or fall back to the last
            // item.
            if (this.Items.Count > 0)
            {
                if (index >= this.Items.Count)
                    this.SelectedIndex = this.Items.Count - 1;
                else
                    this.SelectedIndex = index;
            }
            this.EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                this.BeginUpdate();

                int index = this.Items.IndexOf(this.SelectedColumn);

                // The first item cannot move up.
                if (index > 0)
                {
                    var item = this.SelectedColumn;

                    // Removing and inserting moves the column one position, and it is then
                    // selected again.
                    this.Items.Remove(item);
                    this.Items.Insert(index - 1, item);
                    this.SelectedColumn = item;
                }

                this.EndUpdate();
            }
            catch 
            {            
            }
        }

        public void MoveItemDown()
        {
            try
            {
                this.BeginUpdate();

                int index = this.Items.IndexOf(this.SelectedColumn);

                // The last item cannot move down, and -1 means no selection.
                if (index >= 0 && index < this.Items.Count - 1)
                {
                    var item = this.SelectedColumn;

                    this.Items.Remove(item);
                    this.Items.Insert(index + 1, item);
                    this.SelectedColumn = item;
                }

                this.EndUpdate();
            }
            catch
            {            
            }
        }

        private void InvalidateCloseButton()
        {
            // Covers a strip the width of the close button at the right edge, inside a 1-pixel
            // border, over the full height of the control.
            var rect = new Rectangle(this.Width - Components.StiListBoxPainter.CloseButtonWidth - 1, 1,
                        Components.StiListBoxPainter.CloseButtonWidth, this.Height - 2);

            // With a vertical scrollbar, the strip sits just left of it.
            if (IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;

            Invalidate(rect);
        }

        public int GetItemIndexAt(Point p)
        {
            return IndexFromPoint(p);
        }

        /// <summary>
        /// Returns null when no row is at p or the item is not a StiDataColumn.
        /// </summary>
        public StiDataColumn GetItemAt(Point p)
        {
            int itemNumber = GetItemIndexAt(p);
            if (itemNumber < 0 || itemNumber >= Items.Count)
                return null;

            return Items[itemNumber] as StiDataColumn;
        }

        /// <summary>
        /// Hit-tests the live cursor position, so it also works from mouse-leave and hover events
        /// that carry no coordinates.
        /// </summary>
        private void RefreshHotTracking()
        {
            var clientPoint = this.PointToClient(Cursor.Position);
            int newIndex = this.IndexFromPoint(clientPoint);

            if (this.hotTrackingIndex == newIndex)
                return;

            int oldIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = newIndex;

            // Both the old and new hot rows are repainted, because only the hot row shows the
            // close button; InvalidateItem ignores -1.
            InvalidateItem(oldIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        /// <summary>
        /// -1 means no row; an index past the end can remain after items are removed.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if (index == -1 || index >= this.Items.Count)
                return;

            Invalidate(GetItemRectangle(index));
        }

        /// <summary>
        /// Right edge of the close-button strip: the control width less the scrollbar width when a
        /// vertical scrollbar is shown.
        /// </summary>
        private int GetRightFrameOfCloseButton()
        {
            return Width - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        /// <summary>
        /// Left edge of the strip; for example, with width 200, a 16-pixel button and a 17-pixel
        /// scrollbar, the strip runs from 167 to 183.
        /// </summary>
        private int GetLeftFrameOfCloseButton()
        {
            return Width - Components.StiListBoxPainter.CloseButtonWidth - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }
        #endregion

        #region Ctor
        public StiDataColumnListBox() : base()
        {
            // Needed so the drag enter, over and drop handlers are called for drags onto this
            // list.
            this.AllowDrop = true;
        }
        #endregion
    }
}
