/*
 * Owner-draws a list of plain strings with the same rounded-row look as the series list, but with
 * no icon, close button, deleting or reordering. Painting is done in OnPaint for every row, and
 * OnDrawItem chooses colours from the current selection and from the hot-tracked row under the
 * pointer. Selection and hot-row changes repaint only the rows involved; scrollbar messages
 * repaint the whole list.
 */
using Stimulsoft.Report.Design.Components;
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart.Design
{
    public sealed class StiStringListBox : Stimulsoft.Report.Design.Controls.StiItemListBox
    {

        #region Fields
        /// <summary>
        /// Row under the pointer, or -1 for none.
        /// </summary>
        int hotTrackingIndex = -1;
        /// <summary>
        /// Last seen selection, so its row can be repainted once SelectedIndex has moved.
        /// </summary>
        int currentSelectedIndex = -1;
        #endregion

        #region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedString
        {
            get
            {
                if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                    return null;

                // Items that are not strings read as null here, although OnDrawItem still draws
                // them through ToString.
                return this.Items[this.SelectedIndex] as string;
            }
            set
            {
                // A string not in Items gives IndexOf -1, which clears the selection.
                this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Methods.override

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Repaints the old highlight away before the base raises the change; the new row is
            // repainted after.
            if (currentSelectedIndex != -1 && currentSelectedIndex != this.SelectedIndex)
                this.InvalidateItem(currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Scrolling moves every row rectangle, so the whole control is repainted.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Items.Count == 0)
            {
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Loc.GetMain("NoElements"));
            }

            // Draws each row itself with DrawItemState.Default; OnDrawItem reads selection and hot
            // state from fields.
            this.OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, false, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            // Any item is shown through ToString, so the row text need not come from a string
            // item.
            var item = this.Items[e.Index].ToString();

            if (item == null)
                return;

            var g = e.Graphics;
            var isSelected = this.SelectedIndex == e.Index;
            var isHotTrack = e.Index == hotTrackingIndex;

            var background = StiControlPaint.GetItemBackground(isSelected, isHotTrack, this.Focused);
            var foreground = StiControlPaint.GetItemForeground(isSelected, isHotTrack, this.Focused);
            var rect = e.Bounds;

            // Shrinks the row by I2 horizontally and I1 vertically so the rounded backgrounds have
            // gaps between them.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            // The first row moves down a pixel and loses one in height to clear the border from
            // OnPaintBackground.
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, background,
                StiUX.DefaultItemCornerRadius);

            this.OnPaintName(g, item, foreground, rect);
        }

        private void OnPaintName(Graphics g, string str, Color foreground, Rectangle rect)
        {
            // The text gets a further I2 inset on every side inside the background.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            TextRenderer.DrawText(g, str, this.Font, rect, foreground, flags);
        }

        private void OnPaintItems(Graphics g)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                Rectangle rect = this.GetItemRectangle(i);
                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, rect, i, DrawItemState.Default));
            }
        }
        #endregion

        #region Mouse

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.RefreshHotTracking();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // On leave the hot row is recomputed from the cursor position, so the previously hot
            // row can be repainted.
            this.RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.RefreshHotTracking();
        }

        #endregion

        #region Methods

        public int GetItemIndexAt(Point p)
        {
            return this.IndexFromPoint(p);
        }

        public string GetItemAt(Point p)
        {
            int index = this.GetItemIndexAt(p);
            if (index < 0 || index >= this.Items.Count)
                return null;

            // Non-string items give null, like SelectedString.
            return this.Items[index] as string;
        }

        private void RefreshHotTracking()
        {
            // Uses the cursor position because leave and hover events carry no coordinates.
            var point = PointToClient(Cursor.Position);
            int index = this.IndexFromPoint(point);

            if (this.hotTrackingIndex == index)
            {
                return;
            }

            int oldHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            // Repaints only the row losing and the row gaining the hot state.
            this.InvalidateItem(oldHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indexes past the end of Items.
            if (index == -1 || index >= this.Items.Count)
                return;

            var rect = this.GetItemRectangle(index);
            this.Invalidate(rect);
        }

        #endregion

        public StiStringListBox()
        {
            this.AllowDrop = true;
        }
    }
}
