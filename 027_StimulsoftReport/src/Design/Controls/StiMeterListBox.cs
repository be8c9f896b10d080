/*
 * An owner-drawn list box that holds meter items. In practice it shows one item, because every
 * drop clears it before adding. A dictionary column or an item dragged from another such box
 * replaces its contents. Clicking the right-hand close strip of a row empties it. F2, Enter or a
 * double-click opens an in-place rename through a borderless StiMeterTextBox child. Selecting or
 * focusing a non-empty box marks it as the active one and clears that flag on the other
 * StiMeterListBox instances on the same form. ElementsChanged is raised after a clear, a drop, or
 * a rename that changed the text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public sealed class StiMeterListBox : ListBox
    {
        #region Variables
        /// <summary>
        /// Index of the row under the cursor, or -1 when none; RefreshHotTracking keeps it current,
        /// and OnDrawItem uses it for the hover colours and to decide where the close button is
        /// drawn.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Last selected index seen by OnSelectedIndexChanged, kept so the previously selected row
        /// can be repainted after the selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;
        /// <summary>
        /// Text captured when editing starts; OnAfterLabelEdit compares against it to decide
        /// whether anything changed.
        /// </summary>
        private string labelBeforeEdit;
        /// <summary>
        /// Item being renamed; the selection is cleared while editing and EndEdit restores it from
        /// this field.
        /// </summary>
        private StiMeterItem itemEditing;
        /// <summary>
        /// Mouse-down point, used as the centre of the drag zone in IsOutsideDragZone.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set when DoDragDrop starts, so that further mouse moves do not start a second drag;
        /// mouse up, drop and drag leave clear it.
        /// </summary>
        private bool isDragging;
        private bool isCurrentlySelected;
        private bool isCloseButtonOver;
        private bool isDragOverFromDictionary;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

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
                // Repaints only when the value actually changes, so repeated assignments from
                // mouse events cost nothing.
                if (isCurrentlySelected != value)
                {
                    isCurrentlySelected = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsCloseButtonOver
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
                    // Only the close-button strip is repainted, not the whole control.
                    InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsDragOverFromDictionary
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
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiMeterItem SelectedMeterItem
        {
            get
            {
                // Returns null for no selection, for an out-of-range index, or for an entry that
                // is not a StiMeterItem.
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count)
                    return null;

                return Items[SelectedIndex] as StiMeterItem;
            }
            set
            {
                // An item that is not in the list gives IndexOf -1, which clears the selection
                // just as null does.
                SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }

        /// <summary>
        /// Row height is fixed at 32 units scaled by StiScaleUI, and the empty setter ignores any
        /// other value; OwnerDrawFixed gives every row this height. BorderStyle and IntegralHeight
        /// below also always report a fixed value and ignore writes, so the constructor sets them
        /// on base.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get
            {
                return StiScaleUI.I(32);
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            get
            {
                return DrawMode.OwnerDrawFixed;
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get
            {
                return false;
            }
            set { }
        }
        #endregion

        /// <summary>
        /// Owner drawing paints the selection, so both rows must be invalidated. For example, when
        /// the selection moves from 0 to 2, row 0 is invalidated before the base event fires and
        /// row 2 after it, and currentSelectedIndex becomes 2. ApplyCurrentlySelected then makes
        /// this box the active one.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (currentSelectedIndex != -1 && currentSelectedIndex != this.SelectedIndex)
                InvalidateItem(currentSelectedIndex);

            base.OnSelectedIndexChanged(e);

            InvalidateItem(this.SelectedIndex);

            currentSelectedIndex = this.SelectedIndex;

            this.ApplyCurrentlySelected();
        }

        internal void OnBeforeLabelEdit(string text)
        {
            labelBeforeEdit = text;
        }

        internal void OnAfterLabelEdit(string newText)
        {
            // Identical text is a no-op; ElementsChanged fires only when the edited text differs
            // from the captured text.
            if (labelBeforeEdit == newText)
                return;

            this.ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // F2 or Enter opens the rename editor; Handled stops further processing of the key.
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                BeginEdit();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.ApplyCurrentlySelected();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // UserPaint is set, so the whole control is drawn here. The border is highlighted
            // while a dictionary drag is over the box, a drag-and-drop hint is shown when the list
            // is empty, and the rows are painted on top.
            StiListBoxPainter.PaintBorder(
                e.Graphics,
                this.ClientRectangle,
                this.Items.Count,
                this.IsDragOverFromDictionary,
                false);

            if (this.Items.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Loc.Get("Dashboard", "DragDropDataFromDictionary"));

            this.OnPaintItems(e.Graphics);
        }

        /// <summary>
        /// Left empty so the base class never erases the background; all drawing happens in
        /// OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //blocked
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1) return;

            var g = e.Graphics;
            // Selection and hover come from SelectedIndex and hotTrackingIndex rather than from
            // e.State, so the Default state passed by OnPaintItems still renders correctly.
            var isSelected = (this.SelectedIndex == e.Index);
            var hot = (e.Index == hotTrackingIndex);

            var backColor = StiControlPaint.GetItemBackground(isSelected, hot, IsCurrentlySelected);
            var foreColor = StiControlPaint.GetItemForeground(isSelected, hot, IsCurrentlySelected);

            var destRect = e.Bounds;
            // The fill is inset by I2 horizontally and I1 vertically inside the row bounds.
            destRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            if (e.Index == 0)
            {
                // The first row starts one pixel lower and is one pixel shorter than the other
                // rows.
                destRect.Y += 1;
                destRect.Height -= 1;
            }

            StiDrawing.FillRectangle(g, backColor, destRect);
            var flags = TextFormatFlags.VerticalCenter |
                        TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            TextRenderer.DrawText(g, this.Items[e.Index].ToString(), this.Font, destRect, foreColor, flags);

            // The close button is drawn only on the hovered row, using the uninset row bounds.
            if (hot)
            {
                StiListBoxPainter.PaintCloseButton(
                    e.Graphics,
                    e.Bounds,
                    e.Index == 0,
                    IsCloseButtonOver);
            }
        }

        private void OnPaintItems(Graphics g)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                var destRect = GetItemRectangle(i);
                // Every row is drawn through OnDrawItem with DrawItemState.Default.
                OnDrawItem(new DrawItemEventArgs(g, this.Font, destRect, i, DrawItemState.Default));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A double-click over the close strip does not open the editor.
            if (SelectedMeterItem == null || this.IsCloseButtonOver)
                return;

            BeginEdit();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The origin is recorded before any early return, so a drag measured from this point
            // can start even from a press outside the rows.
            this.dragOrigin = e.Location;
            var item = GetItemAt(e.Location);
            if (item == null) return;

            // A press inside the rightmost DefaultCloseButtonWidth pixels of any row clears all
            // items, not only that row. For example, with Width 200 and a 32-pixel strip, e.X from
            // 169 to 199 clears the list; any other row press selects the row.
            if (Width - DefaultCloseButtonWidth < e.X && Width > e.X)
            {
                this.Items.Clear();
                this.ElementsChanged?.Invoke(this, e);
                return;
            }
            SelectedMeterItem = item;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            IsDragOverFromDictionary = false;
            isDragging = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The flag covers the whole right strip at any height; the button itself is only drawn
            // on the hot row.
            this.IsCloseButtonOver = this.Width - DefaultCloseButtonWidth < e.X && e.X < this.Width;
            this.RefreshHotTracking();

            // A drag starts only with the left button held, drag items allowed, no drag already
            // running, a selection present and the pointer outside the system drag zone.
            // DoDragDrop does not return until the drop ends, and it carries the selected
            // StiMeterItem as data.
            if (this.AllowDragItems && !this.isDragging && e.Button == MouseButtons.Left && this.IsOutsideDragZone(e.Location) && this.SelectedItem != null)
            {
                this.isDragging = true;
                this.DoDragDrop(this.SelectedItem, DragDropEffects.Move);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsCloseButtonOver = false;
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
            this.isDragging = false;
            IsDragOverFromDictionary = false;

            // A dictionary drag carries its column reference in StiDesignerDragDrop.DragText
            // wrapped in braces; for example "{Orders.Amount}" is stripped to "Orders.Amount" and
            // resolved in Designer.Report.Dictionary. If no column resolves, the method falls
            // through to the item-drop check.
            var tvData = e.Data.GetData(typeof(StiDictionaryControl));
            if (tvData != null && StiDesignerDragDrop.DragText != null && StiDesignerDragDrop.DragText.StartsWith("{") && StiDesignerDragDrop.DragText.EndsWith("}"))
            {
                var columnName = StiDesignerDragDrop.DragText.Substring(1, StiDesignerDragDrop.DragText.Length - 2);
                var column = StiDataColumn.GetDataColumnFromColumnName(this.Designer.Report.Dictionary, columnName, true);
                if (column != null)
                {
                    var item = new StiMeterItem(columnName);
                    this.Items.Clear();
                    this.AddItem(item);
                    this.ElementsChanged?.Invoke(this, e);
                    return;
                }
            }

            // OnDragOver keeps the selection on the hovered row, so dropping an item onto its own
            // row is a no-op; any other item replaces this list's contents and becomes selected.
            if (e.Data.GetData(typeof(StiMeterItem)) is StiMeterItem itemFromList)
            {
                var sourceItem = this.SelectedMeterItem;
                if (itemFromList != sourceItem)
                {
                    this.BeginUpdate();
                    var targetIndex = sourceItem != null ? this.Items.IndexOf(sourceItem) : -1;

                    // List was set by AddItem, so the item is first removed from whichever box
                    // owned it.
                    var sourceListBox = itemFromList.List;
                    sourceListBox.Items.Remove(itemFromList);

                    this.Items.Clear();
                    this.AddItem(itemFromList);

                    this.SelectedMeterItem = itemFromList;
                    this.EndUpdate();

                    this.ElementsChanged?.Invoke(this, e);
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var tvData = e.Data.GetData(typeof(StiDictionaryControl));
            // Dictionary drags are accepted only when the helper reports a data column or table
            // element. Items from another list highlight the border, items from this list are
            // accepted without a highlight, and anything else is refused.
            if (tvData != null && StiDragDropColumnHelper.IsDataColumnOrTableElementDragged(this.Designer))
            {
                e.Effect = DragDropEffects.Move;
                this.IsDragOverFromDictionary = true;
            }
            else if (e.Data.GetData(typeof(StiMeterItem)) is StiMeterItem item && item.List != this)
            {
                e.Effect = DragDropEffects.Move;
                this.IsDragOverFromDictionary = true;
            }
            else if (e.Data.GetData(typeof(StiMeterItem)) is StiMeterItem)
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
            isDragging = false;
            // The field is written directly, bypassing the property's repaint, so Invalidate is
            // called explicitly.
            isDragOverFromDictionary = false;
            this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Tracking the hovered row as the selection is what OnDragDrop compares against.
            var item = GetItemAt(this.PointToClient(Cursor.Position));
            if (item != null)
            {
                 this.SelectedMeterItem = item;
            }
        }

        /// <summary>
        /// Static, so it is evaluated once with the UI scale in effect when the class is first used
        /// and is shared by every instance.
        /// </summary>
        private static int DefaultCloseButtonWidth = StiScaleUI.I(32);

        /// <summary>
        /// An empty box never becomes the active one. A box not yet on a form searches only
        /// itself.
        /// </summary>
        private void ApplyCurrentlySelected()
        {
            if (this.Items.Count == 0)
                return;

            // All StiMeterListBox controls anywhere in the form's tree, except this one, have
            // their flag cleared before this one is set.
            var controls = GetAll(this.FindForm() ?? (Control)this, typeof(StiMeterListBox)).Where(c => c != this);
            controls.Cast<StiMeterListBox>().ToList().ForEach(c => c.IsCurrentlySelected = false);

            this.IsCurrentlySelected = true;
        }

        /// <summary>
        /// Recursive search that yields the descendants of each child before the direct children,
        /// matching the exact type only, so subclasses are skipped. The root control itself is
        /// never included, and the sequence is evaluated lazily.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();
            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                                      .Concat(controls)
                                      .Where(c => c.GetType() == type);
        }

        private bool IsOutsideDragZone(Point location)
        {
            var dragSize = SystemInformation.DragSize;
            // A rectangle of SystemInformation.DragSize centred on dragOrigin. With a 4x4 size and
            // an origin of (100,50), it covers X 98–101 and Y 48–51, so a move to (102,50) counts
            // as outside.
            var dragZoneRectangle = new Rectangle(
                this.dragOrigin.X - dragSize.Width / 2,
                this.dragOrigin.Y - dragSize.Height / 2,
                dragSize.Width,
                dragSize.Height);

            return !dragZoneRectangle.Contains(location);
        }

        public void BeginEdit()
        {
            if (this.SelectedMeterItem == null)
                return;

            this.itemEditing = this.SelectedMeterItem;
            this.SelectedMeterItem = null;

            // At scale 1 with a 200-wide row at X 0, the inset of 3 gives X 3 and width 194. The
            // editor then starts at X 29 and is 194-30-32 = 132 wide, stopping before the close
            // strip.
            var labelBounds = this.GetItemRectangle(this.Items.IndexOf(itemEditing));
            labelBounds.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);

            labelBounds.X += StiScaleUI.I(26);
            labelBounds.Width -= StiScaleUI.I(30) + DefaultCloseButtonWidth;

            this.OnBeforeLabelEdit(itemEditing.Text);

            var textBox = new StiMeterTextBox
            {
                Text = itemEditing.Text,
                Left = labelBounds.X,
                Width = labelBounds.Width,
                Height = labelBounds.Height
            };

            // Centred with the text box's own height, which may differ from the height requested
            // above.
            textBox.Top = labelBounds.Y + (labelBounds.Height - textBox.Height) / 2;

            // Losing focus commits the edit, removes the editor and restores the selection; Enter
            // and Escape are handled separately in StiMeterTextBox.
            textBox.Leave += (_, __) =>
            {
                this.OnAfterLabelEdit(textBox.Text);
                this.Controls.Remove(textBox);
                this.EndEdit();
            };

            this.Controls.Add(textBox);

            // The box is added to Controls before focusing, because a control needs a parent to
            // take focus; Select(0,0) leaves the caret at the start with no text selected.
            textBox.Select(0, 0);
            textBox.Focus();
        }

        internal void EndEdit()
        {
            // The selection is restored to the edited item; itemEditing keeps its reference
            // afterwards.
            this.SelectedMeterItem = this.itemEditing;
        }

        void InvalidateCloseButton()
        {
            // Invalidates the right strip, one pixel in from the top and bottom edges.
            this.Invalidate(new Rectangle()
            {
                Location = new Point(this.Width - DefaultCloseButtonWidth - 1, 1),
                Size = new Size(DefaultCloseButtonWidth, this.Height - 2)
            });
        }

        public int GetItemIndexAt(Point p)
        {
            // Reads Cursor.Position converted to client coordinates; IndexFromPoint returns -1
            // when no row is there.
            var pt = this.PointToClient(Cursor.Position);
            return this.IndexFromPoint(pt);
        }

        public StiMeterItem GetItemAt(Point p)
        {
            var index = GetItemIndexAt(p);

            // Returns null for no row or for an entry that is not a StiMeterItem.
            if (index < 0 || index >= this.Items.Count)
                return null;

            return this.Items[index] as StiMeterItem;
        }

        void RefreshHotTracking()
        {
            var pt = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(pt);

            // Nothing is repainted while the cursor stays on the same row; otherwise both the old
            // and the new row are invalidated.
            if (hotTrackingIndex == index)
                return;

            var oldIndex = hotTrackingIndex;
            hotTrackingIndex = index;

            InvalidateItem(oldIndex);
            InvalidateItem(hotTrackingIndex);
        }

        void InvalidateItem(int index)
        {
            // Ignores -1 and stale indexes, such as a hot index left over after Items.Clear.
            if (index == -1 || index >= this.Items.Count) return;
            this.Invalidate(GetItemRectangle(index));
        }

        public void AddItem(StiMeterItem item)
        {
            // Sets the back-reference that OnDragEnter and OnDragDrop read to find an item's
            // owning list.
            item.List = this;
            this.Items.Add(item);
        }

        /// <summary>
        /// Raised with EventArgs.Empty after a rename, or with the mouse or drag arguments after a
        /// clear or a drop.
        /// </summary>
        public event EventHandler ElementsChanged;

        #region Constructor
        public StiMeterListBox()
            : base()
        {
            // User painting with double buffering; the base properties are set directly because
            // this class's overrides discard writes. AllowDrop enables the drag events.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.BorderStyle = BorderStyle.None;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;
            this.AllowDrop = true;
        }
        #endregion
    }

    /// <summary>
    /// Borderless rename editor that assumes its parent is a StiMeterListBox. Escape restores the
    /// selection without reporting a change; Enter reports the text through OnAfterLabelEdit and
    /// then restores the selection. Both remove the editor and return true so the key goes no
    /// further, and every other key returns false.
    /// </summary>
    [ToolboxItem(false)]
    public class StiMeterTextBox : TextBox
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                ((StiMeterListBox)this.Parent).EndEdit();
                this.Parent.Controls.Remove(this);
                return true;
            }
            if (keyData == Keys.Enter)
            {
                ((StiMeterListBox)this.Parent).OnAfterLabelEdit(this.Text);
                ((StiMeterListBox)this.Parent).EndEdit();
                this.Parent.Controls.Remove(this);
                return true;
            }
            return false;
        }

        public StiMeterTextBox()
        {
            // Enter and Tab are treated as input keys for the box rather than as form navigation
            // or a default-button press.
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            base.BorderStyle = BorderStyle.None;
        }
    }
}
