/*
 * Shows the chart editor's data items in an owner-drawn Windows Forms list box and keeps them in
 * sync with the editor through events. It paints each row with an optional icon and a hover close
 * button. When the list is empty it paints a drag-and-drop hint and an optional "click here to
 * create a new field" link instead of rows. The mouse, the Delete key and Ctrl+Up/Down delete and
 * reorder items, and items can be dragged between list boxes or dropped in from the dictionary;
 * each change raises ElementsChanged or a related event. Hover, drag and selection state live in
 * private fields that the mouse handlers update and the paint code reads. Sibling list boxes of
 * the same type under Editor share one "active" highlight through IsCurrentlySelected.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Dashboard;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Chart.Design
{
    public sealed class StiChartDataColumnListBox : Stimulsoft.Report.Design.Controls.StiItemListBox
    {
        #region Fields

        /// <summary>
        /// Location of the last mouse-down; IsOutsideDragZone measures against it, so a drag starts
        /// only after the pointer leaves the system drag rectangle centered here.
        /// </summary>
        private Point dragOrigin;
        /// <summary>
        /// Index of the row under the cursor, -1 when there is none; OnDrawItem uses it for hover
        /// colors and to decide which row shows the close button.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Set when DoDragDrop starts from this list so one mouse sequence starts only one drag;
        /// cleared on mouse up, drop and drag leave.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// True when this list is the active one among sibling list boxes in the editor; item
        /// colors depend on it.
        /// </summary>
        private bool isCurrentlySelected;
        private bool isCloseButtonOver;
        /// <summary>
        /// True while an accepted drag hovers over the list; the border painter uses it to
        /// highlight the control.
        /// </summary>
        private bool isDragOverFromDictionary;
        /// <summary>
        /// Selection index last handled by OnSelectedIndexChanged, kept so the previously selected
        /// row can be repainted after selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;

        /// <summary>
        /// Enables the create-new-field link, which is painted and hit-tested only while the list
        /// is empty.
        /// </summary>
        private bool showCreateNewFieldLabel;
        private bool isMouseOverCreateNewFieldLabel;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowImage { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowMultipleElements { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartEditorFormV2 Editor { get; set; }

        /// <summary>
        /// The setter repaints the whole control only on an actual change, because every row's
        /// colors depend on this flag.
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
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Only the close-button strip is repainted when this flag changes, not the whole list.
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
                    InvalidateCloseButton();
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
                if (isDragOverFromDictionary != value)
                {
                    isDragOverFromDictionary = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns null when the index is out of range or the row is not a StiChartItem; setting an
        /// item that is not in the list gives IndexOf -1 and clears the selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartItem SelectedChartItem
        {
            get
            {
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count) return null;

                return Items[SelectedIndex] as StiChartItem;
            }
            set
            {
                SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }

        /// <summary>
        /// Affects only the empty-list painting; GetCreateNewFieldRect returns an empty rectangle
        /// when this is false, so clicks and hover then never hit the link.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowCreateNewFieldLabel
        {
            get
            {
                return this.showCreateNewFieldLabel;
            }
            set
            {
                if (this.showCreateNewFieldLabel != value)
                {
                    this.showCreateNewFieldLabel = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsMouseOverCreateNewFieldLabel
        {
            get
            {
                return isMouseOverCreateNewFieldLabel;
            }
            set
            {
                if (isMouseOverCreateNewFieldLabel != value)
                {
                    isMouseOverCreateNewFieldLabel = value;
                    InvalidateCreateNewField();
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised with the cloned item as sender when an item dropped here came from another list
        /// box.
        /// </summary>
        public event EventHandler ElementsConverting;

        /// <summary>
        /// Raised after a close-button or Delete-key removal (carrying the removed data column), a
        /// clear, a move or an item drop.
        /// </summary>
        public event StiElementChangedEventHandler ElementsChanged;

        public event EventHandler ElementsDragEnter;

        public event EventHandler ElementsDragDrop;

        public event EventHandler ElementsSelectedChanged;

        public event EventHandler CreateNewFieldLabelClicked;
        #endregion

        #region Overrides
        /// <summary>
        /// Repaints the old row before currentSelectedIndex is overwritten, then the new row,
        /// raises ElementsSelectedChanged only when a chart item is actually selected, and finally
        /// marks this list as the active one.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (currentSelectedIndex != -1 && currentSelectedIndex != SelectedIndex)
                InvalidateItem(currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            InvalidateItem(SelectedIndex);
            currentSelectedIndex = SelectedIndex;

            if (SelectedChartItem != null)
                ElementsSelectedChanged?.Invoke(this, e);

            ApplyCurrentlySelected();
        }

        /// <summary>
        /// Runs after base handling. Delete removes the selected item, and Ctrl+Up or Ctrl+Down
        /// moves it, with Ctrl read from the static ModifierKeys.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }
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

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ApplyCurrentlySelected();
        }

        /// <summary>
        /// Scrollbar messages shift the custom-painted rows, so the whole control is repainted
        /// after them.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (StiListBoxPainter.IsVerticalScrollbar(m)) Invalidate();
        }

        /// <summary>
        /// When empty, paints the hint and link first; rows are always painted by hand through
        /// OnPaintItems, which draws nothing for an empty list.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Items.Count == 0)
            {
                this.OnPaintDataDragDropLabel(e.Graphics);
                this.OnPaintCreateNewFieldLabel(e.Graphics);
            }

            OnPaintItems(e.Graphics);
        }

        private void OnPaintDataDragDropLabel(Graphics g)
        {
            if (Items.Count != 0)
                return;

            string label = Loc.Get("Dashboard", "DragDropDataFromDictionary");
            var rect = this.GetDataDragDropLabelRect();
            // With the link shown, the hint uses the top half of the label area minus 10 scaled
            // pixels and is bottom-aligned so it sits above the "or" divider; e.g. a
            // 200-pixel-high control gives a 180-pixel label rect, then 90, then 80 at 100% scale.
            if (this.ShowCreateNewFieldLabel)
            {
                rect.Height /= 2;
                rect.Height -= StiScaleUI.I10;
            }

            using (var sf = new StringFormat())
            using (var font = StiElementConsts.DragDrop.Font.GetGdiFont())
            using (var brush = new SolidBrush(StiElementConsts.DragDrop.Font.Color))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = this.ShowCreateNewFieldLabel ? StringAlignment.Far : StringAlignment.Center;

                g.DrawString(label, font, brush, rect, sf);
            }
        }

        /// <summary>
        /// Draws a lowercase localized "or" across a horizontal divider at the vertical middle,
        /// then the two link texts just below it.
        /// </summary>
        private void OnPaintCreateNewFieldLabel(Graphics g)
        {
            if (Items.Count != 0 || !this.ShowCreateNewFieldLabel)
                return;

            Color linkColor = this.IsMouseOverCreateNewFieldLabel ? StiUX.HyperlinkMouseOver : StiUX.Hyperlink;

            using (var sf = new StringFormat())
            using (var font = StiElementConsts.DragDrop.Font.GetGdiFont())
            using (var brush = new SolidBrush(linkColor))
            using (var brushSecondary = new SolidBrush(StiElementConsts.DragDrop.Font.Color))
            using (var penSecondary = new Pen(StiElementConsts.DragDrop.Font.Color))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                // Calculate the rectangle for the "Or" text
                var labelRect = this.GetDataDragDropLabelRect();
                // A 20-pixel band centered on the middle of the label rectangle; the divider and
                // the "or" text share its center line.
                var rctClickHere = new Rectangle(labelRect.X, labelRect.Y + labelRect.Height / 2 - StiScaleUI.I10, labelRect.Width, StiScaleUI.I20);

                // Draw the "Or" text
                int labelCenterX = rctClickHere.X + rctClickHere.Width / 2;
                int labelCenterY = rctClickHere.Y + rctClickHere.Height / 2;

                string label = Loc.GetEnum("StiFilterModeOr").ToLowerInvariant();
                // The measured text width gets 4 pixels of padding so the divider segments stop
                // short of the text.
                int labelWidth = (int)Math.Ceiling(g.MeasureString(label, font).Width) + StiScaleUI.I4;
                var rectOr = new Rectangle(rctClickHere.X + (rctClickHere.Width - labelWidth) / 2, rctClickHere.Y, labelWidth, rctClickHere.Height);
                g.DrawString(label, font, brushSecondary, rectOr, sf);

                // Calculate line segment positions - to center
                int leftLineEndX = Math.Max(labelCenterX - StiScaleUI.I(100), rctClickHere.X);
                int rightLineStartX = Math.Min(labelCenterX + StiScaleUI.I(100), rctClickHere.Right);

                // Draw line segments: left side | gap for "Or" text | right side
                g.DrawLine(penSecondary, leftLineEndX, labelCenterY, rectOr.X, labelCenterY);
                g.DrawLine(penSecondary, rectOr.Right, labelCenterY, rightLineStartX, labelCenterY);

                // Draw the "Create new field" text
                string label1, label2;
                GetCreateNewFieldLabels(out label1, out label2);

                // The same rectangles serve for hit-testing in OnMouseDown and OnMouseMove, so the
                // clickable left part matches what is painted in hyperlink color.
                var rectLabel1 = this.GetCreateNewFieldRect(StiHorAlignment.Left);
                var rectLabel2 = this.GetCreateNewFieldRect(StiHorAlignment.Right);

                sf.Alignment = StringAlignment.Near;
                // Keeps text from being cut off when the measured width, rounded up plus 2 pixels,
                // is still slightly short of what GDI+ draws.
                sf.FormatFlags |= StringFormatFlags.NoClip;
                g.DrawString(label1, font, brush, rectLabel1, sf);
                g.DrawString(label2, font, brushSecondary, rectLabel2, sf);
            }
        }

        /// <summary>
        /// Replaces the default background erase with the border painter, which varies the border
        /// with item count and drag-over state.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, IsDragOverFromDictionary, false);
        }

        /// <summary>
        /// Called for every row by OnPaintItems; an index of -1 means no item and draws nothing.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1) return;

            var graphics = e.Graphics;
            bool isSelected = SelectedIndex == e.Index;
            bool isHotTracking = e.Index == hotTrackingIndex;

            var back = StiControlPaint.GetItemBackground(isSelected, isHotTracking, IsCurrentlySelected);
            var fore = StiControlPaint.GetItemForeground(isSelected, isHotTracking, IsCurrentlySelected);

            var rect = e.Bounds;
            // Rows shrink by 2 pixels horizontally and 1 vertically so neighbors keep a gap; the
            // first row moves down one more pixel to clear the top border.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            StiButtonHelper.DrawButtonBackground(graphics, rect, back, StiUX.DefaultItemCornerRadius);
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;

            // Text starts 24 scaled pixels in when icons are allowed, otherwise 4; at 150% scale
            // that is 36 or 6 pixels.
            int imageWidth = (int)((AllowImage ? 24 : 4) * StiScaleUI.X);
            rect.X += imageWidth;
            rect.Width -= imageWidth;

            var item = Items[e.Index] as StiChartItem;
            string text = item.ToString();
            // An item with blank text shows a bracketed localized "data not defined" placeholder.
            if (string.IsNullOrWhiteSpace(text)) text = "[" + Loc.Get("Dashboard", "DataNotDefined") + "]";

            TextRenderer.DrawText(graphics, text, Font, rect, fore, flags);

            if (AllowImage)
            {
                // The white icon variant is used only when the row is selected or hovered and this
                // list is the active one.
                OnPaintItemImage(e, (isSelected || isHotTracking) && isCurrentlySelected);
            }

            // Only the hovered row gets a close button; its highlight follows IsCloseButtonOver.
            if (isHotTracking)
            {
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
            }
        }

        /// <summary>
        /// Builds a DrawItemEventArgs for each index using the list box's own item rectangle and a
        /// Focus state, so all rows go through OnDrawItem.
        /// </summary>
        private void OnPaintItems(Graphics g)
        {
            for (int index = 0; index < Items.Count; index++)
            {
                var rect = GetItemRectangle(index);
                OnDrawItem(new DrawItemEventArgs(g, Font, rect, index, DrawItemState.Focus));
            }
        }

        /// <summary>
        /// The icon is placed 3 scaled pixels from the control's left edge and centered vertically
        /// in the row; the image is disposed after drawing.
        /// </summary>
        private void OnPaintItemImage(DrawItemEventArgs e, bool isSelected)
        {
            var g = e.Graphics;
            var rect = new Rectangle(0, e.Bounds.Y, Width, e.Bounds.Height);

            var img = GetImage(Items[e.Index] as StiChartItem, isSelected);
            if (img == null) return;

            var imgRect = new Rectangle(rect.X + StiScaleUI.I3, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
            g.DrawImage(img, imgRect);

            img.Dispose();
        }

        /// <summary>
        /// Takes focus and records the drag origin first. A click on the link raises its event, a
        /// click in the right-hand close strip removes the item under the cursor, and any other
        /// click on a row selects it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            Focus();
            dragOrigin = e.Location;

            // When the link is hidden or items exist the rectangle is empty and never contains the
            // point, so this branch only matters for an empty list.
            if (this.GetCreateNewFieldRect(StiHorAlignment.Left).Contains(e.Location))
            {
                if (this.ShowCreateNewFieldLabel)
                    this.InvokeCreateNewFieldLabelClicked();

                return;
            }

            var item = GetItemAt(e.Location);
            if (item == null) return;

            // The close-strip test uses only the X coordinate, so any row's right edge counts.
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                BeginUpdate();

                item.Text = item.Text; //for invoke...

                StiChartItem newItem = null;
                // The neighbor is chosen only when the removed item was the selected one;
                // otherwise newItem stays null and the selection is cleared.
                if (SelectedChartItem == item)
                {
                    if (item.NextItem != null)
                        newItem = item.NextItem;

                    else if (item.PrevItem != null)
                        newItem = item.PrevItem;
                }

                // Selection changes before removal, so OnSelectedIndexChanged still finds the
                // neighbor at its old index.
                SelectedChartItem = newItem;

                Items.Remove(item);
                EndUpdate();

                // Reports the removed item's data column so listeners can drop the matching meter.
                ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(item?.Meter?.DataColumn));
            }
            else
            {
                SelectedChartItem = item;
            }
        }

        /// <summary>
        /// Ends any hover highlight and drag state started by this list, then repaints.
        /// </summary>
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

            // Like the click test, the hover test uses only X, so it is true anywhere in the right
            // strip.
            IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();
            this.IsMouseOverCreateNewFieldLabel = this.ShowCreateNewFieldLabel && this.GetCreateNewFieldRect(StiHorAlignment.Left).Contains(e.Location);

            RefreshHotTracking();
            // A drag starts only with the left button held, item dragging allowed, no drag already
            // running, the pointer outside the drag rectangle and an item selected; the item
            // itself is the drag data, which the target reads with GetData(typeof(StiChartItem)).
            if (AllowDragItems && !isDragging && e.Button == MouseButtons.Left && IsOutsideDragZone(e.Location) && SelectedItem != null)
            {
                isDragging = true;
                DoDragDrop(SelectedItem, DragDropEffects.Copy);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsCloseButtonOver = false;
            IsMouseOverCreateNewFieldLabel = false;
            RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }

        /// <summary>
        /// Dictionary drags are passed on through ElementsDragDrop for the listener to turn into
        /// items; a chart item drop inserts a clone at the selected row, which OnDragOver keeps
        /// under the cursor.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            if (Designer == null)
                return;

            isDragging = false;
            IsDragOverFromDictionary = false;

            var dictControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (dictControl != null && (StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer) || StiDragDropColumnHelper.IsBusinessObjectDragged(Designer)))
            {
                ElementsDragDrop?.Invoke(this, EventArgs.Empty);
                return;
            }

            var chartItem = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;
            if (chartItem != null)
            {
                var itemCopy = SelectedChartItem;

                if (chartItem != itemCopy)
                {
                    BeginUpdate();

                    int index = itemCopy != null ? Items.IndexOf(itemCopy) : -1;

                    var source = chartItem.List;
                    if ((ModifierKeys & Keys.Shift) == 0)
                        source.Items.Remove(chartItem);

                    var newItem = chartItem.Clone() as StiChartItem;
                    // With single-element lists or no selection, the list is cleared and holds
                    // only the dropped clone.
                    if (AllowMultipleElements && index != -1)
                        InsertItem(index, newItem);

                    else
                    {
                        Items.Clear();
                        AddItem(newItem);
                    }

                    // Converting is signaled only for items coming from a different list box,
                    // since their meter may need adapting to this list.
                    if (!ReferenceEquals(source, this))
                        ElementsConverting?.Invoke(newItem, e);

                    SelectedChartItem = newItem;

                    EndUpdate();

                    ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());
                }
            }
        }

        /// <summary>
        /// Accepts dictionary columns, variables, table elements, business objects and items from
        /// other lists with the border highlight; items from this same list are accepted without
        /// the highlight, and anything else is refused.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            if (Designer == null)
                return;

            var dictControl = e.Data.GetData(typeof(StiDictionaryControl));
            if (dictControl != null && (StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer) || StiDragDropColumnHelper.IsBusinessObjectDragged(Designer)))
            {
                e.Effect = DragDropEffects.Copy;
                ElementsDragEnter?.Invoke(this, EventArgs.Empty);
                IsDragOverFromDictionary = true;
                return;
            }

            var chartItem = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;
            if (chartItem != null && !ReferenceEquals(chartItem.List, this))
            {
                e.Effect = DragDropEffects.Copy;
                ElementsDragEnter?.Invoke(this, EventArgs.Empty);
                IsDragOverFromDictionary = true;
                return;
            }

            var valueItem = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;
            if (valueItem != null)
            {
                e.Effect = DragDropEffects.Copy;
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
            isDragOverFromDictionary = false;
            Invalidate();
        }

        /// <summary>
        /// Selection follows the item under the cursor while dragging, which sets the insertion
        /// index that OnDragDrop uses.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            var item = GetItemAt(PointToClient(Cursor.Position));
            if (item != null)
                SelectedChartItem = item;
        }
        #endregion

        #region Methods
        /// <summary>
        /// An empty list never becomes active. Every other instance of this type under Editor is
        /// deactivated before this one is marked, so at most one shows the active colors; with no
        /// Editor only this one is set.
        /// </summary>
        private void ApplyCurrentlySelected()
        {
            if (Items.Count == 0) return;

            var allColorItems = GetAll(Editor, typeof(StiChartDataColumnListBox)).Where(c => c != this).Cast<StiChartDataColumnListBox>();
            allColorItems.ToList().ForEach(c => c.IsCurrentlySelected = false);

            IsCurrentlySelected = true;
        }

        /// <summary>
        /// Recursively collects descendants whose exact runtime type equals type, so subclasses are
        /// excluded; deeper descendants come before their parents in the result, and a null control
        /// gives an empty list.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            if (control == null)
                return new List<Control>();

            var controlList = control.Controls.Cast<Control>();

            return controlList.SelectMany(ctrl => GetAll(ctrl, type))
                              .Concat(controlList)
                              .Where(c => c.GetType() == type);
        }

        /// <summary>
        /// The drag rectangle is centered on the mouse-down point; e.g. with a 4x4 drag size and
        /// origin (50,50) it spans 48 to 51, so moving to X=52 starts a drag.
        /// </summary>
        private bool IsOutsideDragZone(Point location)
        {
            int width = SystemInformation.DragSize.Width;
            int height = SystemInformation.DragSize.Height;
            Rectangle rectangle = new Rectangle(dragOrigin.X - width / 2, dragOrigin.Y - height / 2, width, height);

            return !rectangle.Contains(location);
        }

        /// <summary>
        /// The resource name comes from the enum value's name, with "White" inserted for the
        /// selected variant; for a value named SeriesLine the 6-character "Series" prefix is
        /// removed, giving "Meters.Charts.WhiteLine" when selected.
        /// </summary>
        private Image GetImage(StiChartItem item, bool isSelected)
        {
            if (item?.Image == null)
                return null;

            string color = isSelected ? "White" : "";

            if (item.Image.ToString().StartsWith("Series"))
                return StiReportDesignImages.GetImage($"Meters.Charts.{color}{item.Image.ToString().Substring(6)}");

            return StiReportDesignImages.GetImage($"Meters.{color}{item.Image}");
        }

        /// <summary>
        /// Captures the data column before removal for the event, removes the item, then selects
        /// its next or previous neighbor and refreshes the editor view.
        /// </summary>
        public void DeleteItem()
        {
            if (SelectedChartItem == null) return;

            BeginUpdate();

            var deletingDataColumn = SelectedChartItem?.Meter?.DataColumn;

            StiChartItem newItem = null;
            if (SelectedChartItem.NextItem != null)
                newItem = SelectedChartItem.NextItem;

            else if (SelectedChartItem.PrevItem != null)
                newItem = SelectedChartItem.PrevItem;

            Items.Remove(SelectedChartItem);
            SelectedChartItem = newItem;
            EndUpdate();

            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(deletingDataColumn));

            Editor?.RefreshElementView();
        }

        /// <summary>
        /// Does nothing when no item is selected, even if the list has items.
        /// </summary>
        public void Clear()
        {
            if (SelectedChartItem == null) return;

            BeginUpdate();

            Items.Clear();

            EndUpdate();

            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateClearingAllArgs());

            Editor?.RefreshElementView();
        }

        /// <summary>
        /// Editor refresh is locked while the item is removed and reinserted one position earlier,
        /// then reselected; at index 0 or with no selection nothing moves, but the change event and
        /// refresh still run; exceptions are caught and not rethrown.
        /// </summary>
        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();

                if (Editor != null)
                    Editor.LockRefresh = true;

                int index = Items.IndexOf(SelectedChartItem);

                if (index > 0)
                {
                    var item = SelectedChartItem;

                    Items.Remove(item);
                    InsertItem(index - 1, item);

                    SelectedChartItem = item;
                }

                if (Editor != null)
                    Editor.LockRefresh = false;

                EndUpdate();

                ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());

                Editor?.RefreshElementView();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The updating flag records whether BeginUpdate is still open, so the catch block releases
        /// the refresh lock and calls EndUpdate only in that case; nothing moves when the item is
        /// already last or nothing is selected.
        /// </summary>
        public void MoveItemDown()
        {
            bool updating = false;
            try
            {
                BeginUpdate();
                updating = true;

                if (Editor != null)
                    Editor.LockRefresh = true;

                int index = Items.IndexOf(SelectedChartItem);

                if (index != -1 && index < Items.Count - 1)
                {
                    var item = SelectedChartItem;

                    Items.Remove(item);
                    InsertItem(index + 1, item);

                    SelectedChartItem = item;
                }

                if (Editor != null)
                    Editor.LockRefresh = false;

                EndUpdate();
                updating = false;
                ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());

                Editor.RefreshElementView();
            }
            catch
            {
                if (updating)
                {
                    if (Editor != null)
                        Editor.LockRefresh = false;

                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Covers the close-button strip for the full height minus a 1-pixel border, shifted left
        /// past a visible vertical scrollbar to match where the button is painted.
        /// </summary>
        private void InvalidateCloseButton()
        {
            var rect = new Rectangle(
                Width - StiListBoxPainter.CloseButtonWidth - 1,
                1,
                StiListBoxPainter.CloseButtonWidth,
                Height - 2);

            if (IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;

            Invalidate(rect);
        }

        /// <summary>
        /// Resolves the row from the current cursor position converted to client coordinates;
        /// IndexFromPoint returns -1 when no row is there.
        /// </summary>
        public int GetItemIndexAt(Point p)
        {
            var local = PointToClient(Cursor.Position);
            return IndexFromPoint(local);
        }

        /// <summary>
        /// Returns null for any index outside the item range, including -1.
        /// </summary>
        public StiChartItem GetItemAt(Point p)
        {
            int index = GetItemIndexAt(p);
            if (index < 0 || index >= Items.Count) return null;

            return Items[index] as StiChartItem;
        }

        public StiChartItem GetItemAtMouse()
        {
            return GetItemAt(PointToClient(Cursor.Position));
        }

        public List<StiChartItem> ToItems()
        {
            return Items.Cast<StiChartItem>().ToList();
        }

        /// <summary>
        /// The data column is stored as "source.column"; e.g. a column Total in data source Orders
        /// gives "Orders.Total".
        /// </summary>
        public void SetSelectedItem(string text, StiDataColumn dataColumn)
        {
            if (SelectedChartItem == null) return;

            SelectedChartItem.Text = text;
            SelectedChartItem.Meter.DataColumn = dataColumn.DataSource.Name + "." + dataColumn.Name;
            InvalidateItem(SelectedIndex);
        }

        public void SetSelectedImage(StiMeterItemImage image)
        {
            if (SelectedChartItem == null) return;

            SelectedChartItem.Image = image;
            Invalidate();
        }

        public StiChartItem FirstItem()
        {
            return Items.Cast<StiChartItem>().FirstOrDefault();
        }

        public StiChartItem LastItem()
        {
            return Items.Cast<StiChartItem>().LastOrDefault();
        }

        /// <summary>
        /// Repaints only when the hovered index changes, and then both the old and new rows;
        /// InvalidateItem ignores -1.
        /// </summary>
        private void RefreshHotTracking()
        {
            var local = PointToClient(Cursor.Position);
            int index = IndexFromPoint(local);

            if (hotTrackingIndex == index) return;

            int oldHotTracking = hotTrackingIndex;
            hotTrackingIndex = index;
            InvalidateItem(oldHotTracking);
            InvalidateItem(hotTrackingIndex);
        }

        /// <summary>
        /// Ignores -1 and indexes past the end, which occur after items are removed or when nothing
        /// is hovered.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if (index == -1 || index >= Items.Count) return;

            Invalidate(GetItemRectangle(index));
        }

        /// <summary>
        /// Sets the List back-reference that drag-and-drop uses to tell which list an item came
        /// from.
        /// </summary>
        public void InsertItem(int index, StiChartItem item)
        {
            item.List = this;
            Items.Insert(index, item);
        }

        /// <summary>
        /// A null sequence is ignored, null meters are skipped by AddItem, and every item gets the
        /// Measure icon unless another image is given.
        /// </summary>
        public void AddItems(IEnumerable<StiDataColumnMeter> meters, StiMeterItemImage image = StiMeterItemImage.Measure)
        {
            if (meters == null)
                return;

            foreach (var meter in meters)
            {
                AddItem(meter, image);
            }
        }

        /// <summary>
        /// The new item takes its data column from the meter; a null image is passed through to the
        /// item unchanged.
        /// </summary>
        public StiChartItem AddItem(StiDataColumnMeter meter, StiMeterItemImage? image = null)
        {
            if (meter == null) return null;

            var dataItem = new StiChartItem(meter.DataColumn, meter, image);
            AddItem(dataItem);

            return dataItem;
        }

        public bool ItemsEqualTo(StiDataColumnMeter meter)
        {
            return this.ItemsEqualTo(new List<StiDataColumnMeter> { meter });
        }

        /// <summary>
        /// Compares by reference and in order; a different count gives false, and an empty list
        /// with no meters gives true.
        /// </summary>
        public bool ItemsEqualTo(IEnumerable<StiDataColumnMeter> meters)
        {
            var metersList = meters.ToList();

            if (metersList == null ||
                metersList.Count != this.Items.Count)
                return false;

            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as StiChartItem).Meter != metersList[i])
                    return false;
            }

            return true;
        }

        public void AddItem(StiChartItem item)
        {
            item.List = this;
            Items.Add(item);
        }

        public void SelectFirstItem()
        {
            SelectedChartItem = FirstItem();
        }

        /// <summary>
        /// The close strip's right edge is the control width minus the scrollbar width when the
        /// scrollbar is visible.
        /// </summary>
        private int GetRightFrameOfCloseButton()
        {
            return Width - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        /// <summary>
        /// The close strip is the rightmost CloseButtonWidth pixels left of any visible vertical
        /// scrollbar.
        /// </summary>
        private int GetLeftFrameOfCloseButton()
        {
            return Width - StiListBoxPainter.CloseButtonWidth - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        /// <summary>
        /// The hint area is the control's client area inset by 10 scaled pixels on every side.
        /// </summary>
        private Rectangle GetDataDragDropLabelRect()
        {
            var rect = new Rectangle(0, 0, Width, Height);
            rect.Inflate(-StiScaleUI.I10, -StiScaleUI.I10);

            return rect;
        }

        private void InvalidateCreateNewField()
        {
            this.Invalidate(this.GetCreateNewFieldRect(StiHorAlignment.Left));
        }

        /// <summary>
        /// The link band is 20 pixels tall, starting 6 pixels below the vertical middle, and the
        /// two labels sit side by side centered as a pair; e.g. band X=10, width 300 and widths 80
        /// and 120 give startX 60, a left rect at 60 with width 82 and a right one at 140 with
        /// width 122.
        /// </summary>
        private Rectangle GetCreateNewFieldRect(StiHorAlignment alignment)
        {
            if (Items.Count != 0 || !this.ShowCreateNewFieldLabel)
                return Rectangle.Empty;

            using (var font = StiElementConsts.DragDrop.Font.GetGdiFont())
            {
                var rectClickHere = this.GetDataDragDropLabelRect();
                rectClickHere = new Rectangle(rectClickHere.X, rectClickHere.Y + rectClickHere.Height / 2 + StiScaleUI.I6, rectClickHere.Width, StiScaleUI.I20);

                string label1, label2;
                GetCreateNewFieldLabels(out label1, out label2);

                int labelWidth1 = this.MeasureLabelWidth(label1, font);
                int labelWidth2 = this.MeasureLabelWidth(label2, font);
                int totalLabelWidth = labelWidth1 + labelWidth2;
                int startX = rectClickHere.X + Math.Max(0, (rectClickHere.Width - totalLabelWidth) / 2);

                var rectLabel1 = new Rectangle(startX, rectClickHere.Y, labelWidth1 + StiScaleUI.I2, rectClickHere.Height);
                var rectLabel2 = new Rectangle(startX + labelWidth1, rectClickHere.Y, labelWidth2 + StiScaleUI.I2, rectClickHere.Height);

                return alignment == StiHorAlignment.Left ? rectLabel1 : rectLabel2;
            }
        }

        /// <summary>
        /// Empty text measures as 0; otherwise the width is rounded up, using a Graphics created on
        /// this control for each call.
        /// </summary>
        private int MeasureLabelWidth(string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return 0;

            using (var graphics = this.CreateGraphics())
            {
                var size = graphics.MeasureString(text, font);
                return (int)Math.Ceiling(size.Width);
            }
        }

        /// <summary>
        /// The left part is the clickable localized "click here" followed by a comma and space; the
        /// right part is the rest of the sentence.
        /// </summary>
        private static void GetCreateNewFieldLabels(out string labelLeft, out string labelRight)
        {
            labelLeft = StiLocalization.Get("FormDictionaryDesigner", "ClickHere") + ", ";
            labelRight = Loc.GetReport("ClickHereToCreateNewField");
        }
        
        /// <summary>
        /// Raised by mouse clicks on the link and open to other callers in the assembly.
        /// </summary>
        internal void InvokeCreateNewFieldLabelClicked()
        {
            this.CreateNewFieldLabelClicked?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// AllowDrop is enabled so the drag enter, over and drop handlers receive events.
        /// </summary>
        public StiChartDataColumnListBox()
        {
            AllowDrop = true;
        }
    }
}
