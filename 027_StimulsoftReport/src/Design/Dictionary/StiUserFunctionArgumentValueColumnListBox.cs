/*
 * A Windows Forms list box that shows user-function arguments as rounded rows. Users can delete a
 * row with its close button or the Delete key, reorder rows with Shift+Up/Down, and move or copy
 * rows by dragging. The control paints every row itself: OnPaint walks the items through
 * OnDrawItem, while the mouse handlers keep the hot-tracked row and the close-button hover flag
 * current and invalidate only the rows that changed. Each selection change or focus gain calls
 * ApplyCurrentlySelected, which searches the Editor's control tree so that only one list box of
 * this type keeps the active highlight. Deleting, moving, inserting and adding rows raise
 * ItemsChanged, and a close-button click also raises DeleteItemClick with the removed argument as
 * sender.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.Drawing;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dictionary
{
    public sealed class StiUserFunctionArgumentValueColumnListBox : StiItemListBox
    {
        #region Events

        /// <summary>
        /// Raised after a close-button click removes a row; the sender is the removed
        /// StiUserFunctionArgument, not this list box.
        /// </summary>
        public event EventHandler DeleteItemClick;
        public event EventHandler ItemsChanged;

        #endregion

        #region Fields
        
        /// <summary>
        /// Mouse-down position; IsOutsideDragZone measures from here to decide when a press becomes
        /// a drag.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set when DoDragDrop starts so further moves in the same press start no second drag;
        /// mouse up, drop and drag leave clear it.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Row under the mouse, or -1 when the cursor is over no row; OnDrawItem draws the close
        /// button only on this row.
        /// </summary>
        int hotTrackingIndex = -1;
        /// <summary>
        /// Last selected index seen by OnSelectedIndexChanged, kept so that row can be repainted
        /// without highlight once selection moves.
        /// </summary>
        int currentSelectedIndex = -1;
        private bool isCurrentlySelected;
        private bool isCloseButtonOver;
        private bool isDragOverFromDictionary;

        #endregion

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionEditorForm Editor { get; set; }

        /// <summary>
        /// True for the one list box of this type inside the Editor that owns the active selection;
        /// the item colours depend on it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsCurrentlySelected
        {
            get
            {
                return this.isCurrentlySelected;
            }
            set
            {
                // Repaints only on a real change, so setting the same value on sibling list boxes
                // costs nothing.
                if (this.isCurrentlySelected != value)
                {
                    this.isCurrentlySelected = value;
                    this.Invalidate();
                }
            }
        }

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
                if (this.isCloseButtonOver != value)
                {
                    this.isCloseButtonOver = value;
                    // Only the close-button strip is repainted, not the whole control.
                    this.InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsDragOverFromDictionary
        {
            get
            {
                return isDragOverFromDictionary;
            }
            set
            {
                if (this.isDragOverFromDictionary != value)
                {
                    this.isDragOverFromDictionary = value;
                    // The whole control is repainted because OnPaintBackground draws the border
                    // from this flag.
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionArgument SelectedUserFunctionArgumentValue
        {
            get
            {
                // Out-of-range or -1 indexes give null instead of throwing.
                if (SelectedIndex < 0 || SelectedIndex >= this.Items.Count)
                    return null;

                return this.Items[SelectedIndex] as StiUserFunctionArgument;
            }
            set
            {
                // A null value or an argument not in the list gives index -1, which clears the
                // selection.
                SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Handlers
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The old row is repainted first so its highlight is erased. A stored -1 or an
            // unchanged index is skipped.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
            {
                this.InvalidateItem(this.currentSelectedIndex);
            }

            base.OnSelectedIndexChanged(e);

            this.InvalidateItem(this.SelectedIndex);

            this.currentSelectedIndex = this.SelectedIndex;
            // After the selection moves, this list box becomes the active one and its siblings
            // lose that state.
            this.ApplyCurrentlySelected();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete removes the selected row. Up or Down with Shift held moves it one place.
            // Plain arrows still change the selection through the base handler.
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                this.DeleteItem();
            }

            if (e.KeyCode == Keys.Up && (Control.ModifierKeys & Keys.Shift) > 0)
            {
                e.Handled = true;
                this.MoveItemUp();
            }

            if (e.KeyCode == Keys.Down && (Control.ModifierKeys & Keys.Shift) > 0)
            {
                e.Handled = true;
                this.MoveItemDown();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            this.ApplyCurrentlySelected();
        }
        #endregion

        #region Methods.override
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Scrolling moves the rows without a normal repaint, so the whole control is redrawn
            // on vertical scrollbar messages.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint is replaced: every row is drawn through OnDrawItem, including ones
            // the list box would not draw itself.
            this.OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Only the border is drawn here. The painter receives the row count and the drag-over
            // state so it can vary the border.
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, this.IsDragOverFromDictionary, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // DrawItem can arrive with index -1 when the list is empty; there is nothing to draw
            // then.
            if (e.Index == -1)
                return;

            Graphics g = e.Graphics;

            bool isSelected = this.SelectedIndex == e.Index;
            bool isHotTracking = e.Index == this.hotTrackingIndex;

            Color back = StiControlPaint.GetItemBackground(isSelected, isHotTracking, this.IsCurrentlySelected);
            Color foreground = StiControlPaint.GetItemForeground(isSelected, isHotTracking, this.IsCurrentlySelected);

            Rectangle rect = e.Bounds;
            // The row box is shrunk on all sides so neighbouring rows show a gap. The first row is
            // moved down one more pixel so it clears the top border.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
            if (e.Index == 0)
            {
                rect.Y += 1;
                rect.Height -= 1;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, back, StiUX.DefaultItemCornerRadius);

            TextFormatFlags tff = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            // The text starts 4 logical pixels in, scaled for DPI. For example, at StiScaleUI.X =
            // 1.5 the margin is (int)6.0 = 6 pixels.
            int leftMargin = (int)(4 * StiScaleUI.X);
            rect.X += leftMargin;
            rect.Width -= leftMargin;

            var item = this.Items[e.Index] as StiUserFunctionArgument;
            // An argument whose text is empty or whitespace is shown as a bracketed localized
            // "data not defined" label so the row is still visible.
            var text = item.ToString();
            if (string.IsNullOrWhiteSpace(text))
            {
                text = "[" + Loc.Get("Dashboard", "DataNotDefined") + "]";
            }

            TextRenderer.DrawText(g, text, this.Font, rect, foreground, tff);

            // The close button appears only on the row under the mouse. It is drawn
            // pressed-looking when the cursor is inside its horizontal strip.
            if (isHotTracking)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, this.IsCloseButtonOver);
        }

        private void OnPaintItems(Graphics g)
        {
            // Clipping keeps the rows inside the 1-pixel border drawn by OnPaintBackground.
            g.SetClip(new Rectangle(1, 1, this.Width - 2, this.Height - 2));
            for (int index = 0; index < this.Items.Count; index++)
            {
                Rectangle irect = this.GetItemRectangle(index);
                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, irect, index, DrawItemState.Default));
            }
            g.ResetClip();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Focusing first makes a click also run OnGotFocus and claim the active highlight. The
            // press point is stored for drag detection.
            this.Focus();
            this.dragOrigin = e.Location;

            var item = this.GetItemAt(e.Location);
            if (item != null)
            {
                // Only X is tested, so a click in the close-button strip of any row counts as a
                // close click. The left and right edges exclude the vertical scrollbar.
                if (this.GetLeftFrameOfCloseButton() < e.X && this.GetRightFrameOfCloseButton() > e.X)
                {
                    this.BeginUpdate();

                    StiUserFunctionArgument nextItemValue = null;
                    // Only when the removed row is selected does the selection move to the next
                    // row, or to the previous row if it was last. Removing an unselected row
                    // clears the selection, because nextItemValue stays null.
                    if (this.SelectedUserFunctionArgumentValue == item)
                    {
                        //select next item
                        if (this.GetNextItem(item) != null)
                        {
                            nextItemValue = this.GetNextItem(item);
                        }
                        else if (this.GetPrevItem(item) != null)
                        {
                            nextItemValue = this.GetPrevItem(item);
                        }
                    }

                    // The new selection is set while the row still exists, and
                    // BeginUpdate/EndUpdate hides the intermediate repaint.
                    this.SelectedUserFunctionArgumentValue = nextItemValue;
                    this.Items.Remove(item);

                    this.EndUpdate();

                    // Both events fire after EndUpdate, so handlers see the list without the
                    // removed row.
                    this.DeleteItemClick?.Invoke(item, EventArgs.Empty);
                    this.ItemsChanged?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    this.SelectedUserFunctionArgumentValue = item;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.IsDragOverFromDictionary = false;

            this.isDragging = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            // The hover flag depends only on X; its setter repaints the close strip only when the
            // flag flips.
            this.IsCloseButtonOver = this.GetLeftFrameOfCloseButton() < e.X && e.X < this.GetRightFrameOfCloseButton();
            this.RefreshHotTracking();

            if (this.AllowDragItems)
            {
                if (!this.isDragging && e.Button == MouseButtons.Left)
                {
                    // A drag starts only after a left-button press moves outside the system drag
                    // rectangle with a row selected. DoDragDrop does not return until the drag
                    // ends.
                    if (this.IsOutsideDragZone(e.Location) && this.SelectedItem != null)
                    {
                        this.isDragging = true;
                        this.DoDragDrop(this.SelectedItem, DragDropEffects.Move);
                    }
                }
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
            // Drops are accepted only once Designer is set; without it the drag flags are not even
            // reset here.
            if (this.Designer == null)
                return;

            this.isDragging = false;
            this.IsDragOverFromDictionary = false;

            var item = e.Data.GetData(typeof(StiUserFunctionArgument)) as StiUserFunctionArgument;
            if (item != null)
            {
                var selectedItem = this.SelectedUserFunctionArgumentValue;
                // Dropping a row onto itself does nothing. Because OnDragOver selects the row
                // under the cursor, selectedItem is the drop target row.
                if (item != selectedItem)
                {
                    this.BeginUpdate();

                    // The target index is taken before removal. Example: rows [A, B, C], drag A
                    // over C. The index is 2; removing A gives [B, C]; inserting the clone at 2
                    // gives [B, C, A'].
                    int index = selectedItem != null ? this.Items.IndexOf(selectedItem) : -1;

                    // Holding Ctrl keeps the original, so the drop copies; otherwise the original
                    // is removed and the drop moves.
                    if ((Control.ModifierKeys & Keys.Control) == 0)
                        this.Items.Remove(item);

                    // A clone is inserted rather than the dragged object, so a copy never shares
                    // one instance between two rows.
                    var clone = item.Clone() as StiUserFunctionArgument;
                    if (index != -1)
                    {
                        this.InsertItem(index, clone);
                    }
                    else
                    {
                        // When no row is selected, the dropped argument is added at the end of
                        // the list.
                        this.AddItem(clone);
                    }

                    // The inserted clone becomes the selection, so the moved or copied row stays
                    // highlighted.
                    this.SelectedUserFunctionArgumentValue = clone;
                    this.EndUpdate();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (this.Designer == null)
                return;

            // Only data carrying an StiUserFunctionArgument is accepted; anything else shows the
            // no-drop cursor.
            var item = e.Data.GetData(typeof(StiUserFunctionArgument)) as StiUserFunctionArgument;
            if (item != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.isDragging = false;
            this.isDragOverFromDictionary = false;
            this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // The row under the cursor is selected while dragging, which both highlights it and
            // chooses the insert position used by OnDragDrop.
            var item = this.GetItemAt(this.PointToClient(Cursor.Position));
            if (item != null)
            {
                this.SelectedUserFunctionArgumentValue = item;
            }
        }
        #endregion

        #region Methods
        private void ApplyCurrentlySelected()
        {
            // An empty list box never claims the active highlight.
            if (Items.Count == 0)
                return;

            // All other instances of exactly this type in the Editor's control tree are cleared
            // before this one is set. If Editor is null, the search finds nothing.
            var items = this.GetAll(Editor, typeof(StiUserFunctionArgumentValueColumnListBox))
                .Where(c => c != this)
                .Cast<StiUserFunctionArgumentValueColumnListBox>();

            items.ToList().ForEach(c => c.IsCurrentlySelected = false);
            this.IsCurrentlySelected = true;
        }

        /// <summary>
        /// Recursive search that returns every descendant of control whose runtime type equals type
        /// exactly; subclasses do not match. A null control gives an empty list.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            if (control == null)
                return new List<Control>();

            var controls = control.Controls.Cast<Control>();

            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                      .Concat(controls)
                      .Where(c => c.GetType() == type);
        }

        private bool IsOutsideDragZone(Point location)
        {
            var width = SystemInformation.DragSize.Width;
            var height = SystemInformation.DragSize.Height;
            // The rectangle is centred on the press point. If DragSize is 4 by 4 and the press was
            // at (100, 50), the rectangle covers X 98 to 101 and Y 48 to 51, so a move to (102,
            // 50) starts a drag.
            var dragRect = new Rectangle(this.dragOrigin.X - width / 2, this.dragOrigin.Y - height / 2, width, height);
            return !dragRect.Contains(location);
        }

        private StiUserFunctionArgument GetNextItem(StiUserFunctionArgument item)
        {
            if (item == null)
                return null;

            int index = this.Items.IndexOf(item);
            // Returns null for the last row or for an argument not in the list.
            if (index < 0 || index >= this.Items.Count - 1)
                return null;

            return this.Items[index + 1] as StiUserFunctionArgument;
        }

        private StiUserFunctionArgument GetPrevItem(StiUserFunctionArgument item)
        {
            if (item == null)
                return null;

            int index = this.Items.IndexOf(item);
            // Returns null for the first row or for an argument not in the list, because IndexOf
            // gives -1.
            if (index < 1)
                return null;

            return this.Items[index - 1] as StiUserFunctionArgument;
        }
        
        public void DeleteItem()
        {
            if (SelectedUserFunctionArgumentValue == null)
                return;

            this.BeginUpdate();

            // The neighbour is picked before removal: with [A, B, C], deleting B selects C and
            // deleting C selects B. Deleting the only row leaves no selection.
            StiUserFunctionArgument nextItemName = null;
            if (GetNextItem(SelectedUserFunctionArgumentValue) != null)
            {
                nextItemName = GetNextItem(SelectedUserFunctionArgumentValue);
            }
            else if (GetPrevItem(SelectedUserFunctionArgumentValue) != null)
            {
                nextItemName = GetPrevItem(SelectedUserFunctionArgumentValue);
            }
            this.Items.Remove(SelectedUserFunctionArgumentValue);

            this.SelectedUserFunctionArgumentValue = nextItemName;

            this.EndUpdate();

            this.ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            // Runs only when a row is selected, and it raises no ItemsChanged.
            if (SelectedUserFunctionArgumentValue == null)
                return;

            this.BeginUpdate();

            this.Items.Clear();

            this.EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                this.BeginUpdate();

                var index = this.Items.IndexOf(this.SelectedUserFunctionArgumentValue);
                // The first row (index 0) stays put. The row is removed and reinserted one place
                // up, then reselected by reference so it stays highlighted.
                if (index > 0)
                {
                    var item = this.SelectedUserFunctionArgumentValue;
                    this.Items.Remove(item);
                    this.InsertItem(index - 1, item);
                    this.SelectedUserFunctionArgumentValue = item;
                }

                this.EndUpdate();
                this.ItemsChanged?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
            }
        }

        public void MoveItemDown()
        {
            try
            {
                // Unlike MoveItemUp, this checks for a selection before BeginUpdate.
                if (this.SelectedUserFunctionArgumentValue == null)
                    return;

                this.BeginUpdate();

                var index = this.Items.IndexOf(this.SelectedUserFunctionArgumentValue);
                // Nothing is moved when no row is selected; the method returns above.
                if (index < this.Items.Count - 1)
                {
                    var item = this.SelectedUserFunctionArgumentValue;
                    this.Items.Remove(item);
                    this.InsertItem(index + 1, item);
                    this.SelectedUserFunctionArgumentValue = item;
                }

                this.EndUpdate();
                this.ItemsChanged?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
            }
        }

        private void InvalidateCloseButton()
        {
            // Covers the full-height strip of CloseButtonWidth at the right edge inside the
            // 1-pixel border, moved left by the scrollbar width when the scrollbar shows.
            var rect = new Rectangle(this.Width - StiListBoxPainter.CloseButtonWidth - 1, 1, StiListBoxPainter.CloseButtonWidth, this.Height - 2);
            if (this.IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;
            this.Invalidate(rect);
        }

        public int GetItemIndexAt(Point p)
        {
            // The index comes from the current cursor position converted to client coordinates, so
            // it reflects the row under the mouse. IndexFromPoint gives -1 over empty space.
            var cursorPoint = this.PointToClient(Cursor.Position);

            return this.IndexFromPoint(cursorPoint);
        }

        public StiUserFunctionArgument GetItemAt(Point p)
        {
            int index = this.GetItemIndexAt(p);
            // An index outside the list gives null, so callers can test for "no row here".
            if (index < 0 || index >= this.Items.Count)
                return null;

            return this.Items[index] as StiUserFunctionArgument;
        }

        public StiUserFunctionArgument GetItemAtMouse()
        {
            return GetItemAt(this.PointToClient(Cursor.Position));
        }

        public List<StiUserFunctionArgument> ToItems()
        {
            // Every item must be an StiUserFunctionArgument; Cast throws InvalidCastException on
            // any other item.
            return Enumerable.Cast<StiUserFunctionArgument>(this.Items).ToList();
        }

        public StiUserFunctionArgument FirstItem()
        {
            // Returns null for an empty list, which clears the selection when used by
            // SelectFirstItem.
            return Enumerable.Cast<StiUserFunctionArgument>(this.Items).FirstOrDefault();
        }

        public StiUserFunctionArgument LastItem()
        {
            return Enumerable.Cast<StiUserFunctionArgument>(this.Items).LastOrDefault();
        }

        private void RefreshHotTracking()
        {
            var pt = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(pt);
            // Nothing is repainted while the cursor stays on the same row. Otherwise the old and
            // new rows are repainted so only they gain or lose the hover look and close button.
            if (this.hotTrackingIndex == index)
                return;

            var prevHotTrackingIndex = this.hotTrackingIndex;

            this.hotTrackingIndex = index;

            this.InvalidateItem(prevHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Ignores -1 and stale indexes past the end, which can follow a removal.
            if (index == -1 || index >= this.Items.Count)
                return;

            this.Invalidate(this.GetItemRectangle(index));
        }

        public void InsertItem(int index, StiUserFunctionArgument item)
        {
            this.Items.Insert(index, item);
            // ItemsChanged fires for each insert, including those inside the move and drop
            // methods.
            this.ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddItem(StiUserFunctionArgument item)
        {
            this.Items.Add(item);
            this.ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Select first item in item list
        /// </summary>
        public void SelectFirstItem()
        {
            this.SelectedUserFunctionArgumentValue = this.FirstItem();
        }

        /// <summary>
        /// Select last item in item list
        /// </summary>
        public void SelectLastItem()
        {
            this.SelectedUserFunctionArgumentValue = this.LastItem();
        }

        private int GetRightFrameOfCloseButton()
        {
            // The close button's right edge is the control width minus the scrollbar width when
            // the scrollbar shows. If Width is 200 with a 17-pixel scrollbar, this gives 183.
            return this.Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        private int GetLeftFrameOfCloseButton()
        {
            // Left edge, one close-button width before the right edge. If CloseButtonWidth were 16
            // in the same 200-pixel example, this gives 167, and clicks with 167 < X < 183 hit the
            // button.
            return this.Width - StiListBoxPainter.CloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }
        #endregion

        public StiUserFunctionArgumentValueColumnListBox()
        {
            // Drag events such as DragEnter and DragDrop fire only when AllowDrop is true.
            this.AllowDrop = true;
        }
    }

}
