/*
 * A list box for chart strips that draws every row itself: a bordered swatch of the strip's brush,
 * a min-max range label and a title, plus a close button on the row under the mouse. Mouse state
 * comes together in two fields, hotTrackingIndex and isCloseButtonOver, and each change redraws
 * only the affected rows or the close-button band. Strips can be removed with the close button or
 * the Delete key, moved with Shift+Up/Down, or dragged to a new position. Dragging moves the
 * selection to the row under the cursor, and the drop then inserts the dragged strip at that
 * selected row.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Controls
{
	public sealed class StiChartStripListBox : StiItemListBox
	{
        /// <summary>
        /// Point where the last mouse press happened; a drag starts only once the pointer leaves a
        /// system drag rectangle centred here.
        /// </summary>
        private Point dragOrigin = new(0, 0);
        /// <summary>
        /// Index of the row under the pointer, or -1; only this row shows the close button.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Index that was selected before the current change, kept so its old highlight can be
        /// redrawn.
        /// </summary>
        private int currentSelectedIndex = -1;
        private bool isDragging;
        private bool isCloseButtonOver;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsCloseButtonOver
        {
            get => isCloseButtonOver;
            // Redraws the close-button band only when the value really changes, so mouse moves
            // within one state cost no repaint.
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
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartStrips SelectedStrip
        {
            // Returns null when nothing is selected, when the index is out of range, or when the
            // item is not a strip.
            get => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] as StiChartStrips : null;
            // IndexOf gives -1 for a strip that is not in Items, so setting such a strip clears
            // the selection.
            set => SelectedIndex = value != null ? Items.IndexOf(value) : -1;
        }

        public StiChartStripListBox() => AllowDrop = true;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Invalidates the previously selected row so its highlight is erased, then the newly
            // selected row, since rows are painted manually.
            if (currentSelectedIndex != -1 && currentSelectedIndex != SelectedIndex)
                InvalidateItem(currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            
            InvalidateItem(SelectedIndex);
            currentSelectedIndex = SelectedIndex;
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            // Shift is read from Control.ModifierKeys at the moment of the key press.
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
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // When the vertical scrollbar moves, the rows shift, so the whole control is
            // repainted.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Items.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, ClientRectangle, Loc.GetMain("NoElements"));

			// Rows are painted here through OnDrawItem with DrawItemState.Default; selection and
			// hover come from the control's own fields, not from the state flags.
			OnPaintItems(e.Graphics);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
			=> StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, false, false);
            
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

            var item = Items[e.Index] as StiChartStrips;
            if (item == null)
                return;

			var g = e.Graphics;
			var selected = SelectedIndex == e.Index;
			var isHotTracking = e.Index == hotTrackingIndex;
			var stripBrush = item.StripBrush;
            var titleColor = item.TitleColor;

			var backcolor = StiControlPaint.GetItemBackground(selected, isHotTracking, Focused);

			var r = e.Bounds;
			// Shrinks the row by I2 at each side and I1 at top and bottom; the first row also
			// moves down 1 pixel so it clears the top border.
			r.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
			if (e.Index == 0)
			{
				r.Y = r.Y + 1;
				r.Height = r.Height - 1;
			}

			StiButtonHelper.DrawButtonBackground(g, r, backcolor, StiUX.DefaultItemCornerRadius);
            if (isHotTracking)
                r.Width -= StiListBoxPainter.CloseButtonWidth - StiScaleUI.I4;

            OnPaintStrip(g, item, stripBrush, r);
            OnPaintAxisTitle(g, item, titleColor, r);
            OnPaintMinMax(item, g, titleColor, r);

			if (isHotTracking)
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, IsCloseButtonOver);
		}

        private Size GetMinMaxSize(StiChartStrips strip)
        {
            if (!string.IsNullOrWhiteSpace(GetMinMax(strip)))
                return TextRenderer.MeasureText(GetMinMax(strip), Font);

            return Size.Empty;
        }

        private string GetMinMax(StiChartStrips strip) => strip.MinValue + "-" + strip.MaxValue;

        private void OnPaintStrip(Graphics g, StiChartStrips strip, StiBrush stripBrush, Rectangle rect)
        {
            rect.Inflate(-StiScaleUI.I5, -StiScaleUI.I5);

            StiDrawing.FillRectangle(g, StiUX.Background, rect);
            StiDrawing.FillRectangle(g, stripBrush, rect);

            // The border is the brush's colour darkened by 40, so the swatch keeps a visible
            // outline even on pale fills.
            var stripBorderColor = StiColorUtils.Dark(StiBrush.ToColor(stripBrush), 40);
            StiDrawing.DrawRectangle(g, stripBorderColor, rect);
        }

        private void OnPaintMinMax(StiChartStrips item, Graphics g, Color foreground, Rectangle rect)
        {
            var minMaxSize = GetMinMaxSize(item);
            if (minMaxSize.IsEmpty)
                return;

            var minMaxFlags = TextFormatFlags.EndEllipsis |
                              TextFormatFlags.SingleLine |
                              TextFormatFlags.VerticalCenter;

            rect.Inflate(-StiScaleUI.I5, -StiScaleUI.I5);

            // The range label is left-aligned and centred vertically in the row after the same
            // 5-pixel inset as the swatch; for example, row height 30 becomes 20 after the inset,
            // and text height 14 gives a top offset of 3.
            var minMaxRect = new Rectangle(rect.X,
                                           rect.Y + (rect.Height - minMaxSize.Height) / 2,
                                           minMaxSize.Width,
                                           minMaxSize.Height);

            TextRenderer.DrawText(g, GetMinMax(item), Font, minMaxRect, foreground, minMaxFlags);
        }

        private void OnPaintAxisTitle(Graphics g, StiChartStrips item, Color foreground, Rectangle rect)
        {
            var titleFlags = TextFormatFlags.EndEllipsis |
                             TextFormatFlags.SingleLine |
                             TextFormatFlags.VerticalCenter;

            var minMaxSize = GetMinMaxSize(item);
            var titleRect = rect;
            // The title starts I4 in from the row edge and is pushed further right by the range
            // label's measured width, so the two texts sit side by side.
            titleRect.X += StiScaleUI.I4;
            titleRect.Width -= StiScaleUI.I4;

            if (!minMaxSize.IsEmpty)
            {
                titleRect.X += minMaxSize.Width;
                titleRect.Width -= minMaxSize.Width;
            }

            // An empty or whitespace title is replaced by the localized word for a strip in
            // parentheses.
            var title = string.IsNullOrWhiteSpace(item.Text) ? $"({Loc.Get("Chart", "Strip")})" : item.Text;
            TextRenderer.DrawText(g, title, Font, titleRect, foreground, titleFlags);
        }

        private void OnPaintItems(Graphics g)
        {
            for (var index = 0; index < Items.Count; index++)
            {
                var itemRectangle = GetItemRectangle(index);
                OnDrawItem(new DrawItemEventArgs(g, Font, itemRectangle, index, DrawItemState.Default));
            }
        }
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			Focus();
            dragOrigin = e.Location;

            var item = GetItemAt(e.Location);
            if (item == null)
                return;

			// Only the x position is tested; together with GetItemAt, a click anywhere in the
			// close-button band of any row removes that row.
			if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
			{
                this.BeginUpdate();
                item.Text = item.Text;

                var index = Items.IndexOf(item);
                Items.Remove(item);
				// After a close-button removal, the last item is selected if the removed one was
				// last; otherwise the first item is selected.
				if (Items.Count > 0)
				{
					if (index >= Items.Count)
                        SelectedIndex = Items.Count - 1;
					else
                        SelectedIndex = 0;
				}

                this.EndUpdate();
			}
            else SelectedStrip = item;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            isDragging = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

            IsCloseButtonOver =  GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();
			RefreshHotTracking();

			// A drag starts at most once per press: isDragging stays set until mouse up, drag
			// leave or drop.
			if (AllowDragItems && !isDragging && e.Button == MouseButtons.Left && IsOutsideDragZone(e.Location) && SelectedItem != null)
			{
                isDragging = true;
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

            isDragging = false;
            var draggedStrip = e.Data.GetData(typeof(StiChartStrips)) as StiChartStrips;
            if (draggedStrip == null)
                return;

            // OnDragOver keeps the selection on the row under the cursor, so the selected strip is
            // the drop target.
            var itemUnderMouse = SelectedStrip;
            if (draggedStrip == itemUnderMouse)
                return;

            this.BeginUpdate();

            // The target's index is taken before removal; for example, dragging index 0 onto index
            // 2 inserts after the target, and dragging index 3 onto index 1 inserts before it.
            var targetIndex = itemUnderMouse != null ? Items.IndexOf(itemUnderMouse) : -1;
            Items.Remove(draggedStrip);

            if (targetIndex != -1)
                Items.Insert(targetIndex, draggedStrip);

            SelectedStrip = draggedStrip;
            this.EndUpdate();
        }

        protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragOver(e);

            var draggedStrip = e.Data.GetData(typeof(StiChartStrips)) as StiChartStrips;
            // Only data that holds a strip is accepted, as a move.
            e.Effect = draggedStrip != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            isDragging = false;
            Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);

			var itemUnderMouse = GetItemAt(PointToClient(Cursor.Position));
			if (itemUnderMouse != null)
                SelectedStrip = itemUnderMouse;
        }

        private bool IsOutsideDragZone(Point location)
        {
            // These values are the full system drag size; the zone is centred on dragOrigin. With
            // a 4x4 size and origin (10,10) the zone covers x and y from 8 to 11, so moving to
            // (12,10) starts a drag.
            var halfWidth = SystemInformation.DragSize.Width;
            var halfHeight = SystemInformation.DragSize.Height;

            var zone = new Rectangle(dragOrigin.X - halfWidth / 2, dragOrigin.Y - halfHeight / 2, halfWidth, halfHeight);
            return !zone.Contains(location);
        }

        public void DeleteItem()
        {
            if (SelectedStrip == null)
                return;

            this.BeginUpdate();
            var index = SelectedIndex;
            Items.Remove(SelectedStrip);
            // The same index stays selected, so the next strip takes the selection; if the last of
            // three is deleted, index 2 is out of range and index 1 is selected.
            if (Items.Count > 0)
            {
                if (index >= Items.Count)
                    SelectedIndex = Items.Count - 1;
                else
                    SelectedIndex = index;
            }
            this.EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                // EndUpdate runs in finally, also when an exception occurs.
                BeginUpdate();

                var index = Items.IndexOf(SelectedStrip);
                // Index 0 cannot move up; the strip is removed and put back one place earlier, and
                // then selected again.
                if (index > 0)
                {
                    var item = SelectedStrip;
                    Items.Remove(item);
                    Items.Insert(index - 1, item);
                    SelectedStrip = item;
                }
            }
            catch { }
            finally { EndUpdate(); }
        }

        public void MoveItemDown()
        {
            try
            {
                BeginUpdate();

                var index = Items.IndexOf(SelectedStrip);
                // The last item cannot move down; otherwise the strip moves one place later and
                // stays selected.
                if (index < Items.Count - 1)
                {
                    var item = SelectedStrip;
                    Items.Remove(item);
                    Items.Insert(index + 1, item);
                    SelectedStrip = item;
                }
            }
            catch { }
            finally { EndUpdate(); }
        }

        private void InvalidateCloseButton()
        {
            // The band is the close-button width at the right edge, inside the 1-pixel border, for
            // the full height; it matches the range tested by the two frame methods below.
            var invalidateRect = new Rectangle(Width - StiListBoxPainter.CloseButtonWidth - 1,
                                               1,
                                               StiListBoxPainter.CloseButtonWidth,
                                               Height - 2);

            if (IsVerticalScrollBarVisible)
                invalidateRect.X -= SystemInformation.VerticalScrollBarWidth;

            Invalidate(invalidateRect);
        }

        public int GetItemIndexAt(Point p)
            => IndexFromPointV2(p);

        public StiChartStrips GetItemAt(Point p)
        {
            var index = GetItemIndexAt(p);
            return index >= 0 && index < Items.Count ? Items[index] as StiChartStrips : null;
        }

        private void RefreshHotTracking()
        {
            // Reads the live cursor position rather than event arguments, so the same method works
            // for move, hover and leave.
            var mp = PointToClient(Cursor.Position);
			var newIndex = IndexFromPointV2(mp);
            if (hotTrackingIndex == newIndex)
                return;

            var oldIndex = hotTrackingIndex;
            hotTrackingIndex = newIndex;

            // Both the old and the new row are redrawn so the close button moves with the pointer;
            // InvalidateItem ignores -1.
            InvalidateItem(oldIndex);
            InvalidateItem(hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // An index of -1 or one past the end, for example after a removal, is skipped.
            if (index == -1 || index >= Items.Count)
                return;

            Invalidate(GetItemRectangle(index));
        }

        private int GetRightFrameOfCloseButton()
            => Width - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);

        private int GetLeftFrameOfCloseButton()
            => Width - StiListBoxPainter.CloseButtonWidth - (IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
    }
}
