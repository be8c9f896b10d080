/*
 * Shows a reorderable list of user-function argument values in the user function editor, drawing
 * every row itself with a close button on the hovered row. It also keeps one list box marked as
 * current among all such boxes under the editor. Mouse and keyboard input change SelectedIndex,
 * and OnSelectedIndexChanged then repaints the old and new rows and calls ApplyCurrentlySelected,
 * which clears the mark on sibling boxes. Rows can be removed with the close button or Delete,
 * moved with Shift+Up or Shift+Down, dragged out with DoDragDrop, or dropped in as clones.
 * Structural changes raise ItemsChanged, and a close-button click also raises DeleteItemClick with
 * the removed value as sender.
 */
#region Usings
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.Versioning;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dictionary;
#endregion Usings

namespace Stimulsoft.Report.Dictionary.Design
{
    public sealed class StiUserFunctionArgumentValueColumnListBox : StiItemListBox
    {
        /// <summary>
        /// Location of the last mouse press. IsOutsideDragZone centers the system drag rectangle on
        /// this point to decide when a drag begins.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set once DoDragDrop starts, so OnMouseMove does not start a second drag while the button
        /// stays down. Mouse up, drop and drag leave clear it.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Backing field for IsCurrentlySelected. ApplyCurrentlySelected sets it on this box and
        /// clears it on the sibling boxes found under Editor.
        /// </summary>
        private bool isCurrentlySelected;
        private bool isCloseButtonOver;
        private bool isDragOverFromDictionary;

/// <summary>
        /// Allow to drag items in the ListBox.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

/// <summary>
        /// Gets or sets the designer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

/// <summary>
        /// Gets or sets the user function editor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionEditorForm Editor { get; set; }

/// <summary>
        /// Gets or sets a value, which indicates that this item is currenlty selected. Only one item can be selected in all specific ListBoxes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsCurrentlySelected
        {
            get
            {
                return isCurrentlySelected;
            }
            set
            {
                if (isCurrentlySelected != value)
                {
                    isCurrentlySelected = value;
                    // Repaints the whole box because OnDrawItem passes this flag to the item color
                    // lookup for every row.
                    Invalidate();
                }
            }
        }

/// <summary>
        /// Indicates that the mouse pointer is over the close button at the right side of the ListBox item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsCloseButtonOver
        {
            get
            {
                return isCloseButtonOver;
            }
            set
            {
                if (isCloseButtonOver != value)
                {
                    isCloseButtonOver = value;

                    // Only the close-button column is repainted, since that is the area whose look
                    // depends on this flag.
                    InvalidateCloseButton();
                }
            }
        }

/// <summary>
        /// Indicates that the mouse drags over from the dictionary bar to the ListBox.
        /// </summary>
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
                if (isDragOverFromDictionary != value)
                {
                    isDragOverFromDictionary = value;
                    // Repaints the whole box because OnPaintBackground passes this flag to the
                    // border painter.
                    Invalidate();
                }
            }
        }

/// <summary>
        /// Gets or sets a selected item in the ListBox.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionArgumentValue SelectedUserFunctionArgumentValue
        {
            get
            {
                // Returns null for -1 (no selection) and for stale indexes. The as cast also
                // yields null for an entry of another type.
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count) return null;
                return Items[SelectedIndex] as StiUserFunctionArgumentValue;
            }
            set
            {
                // A value that is not in Items makes IndexOf return -1, which clears the selection
                // just as null does.
                SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }

        /// <summary>
        /// Index of the row under the cursor, or -1. OnDrawItem uses it for hover colors and the
        /// close button, and RefreshHotTracking updates it.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// SelectedIndex as of the previous OnSelectedIndexChanged. Keeping it lets that row be
        /// repainted without its selection look once the selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Repaints the previously selected row. -1 means nothing was selected before, and an
            // unchanged index is repainted just below anyway.
            if (currentSelectedIndex != -1 && currentSelectedIndex != SelectedIndex)
            {
                InvalidateItem(currentSelectedIndex);
            }
            base.OnSelectedIndexChanged(e);

            // InvalidateItem ignores -1, so clearing the selection repaints only the old row.
            InvalidateItem(SelectedIndex);

            this.currentSelectedIndex = this.SelectedIndex;
            // Selecting a row in this box makes it the current box in the editor, unless the box
            // is empty.
            ApplyCurrentlySelected();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            //Delete
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            //Shift + Up
            if (e.KeyCode == Keys.Up && ModifierKeys.HasFlag(Keys.Shift))
            {
                e.Handled = true;
                MoveItemUp();
            }

            //Shift + Down
            if (e.KeyCode == Keys.Down && ModifierKeys.HasFlag(Keys.Shift))
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focusing the box, including by keyboard, makes it the current box among the editor's
            // list boxes.
            ApplyCurrentlySelected();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // After base handling, any message that StiListBoxPainter identifies as vertical
            // scroll-bar activity triggers a full repaint, so the custom-drawn rows and border
            // redraw at their new positions.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // All rows are drawn here by calling OnDrawItem directly, and the base paint is not
            // called.
            OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws only the border, whose look depends on the item count and on the dictionary
            // drag-over flag. The last argument is passed as false.
            StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, IsDragOverFromDictionary, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index == -1)
                return;

            var g = e.Graphics;
            bool isSelected = SelectedIndex == e.Index;
            bool isHotTracking = e.Index == hotTrackingIndex;
            // Colors depend on three flags: this row is selected, this row is under the cursor,
            // and this box is the editor's current one.
            var backColor = StiControlPaint.GetItemBackground(isSelected, isHotTracking, this.IsCurrentlySelected);
            var textColor = StiControlPaint.GetItemForeground(isSelected, isHotTracking, this.IsCurrentlySelected);

            var rect = e.Bounds;
            // Shrinks the row by scaled margins, leaving a gap between the rounded backgrounds of
            // neighbouring rows. The first row moves one more pixel down to keep off the top
            // border.
            rect.Inflate(-StiScale.I2, -StiScale.I1);
            if (e.Index == 0)
            {
                rect.Y += 1;
                rect.Height -= 1;
            }
            StiButtonHelper.DrawButtonBackground(g, rect, backColor, StiUX.DefaultItemCornerRadius);

            var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter |
                        TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;

            // Text starts 4 pixels in at 100% scale. At a scale factor of 1.5 the inset becomes 6
            // pixels, taken from the left of rect.
            int padding = (int)(4 * StiScale.X);
            rect.X += padding;
            rect.Width -= padding;

            // Each entry is expected to be a StiUserFunctionArgumentValue, and its ToString
            // supplies the row text.
            var item = Items[e.Index] as StiUserFunctionArgumentValue;

            string itemText = item.ToString();
            // Blank or whitespace text is replaced by a bracketed, localized "data not defined"
            // placeholder, so the row never shows empty.
            if (string.IsNullOrWhiteSpace(itemText))
                itemText = "[" + Loc.Get("Dashboard", "DataNotDefined") + "]";

            TextRenderer.DrawText(g, itemText, Font, rect, textColor, flags);

            // The close button appears only on the hovered row and is drawn over the full,
            // un-inset bounds. IsCloseButtonOver picks its hover look.
            if (isHotTracking)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
        }

        private void OnPaintItems(Graphics g)
        {
            // Clipping to one pixel inside the control keeps the rows off the border painted in
            // OnPaintBackground.
            g.SetClip(new Rectangle(1, 1, Width - 2, Height - 2));
            for (int index = 0; index < this.Items.Count; index++)
            {
                Rectangle rect = GetItemRectangle(index);
                // Passes the default state because OnDrawItem works out selection and hover itself
                // from SelectedIndex and hotTrackingIndex.
                OnDrawItem(new DrawItemEventArgs(g, Font, rect, index, System.Windows.Forms.DrawItemState.Default));
            }
            g.ResetClip();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Takes focus, so OnGotFocus marks this box as current and keyboard commands reach it.
            Focus();
            dragOrigin = e.Location;

            var item = GetItemAt(e.Location);
            if (item == null)
                return;
            //click at close button
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                BeginUpdate();
                StiUserFunctionArgumentValue newSelectedItem = null;
                // If the closed row is the selected one, its next row takes over, or its previous
                // row when it was last. Closing any other row leaves newSelectedItem null, which
                // clears the selection. With A,B,C and B selected, closing B selects C; with C
                // selected, closing C selects B.
                if (SelectedUserFunctionArgumentValue == item)
                {
                    if (GetNextItem(item) != null)
                        newSelectedItem = GetNextItem(item);
                    else if (GetPrevItem(item) != null)
                        newSelectedItem = GetPrevItem(item);
                }
                SelectedUserFunctionArgumentValue = newSelectedItem;
                Items.Remove(item);
                EndUpdate();
                // DeleteItemClick receives the removed value as sender. ItemsChanged then reports
                // the change with the box as sender.
                this.DeleteItemClick?.Invoke(item, EventArgs.Empty);
                this.ItemsChanged?.Invoke(this, EventArgs.Empty);
            }
            else //click at item
            {
                SelectedUserFunctionArgumentValue = item;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            IsDragOverFromDictionary = false;
            isDragging = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Recomputed on every move. The setter repaints only the close-button column, and only
            // when the value flips.
            IsCloseButtonOver = (GetLeftFrameOfCloseButton() < e.X) && (e.X < GetRightFrameOfCloseButton());

            RefreshHotTracking();

            // A drag starts only with the left button held, an item selected, and the cursor
            // outside the drag rectangle around the press point. isDragging prevents repeated
            // starts during one press.
            if (AllowDragItems && !isDragging && e.Button == MouseButtons.Left && IsOutsideDragZone(e.Location) && SelectedItem != null)
            {
                isDragging = true;
                // DoDragDrop blocks until the drop ends. It offers the selected object as data,
                // which OnDragDrop reads back by the StiUserFunctionArgumentValue type.
                DoDragDrop(SelectedItem, System.Windows.Forms.DragDropEffects.Move);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving the control clears close-button hover. RefreshHotTracking then re-reads the
            // cursor position to update the hovered row.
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
            // Drops are ignored while no Designer is assigned.
            if (Designer == null)
                return;

            isDragging = false;
            IsDragOverFromDictionary = false;

            var draggedItem = e.Data.GetData(typeof(StiUserFunctionArgumentValue)) as StiUserFunctionArgumentValue;
            if (draggedItem != null)
            {
                var selectedArg = SelectedUserFunctionArgumentValue;
                // OnDragOver keeps the selection on the row under the cursor, so selectedArg is
                // the drop target. Dropping the row onto itself changes nothing.
                if (draggedItem != selectedArg)
                {
                    BeginUpdate();

                    int targetIndex = selectedArg != null ? Items.IndexOf(selectedArg) : -1;
                    
                    // Holding Ctrl keeps the original in place, so the drop copies instead of
                    // moving. Without Ctrl the original is removed after targetIndex was taken.
                    // With A,B,C, dragging A onto C removes A and inserts at 2, giving B,C,A;
                    // dragging C onto A gives C,A,B.
                    bool isCtrlPressed = (ModifierKeys & Keys.Control) == Keys.Control;

                    if (!isCtrlPressed)
                        Items.Remove(draggedItem);

                    // The inserted entry is the object returned by Clone, not the dragged
                    // instance.
                    var newItem = draggedItem.Clone() as StiUserFunctionArgumentValue;

                    // With nothing selected there is no insertion point, so the dropped argument
                    // is added at the end of the list.
                    if (targetIndex != -1)
                        InsertItem(targetIndex, newItem);
                    else
                    {
                        AddItem(newItem);
                    }

                    // InsertItem and AddItem both raise ItemsChanged. The new entry then becomes
                    // the selection.
                    SelectedUserFunctionArgumentValue = newItem;
                    EndUpdate();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (Designer == null)
                return;

            var draggedItem = e.Data.GetData(typeof(StiUserFunctionArgumentValue)) as StiUserFunctionArgumentValue;
            // Only StiUserFunctionArgumentValue data is accepted. Anything else is refused at entry.
            if (draggedItem != null)
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
            else
                e.Effect = System.Windows.Forms.DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            // Clears the backing field directly, so no repaint comes from the setter; the
            // Invalidate below covers it.
            isDragging = false;
            isDragOverFromDictionary = false;
            Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // During a drag the selection follows the row under the cursor, which gives OnDragDrop
            // its drop target. The cursor position is converted to client coordinates before hit
            // testing.
            var item = GetItemAt(PointToClient(Cursor.Position));
            if (item != null)
                SelectedUserFunctionArgumentValue = item;
        }

        private void ApplyCurrentlySelected()
        {
            // An empty box never claims the current mark, so the box that held it keeps it.
            if (Items.Count == 0) return;

            // Siblings are all StiUserFunctionArgumentValueColumnListBox controls anywhere under
            // Editor. When Editor is null, GetAll returns an empty list and only this box is
            // marked.
            var listBoxes = GetAll(this.Editor, typeof(StiUserFunctionArgumentValueColumnListBox)).Where((c) => c != this).Cast<StiUserFunctionArgumentValueColumnListBox>();
            listBoxes.ToList().ForEach((c) => c.IsCurrentlySelected = false);
            this.IsCurrentlySelected = true;
        }

        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            // Recursively collects descendants whose exact runtime type equals type, so subclasses
            // do not match. Each child's own descendants come before the direct children in the
            // result, and the root control itself is never included.
            if (control == null)
                return new List<Control>();

            IEnumerable<Control> controls = control.Controls.Cast<Control>();
            return controls
                .SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(controls)
                .Where(c => c.GetType() == type);
        }

        bool IsOutsideDragZone(Point location)
        {
            // The drag rectangle is the system drag size centered on the press point. With a 4x4
            // size and a press at (10,10) it covers X and Y from 8 to 11, so moving to (12,10)
            // starts a drag.
            int width = SystemInformation.DragSize.Width;
            int height = SystemInformation.DragSize.Height;

            Rectangle dragZone = new Rectangle(
                dragOrigin.X - (width / 2),
                dragOrigin.Y - (height / 2),
                width,
                height);

            return !dragZone.Contains(location);
        }

        private StiUserFunctionArgumentValue GetNextItem(StiUserFunctionArgumentValue item)
        {
            if (item == null) return null;
            var ind = Items.IndexOf(item);
            // Returns null for the last item and for an item that is not in the list.
            if (ind < 0 || ind >= Items.Count - 1) return null;
            return Items[ind + 1] as StiUserFunctionArgumentValue;
        }

        private StiUserFunctionArgumentValue GetPrevItem(StiUserFunctionArgumentValue item)
        {
            if (item == null) return null;
            var ind = Items.IndexOf(item);
            // Returns null for the first item (index 0) and for an item that is not in the list
            // (index -1).
            if (ind < 1) return null;
            return Items[ind - 1] as StiUserFunctionArgumentValue;
        }

        #region Methods
        /// <summary>
        /// Delete an item.
        /// </summary>
        public void DeleteItem()
        {
            // Uses the same rule as the close button: the next row, or else the previous row,
            // becomes selected. A list that held one item ends with no selection.
            if (SelectedUserFunctionArgumentValue == null) return;
            BeginUpdate();
            StiUserFunctionArgumentValue newSelectedItem = null;
            if (this.GetNextItem(SelectedUserFunctionArgumentValue) != null)
                newSelectedItem = GetNextItem(SelectedUserFunctionArgumentValue);
            else if (GetPrevItem(SelectedUserFunctionArgumentValue) != null)
                newSelectedItem = GetPrevItem(SelectedUserFunctionArgumentValue);
            Items.Remove(SelectedUserFunctionArgumentValue);
            this.SelectedUserFunctionArgumentValue = newSelectedItem;
            EndUpdate();
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clear ListBox.
        /// </summary>
        public void Clear()
        {
            if (SelectedUserFunctionArgumentValue == null) return;
            BeginUpdate();
            // Removes all entries without raising ItemsChanged.
            Items.Clear();
            EndUpdate();
        }

        /// <summary>
        /// Move an item up.
        /// </summary>
        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();
                // IndexOf returns -1 for a null or missing value, so with no selection the move is
                // skipped but ItemsChanged is still raised.
                int index = Items.IndexOf(this.SelectedUserFunctionArgumentValue);
                if (index > 0)
                {
                    StiUserFunctionArgumentValue item = this.SelectedUserFunctionArgumentValue;
                    Items.Remove(item);
                    // Removes the item and reinserts it one slot earlier, then restores the
                    // selection. With A,B,C and C selected, C moves from index 2 to 1, giving
                    // A,C,B.
                    this.InsertItem(index - 1, item);

                    SelectedUserFunctionArgumentValue = item;
                }
                EndUpdate();
                ItemsChanged?.Invoke(this, EventArgs.Empty);
            }
            catch
            { }
        }

        /// <summary>
        /// Move an item down.
        /// </summary>
        public void MoveItemDown()
        {
            try
            {
                if (this.SelectedUserFunctionArgumentValue == null) return;
                BeginUpdate();
                int index = Items.IndexOf(this.SelectedUserFunctionArgumentValue);
                // The last row does nothing; with no selection the method returns above.
                if (index < Items.Count - 1)
                {
                    StiUserFunctionArgumentValue item = this.SelectedUserFunctionArgumentValue;
                    Items.Remove(item);
                    // With A,B,C and A selected, A is removed from index 0 and reinserted at 1,
                    // giving B,A,C.
                    InsertItem(index + 1, item);

                    SelectedUserFunctionArgumentValue = item;
                }
                EndUpdate();
                ItemsChanged?.Invoke(this, EventArgs.Empty);
            }
            catch
            { }
        }

        private void InvalidateCloseButton()
        {
            // The column is CloseButtonWidth wide at the right, inset one pixel at the top, bottom
            // and right. It moves left of the vertical scroll bar when that is visible.
            var rect = new Rectangle(
                this.Width - StiListBoxPainter.CloseButtonWidth - 1, 1,
                StiListBoxPainter.CloseButtonWidth,
                this.Height - 2);
            if (IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;
            Invalidate(rect);
        }

        public int GetItemIndexAt(Point p)
        {
            // The index comes from the current cursor position in client coordinates.
            // IndexFromPoint returns -1 when no row is there.
            var pp = this.PointToClient(Cursor.Position);
            return this.IndexFromPoint(pp);
        }

        public StiUserFunctionArgumentValue GetItemAt(Point p)
        {
            var ind = GetItemIndexAt(p);
            if (ind < 0 || ind >= Items.Count) return null;
            return this.Items[ind] as StiUserFunctionArgumentValue;
        }

        public StiUserFunctionArgumentValue GetItemAtMouse()
        {
            return this.GetItemAt(this.PointToClient(Cursor.Position));
        }

        public List<StiUserFunctionArgumentValue> ToItems()
        {
            // Cast throws if any entry is not a StiUserFunctionArgumentValue.
            return this.Items.Cast<StiUserFunctionArgumentValue>().ToList();
        }

        public StiUserFunctionArgumentValue FirstItem()
        {
            // Returns null when the list is empty, and so does LastItem below.
            return this.Items.Cast<StiUserFunctionArgumentValue>().FirstOrDefault();

        }

        public StiUserFunctionArgumentValue LastItem()
        {
            return this.Items.Cast<StiUserFunctionArgumentValue>().LastOrDefault();
        }

        private void RefreshHotTracking()
        {
            var pp = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(pp);
            // Only rows whose hover state changed are repainted: the old index and the new one.
            // InvalidateItem skips either when it is -1.
            if (hotTrackingIndex == index) return;
            var oldIndex = hotTrackingIndex;
            hotTrackingIndex = index;
            InvalidateItem(oldIndex);
            InvalidateItem(hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Ignores -1 and indexes past the end of the list.
            if (index == -1 || index >= Items.Count) return;
            this.Invalidate(this.GetItemRectangle(index));
        }
        #endregion

        #region Override Methods

        public void InsertItem(int index, StiUserFunctionArgumentValue item)
        {
            // Every insertion or addition through these helpers raises ItemsChanged.
            this.Items.Insert(index, item);
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddItem(StiUserFunctionArgumentValue item)
        {
            this.Items.Add(item);
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SelectFirstItem()
        {
            // Clears the selection when the list is empty, because FirstItem returns null.
            this.SelectedUserFunctionArgumentValue = FirstItem();
        }

        public void SelectLastItem()
        {
            this.SelectedUserFunctionArgumentValue = LastItem();
        }

        private int GetRightFrameOfCloseButton()
        {
            // The right edge of the close-button hit column is the control width, minus the
            // scroll-bar width when a vertical scroll bar shows. With width 200 and a 17-pixel bar
            // it is 183.
            return Width - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        private int GetLeftFrameOfCloseButton()
        {
            // The left edge is CloseButtonWidth further left. With width 200, a 20-pixel button
            // and a 17-pixel bar it is 163, so clicks at X from 164 to 182 hit the button.
            return Width - StiListBoxPainter.CloseButtonWidth - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs when clicked on DeleteItem button on an item.
        /// </summary>
        public event EventHandler DeleteItemClick;

        /// <summary>
        /// Occurs when columns in the ListBox changed.
        /// </summary>
        public event EventHandler ItemsChanged;
        #endregion

        public StiUserFunctionArgumentValueColumnListBox()
        {
            // Enables drops, so the drag handlers above receive events.
            this.AllowDrop = true;
        }
    }
}
