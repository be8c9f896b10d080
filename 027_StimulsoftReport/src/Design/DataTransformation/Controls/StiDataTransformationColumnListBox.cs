/*
 * Owner-drawn WinForms list box that holds data transformation columns. Users can rename, delete,
 * duplicate, copy and paste them as JSON, reorder them by keyboard or drag, and drop fields onto
 * it from the dictionary. OnPaint draws everything itself: background and border, an empty-list
 * prompt, then each row through OnDrawItem. Hover state in hotTrackingIndex and isCloseButtonOver
 * picks row colors and shows a per-row remove button in a fixed zone at the right edge. Most list
 * edits are wrapped in BeginUpdate/EndUpdate and then raise ElementsChanged. The keyboard-driven
 * edits also call Editor.RefreshElementView, so Editor must be assigned before they run.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design.DataTransformation;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.DataTransformation.Controls
{
    [ToolboxItem(false)]
    public sealed class StiDataTransformationColumnListBox : ListBox
    {
        #region Fields
        /// <summary>
        /// Index of the row under the cursor, or -1 for none. RefreshHotTracking keeps it current,
        /// and OnDrawItem reads it for hover colors and for showing the remove button.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Last selection seen by OnSelectedIndexChanged, kept so the previously selected row can
        /// be repainted when the selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;
        /// <summary>
        /// Name captured when a rename starts; OnAfterLabelEdit compares against it so an unchanged
        /// name raises no event.
        /// </summary>
        private string labelBeforeEdit;
        /// <summary>
        /// Column being renamed, set by BeginEdit. OnAfterLabelEdit writes the new name into it,
        /// and EndEdit reselects it.
        /// </summary>
        private StiDataTransformationColumn itemEditing;
        /// <summary>
        /// Client point of the last mouse press; IsOutsideDragZone measures drag distance from
        /// here.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Set while a drag started by this control is running, so OnMouseMove does not start a
        /// second DoDragDrop; cleared on mouse up, drop and leave.
        /// </summary>
        private bool isDragging;
        internal StiDataTransformation Transformation;
        private bool isCloseButtonOver;
        private bool isDragOverFromDictionary;
        /// <summary>
        /// Width in pixels of the remove-button zone at the right edge; GetCloseZoneRect builds the
        /// zone from it.
        /// </summary>
        private static int DefaultCloseButtonWidth = 28;
        #endregion

        #region Properties
        /// <summary>
        /// Estimate from the fixed row height, for example 5 rows × 28 = 140 &gt; a height of 120,
        /// so true. GetCloseZoneRect uses it to move the remove zone left of the scroll bar.
        /// </summary>
        bool IsScrollBarVisible
        {
            get
            {
                return this.Items.Count * this.ItemHeight > this.Height;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataTransformationEditorForm Editor { get; set; }

        /// <summary>
        /// The setter repaints only the remove zone and only on a real change, so mouse moves
        /// inside or outside the zone do not cause repeated repaints.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsCloseButtonOver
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
                    InvalidateCloseButton();
                }
            }
        }

        /// <summary>
        /// The setter invalidates the whole control because the border style, dashed blue versus
        /// gray, depends on this flag.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsDragOverFromDictionary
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
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected object is not a column. Setting an
        /// item that is not in the list gives IndexOf -1, and setting null clears the selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataTransformationColumn SelectedDataColumnItem
        {
            get
            {
                if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                    return null;

                return this.Items[this.SelectedIndex] as StiDataTransformationColumn;
            }

            set
            {
                this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion
        #region Overrides Properties
        /// <summary>
        /// Row height is fixed at 28 and assignments are ignored. Row layout, IsScrollBarVisible
        /// and the remove-zone height all rely on this constant.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get { return 28; }
            set { }
        }

        /// <summary>
        /// Fixed to owner drawing; the constructor sets the base value directly because this setter
        /// ignores assignments.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            get { return DrawMode.OwnerDrawFixed; }
            set { }
        }

        /// <summary>
        /// Hides the base property and always reports None; the visible frame is painted by
        /// OnPaintBorder instead.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get { return BorderStyle.None; }
            set { }
        }

        /// <summary>
        /// Always false; the constructor turns off integral height on the base so the control can
        /// show partial rows at any height.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get { return false; }
            set { }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after the list contents, order or a column name change.
        /// </summary>
        public event EventHandler ElementsChanged;
        /// <summary>
        /// Raised when a dictionary drag enters and is accepted.
        /// </summary>
        public event EventHandler ElementsDragEnter;
        /// <summary>
        /// Raised when dictionary data is dropped. This control adds nothing itself; handlers
        /// decide what to create.
        /// </summary>
        public event EventHandler ElementsDragDrop;
        /// <summary>
        /// Raised only when the new selection is a column, not when the selection is cleared.
        /// </summary>
        public event EventHandler ElementsSelectedChanged;
        #endregion

        /// <summary>
        /// UserPaint makes the control paint through OnPaint rather than native list drawing, so
        /// OnPaint must draw every pixel. Double buffering with AllPaintingInWmPaint avoids
        /// flicker. Base properties are set directly because the overridden and hidden properties
        /// discard assignments.
        /// </summary>
        public StiDataTransformationColumnListBox()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            base.BorderStyle = BorderStyle.None;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;
            this.AllowDrop = true;
        }

        /// <summary>
        /// Repaints only the old and new selected rows instead of the whole list. The old index is
        /// invalidated before the base call, and currentSelectedIndex is updated afterwards so the
        /// next change knows which row to clear.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
                InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);

            InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;

            if (this.SelectedDataColumnItem != null)
                this.ElementsSelectedChanged?.Invoke(this, e);
        }

        internal void OnBeforeLabelEdit(string text)
        {
            this.labelBeforeEdit = text;
        }

        /// <summary>
        /// Depends on BeginEdit having set itemEditing. A blank or whitespace entry is stored as
        /// "Column" rather than an empty name.
        /// </summary>
        internal void OnAfterLabelEdit(string newText)
        {
            if (this.labelBeforeEdit == newText) return;

            this.itemEditing.Name = string.IsNullOrWhiteSpace(newText) ? "Column" : newText;
            this.ElementsChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Each check is independent and reads Control.ModifierKeys, so Ctrl+Insert copies and
        /// Shift+Insert pastes alongside Ctrl+C and Ctrl+V. Shift+Up and Shift+Down move the
        /// selected column. The base handler runs first, so plain arrow navigation still works.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                BeginEdit();
            }

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            if (e.KeyCode == Keys.D && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                DuplicateItem();
            }

            if (e.KeyCode == Keys.C && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                CopyItemToClipboard();
            }

            if (e.KeyCode == Keys.Insert && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                CopyItemToClipboard();
            }

            if (e.KeyCode == Keys.V && (Control.ModifierKeys & Keys.Control) > 0)
            {
                e.Handled = true;
                PasteItemFromClipboard();
            }

            if (e.KeyCode == Keys.Insert && (Control.ModifierKeys & Keys.Shift) > 0)
            {
                e.Handled = true;
                PasteItemFromClipboard();
            }

            if (e.KeyCode == Keys.Up && (Control.ModifierKeys & Keys.Shift) > 0)
            {
                e.Handled = true;
                MoveItemUp();
            }

            if (e.KeyCode == Keys.Down && (Control.ModifierKeys & Keys.Shift) > 0)
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        /// <summary>
        /// Order matters: OnPaintBorder also fills the background white, so it runs first; the
        /// empty prompt and the rows are drawn on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBorder(e.Graphics);
            OnPaintLabel(e.Graphics);
            OnPaintItems(e.Graphics);

        }

        /// <summary>
        /// Left empty on purpose, because OnPaintBorder fills the background; default erasing would
        /// add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

        }

        /// <summary>
        /// Computes selection and hover from SelectedIndex and hotTrackingIndex rather than
        /// e.State, because OnPaintItems always passes Default. Selected and hovered gets a
        /// lightened highlight. Selected alone uses the highlight when focused and the inactive
        /// caption colors otherwise. Hovered alone gets a pale blue.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1) return;

            var g = e.Graphics;
            var isSelected = this.SelectedIndex == e.Index;
            var isHot = e.Index == this.hotTrackingIndex;

            var backColor = Color.White;
            var foreColor = SystemColors.ControlText;

            if (isSelected && isHot)
            {
                backColor = StiColorUtils.Light(SystemColors.MenuHighlight, 30);
                foreColor = SystemColors.HighlightText;
            }
            else if (isSelected && this.Focused)
            {
                backColor = SystemColors.MenuHighlight;
                foreColor = SystemColors.HighlightText;
            }
            else if (isSelected && !this.Focused)
            {
                backColor = SystemColors.InactiveCaption;
                foreColor = SystemColors.InactiveCaptionText;
            }
            else if (isHot)
            {
                backColor = ColorTranslator.FromHtml("#ffe0ecff");
                foreColor = SystemColors.ControlText;
            }

            // Rows are inset 2 px horizontally and 1 px vertically. Row 0 is pushed down one more
            // pixel to clear the top border, for example (0,0,w,28) becomes (2,1,w−4,26) and then
            // (2,2,w−4,25).
            var b = e.Bounds;
            b.Inflate(-2, -1);
            if (e.Index == 0)
            {
                b.Y++;
                b.Height--;
            }

            using (var brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, b);
                var textFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                // Text starts 24 px in, leaving room for the type icon that OnPaintItemImage draws
                // at x+3.
                b.X += 24;
                b.Width -= 24;
                TextRenderer.DrawText(g, this.Items[e.Index].ToString(), this.Font, b, foreColor, textFlags);
            }

            OnPaintItemImage(e, isSelected);
            OnPaintCloseButton(e, isHot);
        }

        /// <summary>
        /// While a dictionary drag hovers, draws a 2 px dashed blue inset frame; otherwise a 1 px
        /// dark gray frame, dashed when the list is empty, to mark it as a drop target.
        /// </summary>
        void OnPaintBorder(Graphics g)
        {
            g.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);

            if (IsDragOverFromDictionary)
            {
                var color = Color.FromArgb(200, 43, 87, 154);

                using (var pen = new Pen(color, 2f))
                {
                    pen.DashStyle = DashStyle.Dash;
                    pen.Alignment = PenAlignment.Inset;
                    g.DrawRectangle(pen, 0, 0, this.Width, this.Height);
                }
            }
            else
            {
                using (var pen = new Pen(Color.DarkGray, 1f))
                {
                    pen.DashStyle = this.Items.Count == 0 ? DashStyle.Dash : DashStyle.Solid;
                    g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                }
            }
        }

        /// <summary>
        /// Shown only for an empty list: a localized prompt centered in the control with a 10 px
        /// margin.
        /// </summary>
        void OnPaintLabel(Graphics g)
        {
            if (this.Items.Count != 0) return;

            var r = new Rectangle(0, 0, this.Width, this.Height);
            var text = Loc.Get("Dashboard", "DragDropDataFromDictionary");
            r.Inflate(-10, -10);

            using (var format = new StringFormat())
            using (var font = new Font("Arial", 8))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                g.DrawString(text, font, Brushes.DimGray, r, format);
            }
        }

        /// <summary>
        /// Draws every item through OnDrawItem. GetItemRectangle yields scrolled positions, so rows
        /// outside the visible area fall outside the clip.
        /// </summary>
        void OnPaintItems(Graphics g)
        {
            for (var i = 0; i < this.Items.Count; i++)
            {
                var bounds = GetItemRectangle(i);
                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, bounds, i, DrawItemState.Default));
            }
        }

        /// <summary>
        /// Drawn only on the hovered row. The full-height remove zone is cut to the row's height,
        /// with row 0 adjusted like in OnDrawItem. The icon is centered in that cell, and a box
        /// inset 3 px behind it turns light gray while the pointer is within the zone's x range.
        /// </summary>
        void OnPaintCloseButton(DrawItemEventArgs e, bool isHot)
        {
            if (!isHot) return;

            var g = e.Graphics;
            var rectItem = new Rectangle(0, e.Bounds.Y, this.Width, e.Bounds.Height);

            using (var buttonIcon = StiReportDesignImages.SystemParts.Remove(StiImageSize.Default, false))
            {
                var zoneRect = GetCloseZoneRect();
                var zoneRectItem = new Rectangle(zoneRect.Left, rectItem.Y, zoneRect.Width, rectItem.Height);

                if (e.Index == 0)
                {
                    zoneRectItem.Y++;
                    zoneRectItem.Height--;
                }
                var iconX = zoneRectItem.X + (zoneRectItem.Width - buttonIcon.Width) / 2;
                var iconY = zoneRectItem.Y + (zoneRectItem.Height - buttonIcon.Height) / 2;
                var iconRect = new Rectangle(iconX, iconY, buttonIcon.Width, buttonIcon.Height);
                zoneRectItem.Inflate(-3, -3);

                if (IsCloseButtonOver)
                    g.FillRectangle(Brushes.LightGray, zoneRectItem);
                else
                    g.FillRectangle(Brushes.White, zoneRectItem);

                g.DrawImage(buttonIcon, iconRect);
            }
        }

        /// <summary>
        /// Icon sits 3 px from the left edge and is centered vertically in the row; the selected
        /// row uses the white variant so it stays visible on the highlight.
        /// </summary>
        void OnPaintItemImage(DrawItemEventArgs e, bool isSelected)
        {
            var g = e.Graphics;
            var rectItem = new Rectangle(0, e.Bounds.Y, this.Width, e.Bounds.Height);

            var icon = GetImage(this.Items[e.Index] as StiDataTransformationColumn, isSelected);
            if (icon == null) return;

            var iconRect = new Rectangle(rectItem.X + 3, rectItem.Y + (rectItem.Height - icon.Height) / 2, icon.Width, icon.Height);
            g.DrawImage(icon, iconRect);
        }

        /// <summary>
        /// A double click on the remove zone does nothing here, because the press already removed
        /// the row; elsewhere it starts a rename.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (this.SelectedDataColumnItem == null) return;
            if (IsCloseButtonOver) return;
            BeginEdit();
        }

        /// <summary>
        /// Records the drag origin, then finds the row under the cursor. A press within the remove
        /// zone's x range deletes that row. If it was selected, selection moves first to the next
        /// row, else the previous one, so the selection never points at the removed item. A press
        /// anywhere else simply selects the row.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.dragOrigin = e.Location;
            var item = GetItemAt(e.Location);
            if (item == null) return;

            var closeZone = GetCloseZoneRect();

            if (closeZone.Left < e.X && e.X < closeZone.Right)
            {
                BeginUpdate();

                StiDataTransformationColumn selectedItem = null;
                if (this.SelectedDataColumnItem == item)
                {
                    if (NextItem(item) != null)
                        selectedItem = NextItem(item);
                    else if (PrevItem(item) != null)
                        selectedItem = PrevItem(item);
                }

                this.SelectedDataColumnItem = selectedItem;
                this.Items.Remove(item);

                EndUpdate();

                this.ElementsChanged?.Invoke(this, e);
            }
            else
                this.SelectedDataColumnItem = item;
        }

        /// <summary>
        /// Ends any drag state, since a mouse release always finishes an internal drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            IsDragOverFromDictionary = false;
            this.isDragging = false;
        }

        /// <summary>
        /// Hover over the remove zone is judged by x alone; the hot row supplies the vertical part.
        /// An internal drag starts once, with the left button down and the pointer outside the
        /// system drag rectangle around the press point. isDragging is set first because DoDragDrop
        /// blocks until the drag ends.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var closeZone = GetCloseZoneRect();

            IsCloseButtonOver = closeZone.Left < e.X && e.X < closeZone.Right;

            RefreshHotTracking();

            if ((this.AllowDragItems) && !this.isDragging && e.Button == MouseButtons.Left &&
                IsOutsideDragZone(e.Location) && this.SelectedItem != null)
            {
                this.isDragging = true;
                this.DoDragDrop(this.SelectedItem, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Clears the remove-zone highlight and recomputes the hot row, so a stale hover highlight
        /// is repainted away.
        /// </summary>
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

        /// <summary>
        /// Dictionary drops are handed to ElementsDragDrop listeners. For an internal column,
        /// OnDragOver has already selected the row under the cursor, and the column takes that
        /// row's index. With A,B,C,D, dragging A onto C removes A and inserts at index 2, giving
        /// B,C,A,D; dragging D onto B gives A,D,B,C. Dropping a column on itself changes nothing.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            this.isDragging = false;
            IsDragOverFromDictionary = false;

            var dictControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (dictControl != null && StiDragDropColumnHelper.IsDataColumnOrDataBandDragged(this.Designer))
            {
                this.ElementsDragDrop?.Invoke(this, EventArgs.Empty);
                return;
            }

            if (e.Data.GetData(typeof(StiDataTransformationColumn)) is StiDataTransformationColumn column)
            {
                var oldSelectedItem = this.SelectedDataColumnItem;
                if (column != oldSelectedItem)
                {
                    BeginUpdate();
                    var oldIndex = oldSelectedItem != null ? this.Items.IndexOf(oldSelectedItem) : -1;
                    this.Items.Remove(column);
                    if (oldIndex != -1)
                        this.Items.Insert(oldIndex, column);
                    else
                    {
                        this.Items.Clear();
                        this.Items.Add(column);
                    }
                    this.SelectedDataColumnItem = column;
                    EndUpdate();

                    this.ElementsChanged?.Invoke(this, e);
                }
            }
        }

        /// <summary>
        /// A dictionary drag is accepted only when a column or data band is being dragged and the
        /// editor allows it; the flag then switches the border to the dashed highlight. Internal
        /// column drags get Move, and anything else is refused.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var dictControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (dictControl != null && StiDragDropColumnHelper.IsDataColumnOrDataBandDragged(this.Designer) && this.Editor.IsDragDropAllowed(this.Designer))
            {
                e.Effect = DragDropEffects.Move;
                this.ElementsDragEnter?.Invoke(this, EventArgs.Empty);
                IsDragOverFromDictionary = true;
                return;
            }

            var element = e.Data.GetData(typeof(StiDataTransformationColumn)) as StiDataTransformationColumn;
            if (element != null)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Writes the backing field rather than the property, so the explicit Invalidate is what
        /// removes the dashed drag border.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            this.isDragging = false;
            this.isDragOverFromDictionary = false;

            Invalidate();
        }

        /// <summary>
        /// Selecting the row under the cursor during the drag gives feedback and also sets the
        /// target index that OnDragDrop uses.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            var item = GetItemAt(PointToClient(Cursor.Position));
            if (item != null)
                this.SelectedDataColumnItem = item;
        }

        /// <summary>
        /// Public entry point so another control can forward a drop it received to this list.
        /// </summary>
        public void InvokeDragDrop(DragEventArgs e)
        {
            OnDragDrop(e);
        }

        /// <summary>
        /// Recursively collects descendants whose runtime type equals type exactly, so subclasses
        /// are excluded. Each child's own descendants come before the direct children in the
        /// result.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();
            return controls.SelectMany(ctrl => GetAll(ctrl, type)).Concat(controls).Where(c => c.GetType() == type);
        }

        /// <summary>
        /// Zone spans the control's full height; callers cut it to a row. With Width 200 and no
        /// scroll bar: left 172, right 200, giving (172, 1, 27, Height−2). With a 17 px scroll bar
        /// both edges shift left, to 155 and 183.
        /// </summary>
        private Rectangle GetCloseZoneRect()
        {
            var closeLeft = this.Width - DefaultCloseButtonWidth;
            var closeRight = this.Width;

            if (IsScrollBarVisible)
            {
                closeLeft -= SystemInformation.VerticalScrollBarWidth;
                closeRight -= SystemInformation.VerticalScrollBarWidth;
            }

            return new Rectangle(closeLeft, 1, closeRight - closeLeft - 1, this.Height - 2);
        }


        /// <summary>
        /// With DragSize 4×4 and origin (50,50), the rectangle is (48,48,4,4). Moving to (52,50) is
        /// outside, because Rectangle.Contains excludes the right and bottom edges.
        /// </summary>
        bool IsOutsideDragZone(Point location)
        {
            var origin = this.dragOrigin;
            var width = SystemInformation.DragSize.Width;
            var height = SystemInformation.DragSize.Height;
            var dragRect = new Rectangle(origin.X - width / 2, origin.Y - height / 2, width, height);
            return !dragRect.Contains(location);
        }

        /// <summary>
        /// Builds the resource key from the selection and the column kind. A selected measure gives
        /// "Meters.WhiteMeasure"; an unselected dimension gives "Meters.Dimension".
        /// </summary>
        private Image GetImage(StiDataTransformationColumn item, bool isSelected)
        {
            if (item == null) return null;

            var isWhite = isSelected ? "White" : "";
            return StiReportDesignImages.GetImage($"Meters.{isWhite}{GetImageKey(item)}");
        }

        /// <summary>
        /// Every mode other than Measure shares the dimension icon.
        /// </summary>
        private string GetImageKey(StiDataTransformationColumn column)
        {
            return column.Mode != StiDataTransformationMode.Measure ? "Dimension" : "Measure";
        }

        /// <summary>
        /// Clears the selection while editing so the row paints unselected under the text box. The
        /// box covers the text area: the row minus the remove zone, inset 3 px, shifted 26 px past
        /// the icon and narrowed by 30. Its Leave handler commits the name, removes the box and
        /// reselects the column. Focusing it ensures Leave fires when the user moves elsewhere.
        /// </summary>
        public void BeginEdit()
        {
            if (this.SelectedDataColumnItem == null) return;

            this.itemEditing = this.SelectedDataColumnItem;
            this.SelectedDataColumnItem = null;

            var rect = GetItemRectangle(this.Items.IndexOf(this.itemEditing));
            rect.Width = this.Width - this.GetCloseZoneRect().Width;
            rect.Inflate(-3, -3);
            rect.X += 26;
            rect.Width -= 30;

            OnBeforeLabelEdit(this.itemEditing.Name);

            var textBox = new StiDataTransformationColumnTextBox
            {
                Text = this.itemEditing.Name,
                Left = rect.X,
                Width = rect.Width,
                Height = rect.Height
            };

            textBox.Top = rect.Y + (rect.Height - textBox.Height) / 2;
            textBox.Leave += (a, b) =>
            {
                OnAfterLabelEdit(textBox.Text);
                this.Controls.Remove(textBox);
                EndEdit();
            };
            Controls.Add(textBox);
            textBox.Select(0, 0);
            textBox.Focus();
        }

        /// <summary>
        /// Restores the selection that BeginEdit cleared, which also repaints the row and raises
        /// ElementsSelectedChanged.
        /// </summary>
        internal void EndEdit()
        {
            this.SelectedDataColumnItem = this.itemEditing;
        }

        /// <summary>
        /// The clone goes directly after the original, or at the end if the original is not found,
        /// and becomes the selection so repeated Ctrl+D keeps copying the newest item.
        /// </summary>
        public void DuplicateItem()
        {
            if (this.SelectedDataColumnItem == null) return;

            BeginUpdate();

            var newItem = this.SelectedDataColumnItem.Clone() as StiDataTransformationColumn;
            var itemIndex = this.Items.IndexOf(this.SelectedDataColumnItem);
            if (itemIndex != -1)
                this.Items.Insert(itemIndex + 1, newItem);
            else
                this.Items.Add(newItem);

            this.SelectedDataColumnItem = newItem;

            EndUpdate();

            ElementsChanged?.Invoke(this, EventArgs.Empty);
            this.Editor.RefreshElementView();
        }

        /// <summary>
        /// The replacement selection, the next row or else the previous one, is found before
        /// removal because NextItem and PrevItem need the item still in the list. Deleting the only
        /// row leaves no selection.
        /// </summary>
        public void DeleteItem()
        {
            if (this.SelectedDataColumnItem == null) return;

            BeginUpdate();

            StiDataTransformationColumn selectedItem = null;

            if (NextItem(this.SelectedDataColumnItem) != null)
                selectedItem = NextItem(this.SelectedDataColumnItem);
            else if (PrevItem(this.SelectedDataColumnItem) != null)
                selectedItem = PrevItem(this.SelectedDataColumnItem);

            Items.Remove(this.SelectedDataColumnItem);
            this.SelectedDataColumnItem = selectedItem;

            EndUpdate();

            ElementsChanged?.Invoke(this, EventArgs.Empty);
            this.Editor.RefreshElementView();
        }

        /// <summary>
        /// Copies the column as JSON text in report save mode; PasteItemFromClipboard reads the
        /// same format back.
        /// </summary>
        public void CopyItemToClipboard()
        {
            if (this.SelectedDataColumnItem == null) return;
            var text = this.SelectedDataColumnItem.SaveToJsonObject(StiJsonSaveMode.Report).ToString();
            Clipboard.SetText(text);
        }

        /// <summary>
        /// Any failure, such as clipboard text that is not a JSON object, is swallowed and the list
        /// is left unchanged. The pasted column goes in at the selected column's index, which
        /// places it before that column, or at the end when nothing is selected.
        /// </summary>
        public void PasteItemFromClipboard()
        {
            try
            {
                var text = Clipboard.GetText();
                var item = new StiDataTransformationColumn();
                item.LoadFromJsonObject(Newtonsoft.Json.Linq.JObject.Parse(text));

                BeginUpdate();

                var itemIndex = this.Items.IndexOf(this.SelectedDataColumnItem);
                if (itemIndex != -1)
                    this.Items.Insert(itemIndex, item);
                else
                    this.Items.Add(item);
                this.SelectedDataColumnItem = item;

                EndUpdate();
                ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch { }
        }

        /// <summary>
        /// LockRefresh is held while the item is removed and reinserted so the editor does not
        /// react to the intermediate states; one RefreshElementView follows. The events fire even
        /// when the first row cannot move up.
        /// </summary>
        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();

                this.Editor.LockRefresh = true;
                var oldIndex = this.Items.IndexOf(this.SelectedDataColumnItem);
                if (oldIndex > 0)
                {
                    var item = this.SelectedDataColumnItem;
                    this.Items.Remove(item);
                    this.Items.Insert(oldIndex - 1, item);
                    this.SelectedDataColumnItem = item;
                }
                this.Editor.LockRefresh = false;

                EndUpdate();
                ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch { }
        }

        /// <summary>
        /// Mirror of MoveItemUp; the last row, or a missing selection (index −1), is left in place,
        /// but the change notifications still fire.
        /// </summary>
        public void MoveItemDown()
        {
            try
            {
                BeginUpdate();

                this.Editor.LockRefresh = true;
                var oldIndex = this.Items.IndexOf(this.SelectedDataColumnItem);
                if (oldIndex != -1 && oldIndex < this.Items.Count - 1)
                {
                    var item = this.SelectedDataColumnItem;
                    this.Items.Remove(item);
                    this.Items.Insert(oldIndex + 1, item);
                    this.SelectedDataColumnItem = item;
                }
                this.Editor.LockRefresh = false;

                EndUpdate();

                ElementsChanged?.Invoke(this, EventArgs.Empty);
                this.Editor.RefreshElementView();
            }
            catch { }
        }

        /// <summary>
        /// Invalidates the whole remove column, not just one row, because the highlight may move
        /// between rows.
        /// </summary>
        private void InvalidateCloseButton()
        {
            this.Invalidate(GetCloseZoneRect());
        }

        /// <summary>
        /// The index comes from the current cursor position converted to client coordinates;
        /// GetItemAt treats −1 as no row.
        /// </summary>
        public int GetItemIndexAt(Point p)
        {
            var clientPoint = this.PointToClient(Cursor.Position);
            return IndexFromPoint(clientPoint);
        }

        public StiDataTransformationColumn GetItemAt(Point p)
        {
            var index = GetItemIndexAt(p);
            if (index == -1) return null;

            return this.Items[index] as StiDataTransformationColumn;
        }

        public StiDataTransformationColumn GetItemAtMouse()
        {
            return GetItemAt(this.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Snapshot of the columns in display order; changing the returned list does not change the
        /// control.
        /// </summary>
        public List<StiDataTransformationColumn> ToItems()
        {
            return this.Items.Cast<StiDataTransformationColumn>().ToList();
        }

        /// <summary>
        /// Repaints the selected row, for example so its icon follows a changed measure or
        /// dimension mode.
        /// </summary>
        public void RefreshSelectedImage()
        {
            if (this.SelectedDataColumnItem == null) return;
            InvalidateItem(this.Items.IndexOf(this.SelectedItem));
        }

        public StiDataTransformationColumn FirstItem() => this.Items.Cast<StiDataTransformationColumn>().FirstOrDefault();

        public StiDataTransformationColumn LastItem() => this.Items.Cast<StiDataTransformationColumn>().LastOrDefault();

        /// <summary>
        /// Returns null for the first row or for an item not in the list (index −1), so callers can
        /// fall back to another choice.
        /// </summary>
        public StiDataTransformationColumn PrevItem(StiDataTransformationColumn item)
        {
            var index = this.Items.IndexOf(item);
            if (index < 1)
                return null;

            return this.Items[index - 1] as StiDataTransformationColumn;
        }

        /// <summary>
        /// Returns null for the last row or for an item not in the list.
        /// </summary>
        public StiDataTransformationColumn NextItem(StiDataTransformationColumn item)
        {
            var index = this.Items.IndexOf(item);
            if (index < 0 || index >= this.Items.Count - 1)
                return null;

            return this.Items[index + 1] as StiDataTransformationColumn;
        }

        /// <summary>
        /// When the hovered row changes, only the old and new rows are repainted, which keeps mouse
        /// moves inexpensive.
        /// </summary>
        private void RefreshHotTracking()
        {
            var p = this.PointToClient(Cursor.Position);
            var index = IndexFromPoint(p);
            if (this.hotTrackingIndex == index)
                return;

            var lastHotItemIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;
            InvalidateItem(lastHotItemIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        /// <summary>
        /// Ignores −1 and indexes past the end, which can occur for a stale hover or selection
        /// index after rows are removed.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if (index == -1 || index >= this.Items.Count) return;
            Invalidate(GetItemRectangle(index));
        }

        /// <summary>
        /// On an empty list FirstItem returns null, so the selection is cleared.
        /// </summary>
        public void SelectFirstItem()
        {
            this.SelectedDataColumnItem = this.FirstItem();
        }
    }
}
