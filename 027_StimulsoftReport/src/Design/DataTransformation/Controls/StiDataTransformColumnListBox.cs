/*
 * Shows the columns of a data transformation as an owner-drawn list whose rows can be edited in
 * place, duplicated, copied, pasted, reordered and deleted. Every row is painted in OnPaint
 * through OnDrawItem, with an icon for its mode and a close button on the row under the mouse.
 * Mouse and keyboard handlers change the Items collection and then notify the owning editor,
 * either at once through ElementsChanged or, after deletes, through a 300 ms timer that raises
 * ElementsChanged and calls Editor.RefreshElementView. Drops from the dictionary control are
 * passed on to the editor through ElementsDragEnter and ElementsDragDrop, while rows dragged
 * inside the list are reordered here. Editor must be assigned before any editing, pasting, moving
 * or dropping happens, since those paths read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.DataTransformation.Controls
{
    [ToolboxItem(false)]
    public sealed class StiDataTransformColumnListBox : ListBox
    {
        #region Helpers

        /// <summary>
        /// True when the rows are taller in total than the control, e.g. 5 rows of 28 px (at 100%
        /// scale) are 140 px, more than a 120 px tall control. It is worked out from the counts
        /// rather than read from the scroll bar.
        /// </summary>
        private bool IsScrollBarVisible => Items.Count * ItemHeight > Height;

        #endregion

        #region Fields
        public event EventHandler ElementsChanged;

        public event EventHandler ElementsDragEnter;

        public event EventHandler ElementsDragDrop;

        public event EventHandler ElementsSelectedChanged;

        /// <summary>
        /// Width of the close-button strip at the right edge, scaled once for the current DPI when
        /// the type is first used.
        /// </summary>
        private static int DefaultCloseButtonWidth = Base.StiScaleUI.I(28);

        /// <summary>
        /// Index of the row under the mouse, or -1 for none; only this row gets the hover colours
        /// and the close button.
        /// </summary>
        private int hotTrackingIndex = -1;

        /// <summary>
        /// The selected index as of the last selection change, kept so that row can be repainted
        /// without highlight when the selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;

        /// <summary>
        /// Name of the column when editing began; OnAfterLabelEdit compares the typed text with it
        /// to skip unchanged edits.
        /// </summary>
        private string labelBeforeEdit;

        /// <summary>
        /// Column whose name is being edited; BeginEdit clears the selection, so this is the only
        /// reference to it until EndEdit restores it.
        /// </summary>
        private StiDataTransformationColumn itemEditing;

        /// <summary>
        /// Where the left button went down; Point.Empty means no drag can start, which OnMouseLeave
        /// and non-left clicks set.
        /// </summary>
        private Point dragOrigin;

        /// <summary>
        /// Set while this list runs DoDragDrop, so a second drag does not start and
        /// ElementsSelectedChanged is not raised while OnDragOver moves the selection.
        /// </summary>
        private bool isDragging;

        /// <summary>
        /// One-shot timer that delays change notification after a delete; restarting it on each
        /// delete groups quick deletes into one notification.
        /// </summary>
        private Timer updateTimer;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataTransformationEditorForm Editor { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        /// <summary>
        /// Setting a new value repaints only the close-button strip, so moving the mouse within the
        /// same zone causes no redraw.
        /// </summary>
        private bool isCloseButtonOver;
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
                    this.InvalidateCloseButton();
                }
            }
        }

        /// <summary>
        /// True while dictionary data is dragged over the list; the border is painted differently
        /// in that state, so a change repaints the whole control.
        /// </summary>
        private bool isDragOverFromDictionary;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsDragOverFromDictionary
        {
            get
            {
                return this.isDragOverFromDictionary;
            }
            set
            {
                if (this.isDragOverFromDictionary != value)
                {
                    this.isDragOverFromDictionary = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected entry is not a column; setting
        /// null, or a column not in the list, gives index -1 and clears the selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataTransformationColumn SelectedDataColumnItem
        {
            get
            {
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count)
                    return null;

                return Items[SelectedIndex] as StiDataTransformationColumn;
            }
            set
            {
                SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }

        /// <summary>
        /// Fixed at 28 scaled pixels; the setter is ignored so neither the designer nor callers can
        /// change the row height that the hit tests and painting depend on.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get
            {
                return StiScaleUI.I(28);
            }
            set
            {
            }
        }

        /// <summary>
        /// Locked to OwnerDrawFixed because each row is drawn by OnDrawItem at the fixed
        /// ItemHeight; assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            get
            {
                return DrawMode.OwnerDrawFixed;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports no border and ignores assignments, because StiListBoxPainter.PaintBorder
        /// draws the frame in OnPaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always false and read-only in effect, so the control keeps the height it is given even
        /// when that cuts a row off.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Repaints the previous and the new selected rows so that only the current one shows the
        /// selection colour. The selection event is held back during drags because OnDragOver
        /// changes the selection to whatever row is under the cursor.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if ((currentSelectedIndex != -1) && (currentSelectedIndex != SelectedIndex))
            {
                this.InvalidateItem(this.currentSelectedIndex);
            }
            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;

            if (this.SelectedDataColumnItem != null && !this.isDragging && !this.IsDragOverFromDictionary)
            {
                this.ElementsSelectedChanged?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Stores the starting text that OnAfterLabelEdit compares against.
        /// </summary>
        internal void OnBeforeLabelEdit(string text)
        {
            this.labelBeforeEdit = text;
        }

        /// <summary>
        /// Does nothing if the text is unchanged. Otherwise the new name, or "Column" when the text
        /// is blank or whitespace, is passed through StiNameCreation.CreateColumnName with the
        /// editor's transformation, and the result becomes both the column name and the new
        /// baseline.
        /// </summary>
        internal void OnAfterLabelEdit(string newText)
        {
            if (this.labelBeforeEdit == newText)
                return;

            this.itemEditing.Name = StiNameCreation.CreateColumnName(this.Editor.Transformation, string.IsNullOrWhiteSpace(newText) ? "Column" : newText);
            this.labelBeforeEdit = this.itemEditing.Name;
            this.ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shortcuts: F2 or Enter edits, Delete removes, Ctrl+D duplicates, Ctrl+C or Ctrl+Insert
        /// copies, Ctrl+V or Shift+Insert pastes, Shift+Up and Shift+Down move the selected row.
        /// The base handler runs first, and each match marks the key handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if ((e.KeyCode == Keys.F2) || (e.KeyCode == Keys.Enter))
            {
                e.Handled = true;
                this.BeginEdit();
            }
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                this.DeleteItem();
            }

            if ((e.KeyCode == Keys.D) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                this.DuplicateItem();
            }

            if ((e.KeyCode == Keys.C) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                this.CopyItemToClipboard();
            }

            if ((e.KeyCode == Keys.Insert) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                this.CopyItemToClipboard();
            }

            if ((e.KeyCode == Keys.V) && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                e.Handled = true;
                this.PasteItemFromClipboard();
            }

            if ((e.KeyCode == Keys.Insert) && ((ModifierKeys & Keys.Shift) == Keys.Shift))
            {
                e.Handled = true;
                this.PasteItemFromClipboard();
            }

            if ((e.KeyCode == Keys.Up) && ((ModifierKeys & Keys.Shift) == Keys.Shift))
            {
                e.Handled = true;
                this.MoveItemUp();
            }

            if ((e.KeyCode == Keys.Down) && ((ModifierKeys & Keys.Shift) == Keys.Shift))
            {
                e.Handled = true;
                this.MoveItemDown();
            }
        }

        /// <summary>
        /// With UserPaint set, the whole control is drawn here: the border first, then either the
        /// drag-and-drop hint text for an empty list or every row.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, this.IsDragOverFromDictionary, false);
            if (Items.Count == 0)
            {
                StiListBoxPainter.PaintLabel(e.Graphics, ClientRectangle, Loc.Get("Dashboard", "DragDropDataFromDictionary"));
            }
            else
            {
                this.OnPaintItems(e.Graphics);
            }
        }

        /// <summary>
        /// The background is left unpainted here because OnPaint fills every row itself, so an
        /// erase pass would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do not paint background
            return;
        }

        /// <summary>
        /// Index -1 is what an empty list reports, so nothing is drawn for it.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if ((e.Index == -1))
            {
                return;
            }

            Graphics g = e.Graphics;
            bool isSelected = SelectedIndex == e.Index;
            bool isMouseOver = e.Index == this.hotTrackingIndex;
            Color baseClr = StiControlPaint.GetItemBackground(isSelected, isMouseOver, Focused);
            Color foreClr = StiControlPaint.GetItemForeground(isSelected, isMouseOver, Focused);

            Rectangle itemBounds = e.Bounds;
            // Shrinks the row by 2 scaled px on each side and 1 on top and bottom so rows stand
            // apart from each other.
            itemBounds.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
            // The first row is moved down one pixel and shortened by one, so its top edge starts
            // one pixel lower than in the other rows.
            if (e.Index == 0)
            {
                itemBounds.Y += 1;
                itemBounds.Height -= 1;
            }

            StiDrawing.FillRectangle(g, baseClr, itemBounds);

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            // Leaves 24 scaled pixels on the left for the mode icon that OnPaintItemImage draws at
            // X = 3.
            itemBounds.X = itemBounds.X + StiScaleUI.I(24);
            itemBounds.Width = itemBounds.Width - StiScaleUI.I(24);
            TextRenderer.DrawText(g, Items[e.Index].ToString(), this.Font, itemBounds, foreClr, flags);
            this.OnPaintItemImage(e, isSelected, isMouseOver);

            // The close button is drawn only on the hovered row; it uses the original bounds, not
            // the shrunk ones.
            if (isMouseOver)
            {
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, this.IsCloseButtonOver);
            }
        }

        /// <summary>
        /// Calls OnDrawItem for every row, visible or not, with each row's rectangle from
        /// GetItemRectangle; the graphics clip limits what actually reaches the screen.
        /// </summary>
        private void OnPaintItems(Graphics g)
        {
            for (int index = 0; index < Items.Count; index++)
            {
                Rectangle itemRect = GetItemRectangle(index);
                OnDrawItem(new DrawItemEventArgs(g, Font, itemRect, index, DrawItemState.Default));
            }
        }

        /// <summary>
        /// The icon is placed from the left edge of the control, 3 scaled px in, and centred
        /// vertically in the row. It is disposed right after drawing, so each paint gets a new
        /// image from GetImage.
        /// </summary>
        private void OnPaintItemImage(DrawItemEventArgs e, bool isSelected, bool isMouseOver)
        {
            Graphics g = e.Graphics;

            Rectangle itemRect = new Rectangle(0, e.Bounds.Y, Width, e.Bounds.Height);
            Image image = GetImage(Items[e.Index] as StiDataTransformationColumn, isSelected, isMouseOver);
            if (image == null)
                return;

            Rectangle r = new Rectangle(itemRect.X + StiScaleUI.I3, itemRect.Y + (itemRect.Height - image.Height) / 2, image.Width, image.Height);
            g.DrawImage(image, r);
            image.Dispose();
        }
        #endregion

        #region Methods.event
        /// <summary>
        /// Double-click edits the name, but not when it happens over the close button, where the
        /// first click has already removed a row.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            
            if (this.SelectedDataColumnItem == null)
                return;

            if (this.IsCloseButtonOver)
                return;

            this.BeginEdit();
        }

        /// <summary>
        /// A click in the close zone removes the row under the cursor. If that row was selected,
        /// the selection moves to the next row, or to the previous one when it was last; if another
        /// row was selected, the selection is cleared. Notification is left to the timer. Any other
        /// click on a row selects it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            dragOrigin = e.Button == MouseButtons.Left ? e.Location : Point.Empty;

            // Clicks below the last row hit no item and change nothing.
            var item = GetItemAt(e.Location);
            if (item == null)
                return;

            var closeZone = this.GetCloseZoneRect();
            if ((closeZone.Left < e.X) && (e.X < closeZone.Right))
            {
                this.BeginUpdate();

                var selectedItem = (StiDataTransformationColumn)null;
                if (this.SelectedDataColumnItem == item)
                {
                    if (this.NextItem(item) != null)
                    {
                        selectedItem = this.NextItem(item);
                    }
                    else if (this.PrevItem(item) != null)
                    {
                        selectedItem = this.PrevItem(item);
                    }
                }

                this.SelectedDataColumnItem = selectedItem;
                this.Items.Remove(item);

                this.EndUpdate();
                updateTimer.Stop();
                updateTimer.Start();
                return;
            }

            this.SelectedDataColumnItem = item;
        }

        /// <summary>
        /// Releasing the button ends any drag state, so a drag cancelled outside the control does
        /// not keep selection events suppressed.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.IsDragOverFromDictionary = false;
            this.isDragging = false;
        }

        /// <summary>
        /// Updates the close-button hover state and the hot row on every move. A drag of the
        /// selected row starts once the left button has carried the pointer outside the system drag
        /// rectangle around dragOrigin.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var closeZone = this.GetCloseZoneRect();
            this.IsCloseButtonOver = (closeZone.Left < e.X) && (e.X < closeZone.Right);
            this.RefreshHotTracking();

            if (this.AllowDragItems && !this.isDragging && (e.Button == MouseButtons.Left) && IsOutsideDragZone(e.Location) && SelectedItem != null)
            {
                this.isDragging = true;
                DoDragDrop(SelectedItem, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Clearing dragOrigin here means a drag cannot start on a later move that comes back in
        /// with the button held.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            
            this.IsCloseButtonOver = false;
            this.dragOrigin = Point.Empty;
            this.RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.RefreshHotTracking();
        }

        /// <summary>
        /// Dictionary data raises ElementsDragDrop and goes no further. For a row dragged inside
        /// the list, the row is put at the index of the selected row, which OnDragOver keeps on the
        /// row under the cursor. For example, with [A,B,C,D], dropping D on B gives index 1, and
        /// removing then inserting D gives [A,D,B,C].
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            this.isDragging = false;
            this.IsDragOverFromDictionary = false;

            var sourceControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (sourceControl != null && this.Editor.IsDragDropAllowed(this.Editor.Designer))
            {
                this.ElementsDragDrop?.Invoke(this, EventArgs.Empty);
                return;
            }

            var item = e.Data.GetData(typeof(StiDataTransformationColumn)) as StiDataTransformationColumn;
            if (item != null)
            {
                var selectedItem = this.SelectedDataColumnItem;
                if (item != selectedItem)
                {
                    this.BeginUpdate();

                    // The index is read before the dragged row is removed. With no selection the
                    // list is replaced by the dropped row alone.
                    int i = selectedItem != null ? Items.IndexOf(selectedItem) : -1;

                    this.Items.Remove(item);
                    if (i != -1)
                        this.Items.Insert(i, item);
                    else
                    {
                        this.Items.Clear();
                        this.Items.Add(item);
                    }

                    this.SelectedDataColumnItem = item;
                    this.EndUpdate();
                    this.ElementsChanged?.Invoke(this, e);
                }
            }
        }

        /// <summary>
        /// The Move effect is accepted for dictionary data, but only when the editor allows
        /// drag-and-drop for its designer, and for a column being dragged; anything else is refused
        /// with None.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var sourceControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (sourceControl != null && this.Editor.IsDragDropAllowed(this.Editor.Designer))
            {
                e.Effect = DragDropEffects.Move;
                this.ElementsDragEnter?.Invoke(this, EventArgs.Empty);
                this.IsDragOverFromDictionary = true;
                return;
            }

            var item = e.Data.GetData(typeof(StiDataTransformationColumn)) as StiDataTransformationColumn;
            if (item != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The field is set directly, skipping the property, and the control is repainted in full
        /// right after.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.isDragging = false;
            this.isDragOverFromDictionary = false;
            this.Invalidate();
        }

        /// <summary>
        /// Makes the row under the cursor the selected row while dragging, which gives OnDragDrop
        /// its target and shows the user where the row will land.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            var item = this.GetItemAt(this.PointToClient(Cursor.Position));
            if (item != null)
            {
                this.SelectedDataColumnItem = item;
            }
        }

        /// <summary>
        /// Stops the timer first so the tick fires only once for each Start, then tells listeners
        /// and the editor view about the deletes.
        /// </summary>
        private void UpdateTimerTick(object sender, EventArgs e)
        {
            updateTimer.Stop();
            ElementsChanged?.Invoke(this, EventArgs.Empty);
            Editor.RefreshElementView();
        }

        /// <summary>
        /// Runs the drop handling for a drag received by another control, with the same rules as a
        /// drop on this list.
        /// </summary>
        public void InvokeDragDrop(DragEventArgs e)
        {
            this.OnDragDrop(e);
        }

        /// <summary>
        /// Walks the control tree depth-first, descendants before direct children, and keeps only
        /// controls whose runtime type is exactly the given type; subclasses are left out.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();
            return controls.SelectMany(ctrl => GetAll(ctrl, type)).Concat(controls).Where(c => c.GetType() == type);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The strip covers the full height, 1 px in from top and bottom. With Width 300 it spans x
        /// 272 to 299; when the scroll bar shows (say 17 px wide) both edges move left by that
        /// width, to 255 to 282. The hit tests use only its horizontal extent.
        /// </summary>
        private Rectangle GetCloseZoneRect()
        {
            int l = Width - DefaultCloseButtonWidth;
            int r = Width;

            if (this.IsScrollBarVisible)
            {
                l -= SystemInformation.VerticalScrollBarWidth;
                r -= SystemInformation.VerticalScrollBarWidth;
            }

            // Return the close button's bounds
            return new Rectangle(l, 1, r - l - 1, Height - 2);
        }

        /// <summary>
        /// If no button-down point is recorded, there is no drag. Otherwise the test uses a
        /// rectangle of SystemInformation.DragSize centred on the origin; with a 4 by 4 size and
        /// origin (100,50) the pointer must leave x 98 to 101 or y 48 to 51.
        /// </summary>
        private bool IsOutsideDragZone(Point location)
        {
            if (dragOrigin.IsEmpty)
                return false;

            var dragMargin = SystemInformation.DragSize;
            var dragZone = new Rectangle(dragOrigin.X - dragMargin.Width / 2, dragOrigin.Y - dragMargin.Height / 2, dragMargin.Width, dragMargin.Height);
            return !dragZone.Contains(location);
        }

        /// <summary>
        /// The plain Measure or Dimension action icons are used unless the control has focus and
        /// the row is selected or hovered; in that case the "Meters.White" image for the column's
        /// mode is loaded by name.
        /// </summary>
        private Image GetImage(StiDataTransformationColumn item, bool isSelected, bool isMouseOver)
        {
            if (item == null)
                return null;

            bool isHighlight = Focused && (isSelected || isMouseOver);
            if (!isHighlight)
            {
                if (item.Mode != StiDataTransformationMode.Dimension)
                    return StiReportDesignImages.Actions.Measure(Base.StiImageSize.Small, false);

                return StiReportDesignImages.Actions.Dimension(Base.StiImageSize.Small, false);
            }

            string highlight = isSelected || isMouseOver ? "White" : "";
            return StiReportDesignImages.GetImage("Meters." + highlight + GetImageKey(item), Base.StiImageSize.Small, false);
        }

        /// <summary>
        /// Any mode other than Measure maps to the Dimension image key.
        /// </summary>
        private string GetImageKey(StiDataTransformationColumn column)
        {
            if (column.Mode == StiDataTransformationMode.Measure)
                return "Measure";

            return "Dimension";
        }

        /// <summary>
        /// Edits the selected column's name in a text box laid over its row. The box avoids the
        /// close strip, is inset 3 scaled px, and starts 24 px further in past the icon; its width
        /// is reduced by 34 px. The selection is cleared while editing and put back when the box
        /// loses focus.
        /// </summary>
        public void BeginEdit()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            this.itemEditing = this.SelectedDataColumnItem;
            this.SelectedDataColumnItem = null;

            Rectangle r = this.GetItemRectangle(this.Items.IndexOf(this.itemEditing));
            r.Width = this.Width - this.GetCloseZoneRect().Width;
            r.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);

            r.X = r.X + StiScaleUI.I(24);
            r.Width = r.Width - StiScaleUI.I(34);

            this.OnBeforeLabelEdit(this.itemEditing.Name);

            var textBox = new StiDataTransformColumnTextBox()
            {
                Text = this.itemEditing.Name,
                Left = r.X,
                Width = r.Width,
                Height = r.Height,
            };
            textBox.Top = r.Y + (r.Height - textBox.Height) / 2;
            // Leaving the box commits the text, removes the box and reselects the edited column;
            // the rename and ElementsChanged happen only on Leave.
            textBox.Leave += (sender, e) =>
            {
                this.OnAfterLabelEdit(textBox.Text);
                this.Controls.Remove(textBox);
                this.EndEdit();
            };
            this.Controls.Add(textBox);
            textBox.Select(0, 0);
            textBox.Focus();
        }

        internal void EndEdit()
        {
            this.SelectedDataColumnItem = this.itemEditing;
        }

        /// <summary>
        /// Clones the selected column and inserts the clone just after it, renamed and keyed anew,
        /// then notifies listeners and the editor view at once.
        /// </summary>
        public void DuplicateItem()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            this.BeginUpdate();

            var dublicateItem = this.SelectedDataColumnItem.Clone() as StiDataTransformationColumn;
            this.InsertItem(dublicateItem);

            this.EndUpdate();
            this.ElementsChanged?.Invoke(this, EventArgs.Empty);
            this.Editor.RefreshElementView();
        }

        /// <summary>
        /// Gives the column a unique name and a new key. Each action, filter and sort rule bound to
        /// the column's old key is then cloned with the new key, so the copy carries the same
        /// rules. The column goes just after the selected row, or at the end when none is selected,
        /// and becomes the selection.
        /// </summary>
        private void InsertItem(StiDataTransformationColumn item)
        {
            string prevKey = item.Key;
            item.Name = StiNameCreation.CreateColumnName(this.Editor.Transformation, item.Name);
            item.Key = StiKeyHelper.GenerateKey();

            if (this.Editor.Transformation.Actions?.Count > 0)
            {
                // ToList takes a snapshot before the clones are added to the same collection,
                // because adding to a collection while enumerating it throws.
                var actions = this.Editor.Transformation.Actions.Where(a => a.Key == prevKey).ToList();
                foreach (var action in actions)
                {
                    var clone = action.Clone() as StiDataActionRule;
                    clone.Key = item.Key;
                    this.Editor.Transformation.Actions.Add(clone);
                }
            }

            if (this.Editor.Transformation.Filters?.Count > 0)
            {
                var filters = this.Editor.Transformation.Filters.Where(f => f.Key == prevKey).ToList();
                foreach (var action in filters)
                {
                    var clone = action.Clone() as StiDataFilterRule;
                    clone.Key = item.Key;
                    this.Editor.Transformation.Filters.Add(clone);
                }
            }

            if (this.Editor.Transformation.Sorts?.Count > 0)
            {
                var sorts = this.Editor.Transformation.Sorts.Where(s => s.Key == prevKey).ToList();
                foreach (var action in sorts)
                {
                    var clone = action.Clone() as StiDataSortRule;
                    clone.Key = item.Key;
                    this.Editor.Transformation.Sorts.Add(clone);
                }
            }

            // Read before the new item is inserted, so k is still the original selected row.
            int k = this.SelectedDataColumnItem != null ? this.Items.IndexOf(this.SelectedDataColumnItem) : -1;

            if (k != -1)
            {
                this.Items.Insert(k + 1, item);
            }
            else
            {
                this.Items.Add(item);
            }

            this.SelectedDataColumnItem = item;
        }

        /// <summary>
        /// Removes the selected row and selects its neighbour, the next one when it exists and the
        /// previous one otherwise. Notification waits for the debounce timer.
        /// </summary>
        public void DeleteItem()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            this.BeginUpdate();
            var selectedItem = (StiDataTransformationColumn)null;

            if (this.NextItem(this.SelectedDataColumnItem) != null)
            {
                selectedItem = this.NextItem(this.SelectedDataColumnItem);
            }
            else if (this.PrevItem(this.SelectedDataColumnItem) != null)
            {
                selectedItem = this.PrevItem(this.SelectedDataColumnItem);
            }

            this.Items.Remove(this.SelectedDataColumnItem);
            this.SelectedDataColumnItem = selectedItem;
            this.EndUpdate();

            updateTimer.Stop();
            updateTimer.Start();
        }

        /// <summary>
        /// Empties the list only when a row is selected; otherwise it does nothing. Notification
        /// goes through the timer as with deletes.
        /// </summary>
        public void Clear()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            this.BeginUpdate();
            this.Items.Clear();
            this.EndUpdate();

            updateTimer.Stop();
            updateTimer.Start();
        }

        /// <summary>
        /// The column is copied as the JSON text of its report-mode serialisation;
        /// PasteItemFromClipboard reads back the same format.
        /// </summary>
        public void CopyItemToClipboard()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            var listString = this.SelectedDataColumnItem.SaveToJsonObject(StiJsonSaveMode.Report).ToString();
            Clipboard.SetText(listString);
        }

        /// <summary>
        /// Any failure, such as clipboard text that is not JSON, is caught and ignored: nothing is
        /// inserted and no notification is raised. The inner finally still ends the update so the
        /// list redraws.
        /// </summary>
        public void PasteItemFromClipboard()
        {
            try
            {
                this.BeginUpdate();

                try
                {
                    var data = Clipboard.GetText();
                    var item = new StiDataTransformationColumn();
                    item.LoadFromJsonObject(JObject.Parse(data));
                    this.InsertItem(item);
                }
                finally
                {
                    this.EndUpdate();
                }
                this.ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch { }
        }

        /// <summary>
        /// LockRefresh is set on the editor while the row moves and cleared before the
        /// notifications. k is -1 with no selection and 0 for the first row, so neither moves.
        /// Example: [A,B,C] with C selected gives k = 2 and ends as [A,C,B].
        /// </summary>
        public void MoveItemUp()
        {
            try
            {
                this.BeginUpdate();
                this.Editor.LockRefresh = true;

                int k = this.Items.IndexOf(this.SelectedDataColumnItem);

                if (k > 0)
                {
                    var item = this.SelectedDataColumnItem;
                    this.Items.Remove(item);
                    this.Items.Insert(k - 1, item);
                    this.SelectedDataColumnItem = item;
                }

                this.Editor.LockRefresh = false;
                this.EndUpdate();
                this.ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of MoveItemUp: with [A,B,C] and A selected, k = 0 and A is reinserted at 1,
        /// giving [B,A,C]. Listeners are notified even when nothing moved.
        /// </summary>
        public void MoveItemDown()
        {
            try
            {
                this.BeginUpdate();
                this.Editor.LockRefresh = true;

                int k = this.Items.IndexOf(this.SelectedDataColumnItem);

                // The last row cannot move down, and nothing moves when no row is selected.
                if (k >= 0 && k < (this.Items.Count - 1))
                {
                    var item = this.SelectedDataColumnItem;
                    this.Items.Remove(item);
                    this.Items.Insert(k + 1, item);
                    this.SelectedDataColumnItem = item;
                }

                this.Editor.LockRefresh = false;
                this.EndUpdate();
                this.ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch
            {
            }
        }

        private void InvalidateCloseButton()
        {
            this.Invalidate(this.GetCloseZoneRect());
        }

        /// <summary>
        /// The index comes from the current cursor position converted to client coordinates;
        /// IndexFromPoint gives -1 when no row is there.
        /// </summary>
        public int GetItemIndexAt(Point p)
        {
            var clientPoint = this.PointToClient(Cursor.Position);
            return IndexFromPoint(clientPoint);
        }

        /// <summary>
        /// Returns null for any index outside the list, such as the -1 for empty space below the
        /// last row.
        /// </summary>
        public StiDataTransformationColumn GetItemAt(Point p)
        {
            int index = GetItemIndexAt(p);
            if (index < 0 || index >= Items.Count)
                return null;

            return Items[index] as StiDataTransformationColumn;
        }

        public StiDataTransformationColumn GetItemAtMouse()
        {
            return GetItemAt(this.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Cast throws if any entry is not a StiDataTransformationColumn, so the list must hold
        /// only columns.
        /// </summary>
        public List<StiDataTransformationColumn> ToItems()
        {
            return this.Items.Cast<StiDataTransformationColumn>().ToList();
        }

        public void RefreshSelectedImage()
        {
            if (this.SelectedDataColumnItem == null)
                return;

            InvalidateItem(Items.IndexOf(SelectedItem));
        }

        public StiDataTransformationColumn FirstItem()
        {
            return this.Items.Cast<StiDataTransformationColumn>().FirstOrDefault();
        }

        public StiDataTransformationColumn LastItem()
        {
            return this.Items.Cast<StiDataTransformationColumn>().LastOrDefault();
        }

        /// <summary>
        /// Returns null for the first row and for a column not in the list, since IndexOf gives -1
        /// for the latter.
        /// </summary>
        public StiDataTransformationColumn PrevItem(StiDataTransformationColumn item)
        {
            int index = Items.IndexOf(item);
            if (index < 1)
                return null;

            return Items[index - 1] as StiDataTransformationColumn;
        }

        /// <summary>
        /// Returns null for the last row and for a column not in the list.
        /// </summary>
        public StiDataTransformationColumn NextItem(StiDataTransformationColumn item)
        {
            int index = Items.IndexOf(item);
            if (index < 0 || index >= Items.Count - 1)
                return null;

            return Items[index + 1] as StiDataTransformationColumn;
        }

        /// <summary>
        /// Repaints only the row that lost hover and the row that gained it, and nothing when the
        /// hovered row has not changed.
        /// </summary>
        private void RefreshHotTracking()
        {
            var clientPoint = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(clientPoint);
            if (this.hotTrackingIndex == index)
            {
                return;
            }

            var prevHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;
            this.InvalidateItem(prevHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        /// <summary>
        /// Ignores -1 and indexes past the end, so callers can pass "no row" or a stale index after
        /// removals.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if ((index == -1) || (index >= Items.Count))
            {
                return;
            }
            this.Invalidate(this.GetItemRectangle(index));
        }

        public void SelectFirstItem()
        {
            this.SelectedDataColumnItem = this.FirstItem();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Double buffering and all-in-WM_PAINT drawing work with the background override to avoid
        /// flicker; ResizeRedraw repaints on resize so the close strip follows the right edge. The
        /// base properties are set directly because the overrides here ignore assignments. The
        /// timer is created stopped and is started only by deletes.
        /// </summary>
        public StiDataTransformColumnListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);

            base.BorderStyle = BorderStyle.None;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;
            this.AllowDrop = true;

            updateTimer = new Timer();
            updateTimer.Interval = 300;
            updateTimer.Tick += UpdateTimerTick;
        }
        #endregion
    }
}
