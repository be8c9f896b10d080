/*
 * Lists chart strips in the designer and lets the user select, delete, reorder and drag them. Each
 * row is owner-painted with a rounded background for selection and hover, a swatch filled with the
 * strip brush, the min-max range, the title, and a close button on the hovered row. Mouse movement
 * keeps hotTrackingIndex and IsCloseButtonOver current and repaints only the rows or button column
 * that change. Delete and Ctrl+Up/Down go through DeleteItem, MoveItemUp and MoveItemDown. A left
 * drag past the system drag size starts a move drag-drop that reinserts the strip at the row under
 * the pointer.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Chart.Design
{
    public sealed class StiStripListBox : StiItemListBox
    {
        #region Fields
        /// <summary>
        /// Row under the pointer, or -1 when there is none; it drives the hover background and the
        /// close button.
        /// </summary>
        private int hotTrackingIndex = -1;

        /// <summary>
        /// Row selected at the previous selection change, kept so that row can be repainted when
        /// the selection leaves it.
        /// </summary>
        private int currentSelectedIndex = -1;

        /// <summary>
        /// Point of the last mouse press; IsOutsideDragZone measures drag distance from it.
        /// </summary>
        private Point dragOrigin;

        /// <summary>
        /// Set once a drag-drop starts so that further moves with the button held start no second
        /// one; cleared on mouse up, drop and drag leave.
        /// </summary>
        private bool isDragging;

        private bool isCloseButtonOver;
        #endregion

        #region Properties
        /// <summary>
        /// When false, a left-button drag never starts a drag-drop; keyboard and close-button edits
        /// still work.
        /// </summary>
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
            set
            {
                // Only a real change repaints the close-button column, so repeated moves inside
                // the same zone cause no redraw.
                if (this.isCloseButtonOver != value)
                {
                    this.isCloseButtonOver = value;
                    this.InvalidateCloseButton();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiStrips SelectedStrip
        {
            get
            {
                // An out-of-range index, including -1 for no selection, gives null, and a row that
                // is not a StiStrips also gives null through the as-cast.
                if (SelectedIndex < 0 || SelectedIndex >= this.Items.Count)
                    return null;

                return this.Items[SelectedIndex] as StiStrips;
            }
            set
            {
                // Null clears the selection, and a strip not in the list gives IndexOf -1, which
                // clears it as well.
                SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Methods override

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The previously selected row is repainted to drop its highlight, and the new row is
            // repainted after the base raises the event.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != SelectedIndex)
                InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            InvalidateItem(SelectedIndex);

            this.currentSelectedIndex = SelectedIndex;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Delete removes the selected strip, and Ctrl with Up or Down moves it one row; each
            // case marks the key as handled.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                this.DeleteItem();
            }

            if ((e.KeyCode == Keys.Up) && ((Control.ModifierKeys & Keys.Control) > 0))
            {
                e.Handled = true;
                this.MoveItemUp();
            }

            if ((e.KeyCode == Keys.Down) && ((Control.ModifierKeys & Keys.Control) > 0))
            {
                e.Handled = true;
                this.MoveItemDown();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // When the painter recognizes a vertical scrollbar message, the owner-drawn rows have
            // shifted, so the whole control is repainted.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An empty list shows a localized placeholder label, and OnPaintItems then has no rows
            // to draw.
            if (this.Items.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Loc.GetMain("NoElements"));

            this.OnPaintItems(e.Graphics);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Only the border is painted here; row backgrounds come from OnDrawItem.
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, false, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw, and rows that are not strips are
            // skipped too.
            if (e.Index == -1)
                return;

            StiStrips strip = this.Items[e.Index] as StiStrips;
            if (strip == null)
                return;

            var g = e.Graphics;

            bool isSelected = SelectedIndex == e.Index;
            bool isHotTracking = e.Index == this.hotTrackingIndex;

            StiBrush stripBrush = strip.StripBrush;
            Color foreground = strip.TitleColor;

            // A hidden strip gets a light grey swatch, and a hidden strip or hidden title is drawn
            // in the disabled text colour.
            if (!strip.Visible)
                stripBrush = new StiSolidBrush(Color.LightGray);

            if (!strip.TitleVisible || !strip.Visible)
                foreground = StiUX.ButtonForegroundDisabled;

            var bg = StiControlPaint.GetItemBackground(isSelected, isHotTracking, Focused);
            var rect = e.Bounds;
            // Shrinks the row by scaled margins so the rounded backgrounds of neighbouring rows
            // don't touch; the first row is moved down one more pixel.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            if (e.Index == 0)
            {
                rect.Y += 1;
                rect.Height -= 1;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, bg, StiUX.DefaultItemCornerRadius);

            // On the hovered row the content area is narrowed so the text and range stop short of
            // the close button drawn at the right.
            if (isHotTracking)
                rect.Width -= StiListBoxPainter.CloseButtonWidth - StiScaleUI.I4;

            this.OnPaintStrip(g, strip, stripBrush, rect);
            this.OnPaintAxisTitle(g, strip, foreground, rect);
            this.OnPaintMinMax(strip, g, foreground, rect);

            if (isHotTracking)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
        }

        private Size GetMinMaxSize(StiStrips strip)
        {
            // Size.Empty tells both painters to skip the range text and the title offset.
            if (!string.IsNullOrWhiteSpace(this.GetMinMax(strip)))
            {
                return TextRenderer.MeasureText(this.GetMinMax(strip), this.Font);
            }
            return Size.Empty;
        }

        private string GetMinMax(StiStrips strip)
        {
            // Joins the limits with a hyphen, for example MinValue 0 and MaxValue 100 give
            // "0-100".
            return $"{strip.MinValue}-{strip.MaxValue}";
        }

        private void OnPaintStrip(Graphics g, StiStrips strip, StiBrush stripBrush, Rectangle rect)
        {
            // The swatch is first filled with the UI background so a translucent strip brush shows
            // over it. It is then outlined in the brush colour passed to StiColorUtils.Dark with
            // 40.
            rect.Inflate(-StiScaleUI.I5, -StiScaleUI.I5);

            StiDrawing.FillRectangle(g, StiUX.Background, rect);
            StiDrawing.FillRectangle(g, stripBrush, rect);

            var pen = StiColorUtils.Dark(StiBrush.ToColor(stripBrush), 40);
            StiDrawing.DrawRectangle(g, pen, rect);
        }

        private void OnPaintMinMax(StiStrips item, Graphics g, Color foreground, Rectangle rect)
        {
            Size sizeText = this.GetMinMaxSize(item);

            if (sizeText.IsEmpty)
                return;

            var format = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            rect.Inflate(-StiScaleUI.I5, -StiScaleUI.I5);
            // Centres the text box vertically in the deflated row: a height of 30 with 15-pixel
            // text gives Y = rect.Y + 7 by integer division.
            var textRect = new Rectangle(rect.X, rect.Y + (rect.Height - sizeText.Height) / 2, sizeText.Width, sizeText.Height);
            TextRenderer.DrawText(g, this.GetMinMax(item), Font, textRect, foreground, format);
        }

        private void OnPaintAxisTitle(Graphics g, StiStrips item, Color foreground, Rectangle rect)
        {
            var format = TextFormatFlags.EndEllipsis |
                         TextFormatFlags.SingleLine |
                         TextFormatFlags.VerticalCenter;

            Size sizeText = this.GetMinMaxSize(item);
            var contentRect = rect;
            contentRect.X += StiScaleUI.I4;
            contentRect.Width -= StiScaleUI.I4;

            // The title starts after a 4-unit inset plus the measured range width, so it sits to
            // the right of the range text drawn at the row's left.
            if (!sizeText.IsEmpty)
            {
                contentRect.X += sizeText.Width;
                contentRect.Width -= sizeText.Width;
            }

            // Strips that allow style application use the list's font instead of their own, and a
            // blank title shows a localized placeholder in parentheses.
            Font font = item.AllowApplyStyle ? this.Font : item.Font;
            string text = string.IsNullOrWhiteSpace(item.Text) ? $"({Loc.Get("Chart", "Strip")})" : item.Text;

            TextRenderer.DrawText(g, text, font, contentRect, foreground, format);
        }

        private void OnPaintItems(Graphics g)
        {
            // Every row is drawn directly from OnPaint with default state; selection and hover
            // come from this control's fields, not from the state flags.
            for (int index = 0; index < this.Items.Count; index++)
            {
                var rect = this.GetItemRectangle(index);
                this.OnDrawItem(new DrawItemEventArgs(g, Font, rect, index, DrawItemState.Default));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // The press point is stored before any early return so that a later move can be
            // measured for drag detection.
            this.dragOrigin = e.Location;

            var item = this.GetItemAt(e.Location);
            if (item == null)
                return;

            // A press inside the close-button column removes the row under the pointer instead of
            // selecting it, with BeginUpdate and EndUpdate around the change.
            if (this.GetLeftFrameOfCloseButton() < e.X && this.GetRightFrameOfCloseButton() > e.X)
            {
                this.BeginUpdate();
                item.Text = item.Text;
                int index = this.Items.IndexOf(item);
                this.Items.Remove(item);

                // If the removed row was the last, the selection moves to the new last row,
                // otherwise to the first; removing index 4 from five rows leaves four, so 4 >= 4
                // selects 3.
                if (this.Items.Count > 0)
                {
                    if (index >= this.Items.Count)
                        this.SelectedIndex = this.Items.Count - 1;
                    else
                        this.SelectedIndex = 0;
                }

                this.EndUpdate();

                return;
            }

            this.SelectedStrip = item;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends the drag state and repaints so the hover and selection visuals refresh.
            this.isDragging = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover over the close button is judged by X alone, so the column counts on every row.
            this.IsCloseButtonOver = this.GetLeftFrameOfCloseButton() < e.X && e.X < this.GetRightFrameOfCloseButton();
            this.RefreshHotTracking();

            // A drag starts only with the left button, a selected item, no drag already running,
            // and the pointer outside the drag rectangle around dragOrigin.
            if (this.AllowDragItems && !this.isDragging && e.Button == MouseButtons.Left && this.IsOutsideDragZone(e.Location) && this.SelectedItem != null)
            {
                this.isDragging = true;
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
            this.isDragging = false;

            // The dropped strip moves to the index of the selected strip, which OnDragOver keeps
            // on the row under the cursor, and is then reselected.
            var strip = e.Data.GetData(typeof(StiStrips)) as StiStrips;

            if (strip != null)
            {
                StiStrips target = this.SelectedStrip;

                if (strip != target)
                {
                    this.BeginUpdate();

                    int indexTarget = target != null ? this.Items.IndexOf(target) : -1;

                    this.Items.Remove(strip);
                    if (indexTarget != -1)
                        this.Items.Insert(indexTarget, strip);

                    this.SelectedStrip = strip;

                    this.EndUpdate();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Only data carrying a StiStrips gets the Move effect; anything else is refused.
            var strip = e.Data.GetData(typeof(StiStrips)) as StiStrips;
            if (strip != null)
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

            // Selecting the row under the cursor during the drag marks the drop target for
            // OnDragDrop.
            var strip = this.GetItemAt(this.PointToClient(Cursor.Position));
            if (strip != null)
                this.SelectedStrip = strip;
        }
        #endregion

        #region Methods
        private bool IsOutsideDragZone(Point location)
        {
            var width = SystemInformation.DragSize.Width;
            var height = SystemInformation.DragSize.Height;
            // A rectangle of the system drag size is centred on dragOrigin. A 4x4 size around
            // (10,10) spans X 8 to 11, so a move to (12,10) leaves it and counts as a drag.
            var rect = new Rectangle(this.dragOrigin.X - width / 2, this.dragOrigin.Y - height / 2, width, height);
            return !rect.Contains(location);
        }

        public void DeleteItem()
        {
            if (this.SelectedStrip == null)
                return;

            this.BeginUpdate();
            int index = this.SelectedIndex;

            this.Items.Remove(this.SelectedStrip);

            // After removal the selection stays at the same index, clamped to the new last row; an
            // empty list gets no index set.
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
            // Any exception is swallowed, and EndUpdate always runs after BeginUpdate.
            try
            {
                this.BeginUpdate();
                int index = this.Items.IndexOf(SelectedStrip);
                // The first row has nothing above it, so only an index above 0 moves, by removal
                // and reinsertion one higher.
                if (index > 0)
                {
                    var testTag = SelectedStrip;
                    this.Items.Remove(testTag);
                    this.Items.Insert(index - 1, testTag);
                    this.SelectedStrip = testTag;
                }
            }
            catch
            {
            }
            finally
            {
                this.EndUpdate();
            }
        }

        public void MoveItemDown()
        {
            try
            {
                this.BeginUpdate();
                int index = this.Items.IndexOf(SelectedStrip);
                // The strip is removed, reinserted one row lower and reselected; the last row
                // stays in place.
                if (index < this.Items.Count - 1)
                {
                    var testTag = SelectedStrip;
                    this.Items.Remove(testTag);
                    this.Items.Insert(index + 1, testTag);
                    this.SelectedStrip = testTag;
                }
            }
            catch
            {
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private void InvalidateCloseButton()
        {
            // Repaints only the close-button column at the right edge, inset one pixel top and
            // bottom and shifted left by the scrollbar width when the scrollbar is visible.
            var rect = new Rectangle(this.Width - StiListBoxPainter.CloseButtonWidth - 1, 1, StiListBoxPainter.CloseButtonWidth, this.Height - 2);
            if (this.IsVerticalScrollBarVisible)
                rect.X -= SystemInformation.VerticalScrollBarWidth;

            this.Invalidate(rect);
        }

        public int GetItemIndexAt(Point p)
        {
            return this.IndexFromPoint(p);
        }

        public StiStrips GetItemAt(Point p)
        {
            int index = this.GetItemIndexAt(p);
            // Any index outside the items range, such as a no-match result from IndexFromPoint,
            // gives null.
            if (index < 0 || index >= this.Items.Count)
                return null;

            return this.Items[index] as StiStrips;
        }

        private void RefreshHotTracking()
        {
            var point = this.PointToClient(Cursor.Position);
            int index = this.IndexFromPoint(point);

            // A pointer still on the same row repaints nothing; otherwise both the old and new
            // hover rows are invalidated.
            if (this.hotTrackingIndex == index)
                return;

            int oldHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            this.InvalidateItem(oldHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // -1 and indexes beyond the list, left over after removals, are ignored.
            if (index == -1 || index >= this.Items.Count)
                return;

            this.Invalidate(this.GetItemRectangle(index));
        }

        private int GetRightFrameOfCloseButton()
        {
            // The close-button column is CloseButtonWidth wide and ends at the right edge minus
            // any scrollbar width; Width 200, a button width of 20 and no scrollbar give 180 to
            // 200.
            return Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }

        private int GetLeftFrameOfCloseButton()
        {
            return Width - StiListBoxPainter.CloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
        }
        #endregion

        #region Constructors
        public StiStripListBox()
        {
            // Lets the control receive the drag events that reorder strips.
            this.AllowDrop = true;
        }
        #endregion
    }
}
