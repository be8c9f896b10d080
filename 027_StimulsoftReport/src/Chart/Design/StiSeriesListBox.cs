/*
 * Shows a chart's series as an owner-drawn list and lets the user delete and reorder them. Each
 * row gets a rounded background, a type icon, the series title and, on the row under the pointer,
 * a close button. Rows can be removed with the Delete key or the close button, and moved with
 * Ctrl+Up/Down or by dragging. Every structural change edits both Items and the series'
 * Chart.Series at the same index, inside BeginUpdate/EndUpdate, and then asks Editor to refresh
 * the chart. The hot row, the last selected row and the close-button state are kept in fields, so
 * only the rows that change are repainted.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart.Design
{
    public sealed class StiSeriesListBox : StiItemListBox
    {
        #region Fields
        /// <summary>
        /// Row under the pointer, or -1 for none; OnDrawItem reads it to choose colours and to show
        /// the close button.
        /// </summary>
        int hotTrackingIndex = -1;
        /// <summary>
        /// Selection seen at the last change, kept so the previously selected row can be repainted
        /// after SelectedIndex has already moved on.
        /// </summary>
        int currentSelectedIndex = -1;
        /// <summary>
        /// Pointer position at the last mouse-down; IsOutsideDragZone measures drag distance from
        /// here.
        /// </summary>
        Point dragOrigin;
        /// <summary>
        /// Set when a drag starts, so OnMouseMove does not start a second DoDragDrop; cleared on
        /// mouse-up, drop and drag-leave.
        /// </summary>
        bool isDragging;
        bool isCloseButtonOver;
        #endregion

        #region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartSeriesEditorForm Editor { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsCloseButtonOver
        {
            get
            {
                return this.isCloseButtonOver;
            }
            set
            {
                // Only a real change repaints, and then only the close-button strip rather than
                // the whole list.
                if (this.isCloseButtonOver != value)
                {
                    this.isCloseButtonOver = value;
                    this.InvalidateCloseButton();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSeries SelectedSeries
        {
            get
            {
                // Out-of-range or -1 selection reads as null, not as an exception.
                if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                    return null;

                return this.Items[this.SelectedIndex] as StiSeries;
            }
            set
            {
                // IndexOf gives -1 for a series not in Items, which clears the selection.
                this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Methods.override

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Repaint the old row so its highlight goes away; the new row is repainted after the
            // base raises the event.
            if (currentSelectedIndex != -1 && currentSelectedIndex != this.SelectedIndex)
                this.InvalidateItem(currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);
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
            // ModifierKeys is read from the keyboard state at this moment, not from the event's
            // modifiers.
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

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Scrolling moves every row rectangle, so the whole control is repainted instead of
            // single rows.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The label is drawn on an empty list; OnPaintItems then draws nothing.
            if (this.Items.Count == 0)
            {
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Loc.GetMain("NoElements"));
            }

            // All rows are drawn here with DrawItemState.Default; OnDrawItem works out selection
            // and hot state from its own fields instead.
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

            var item = this.Items[e.Index] as StiSeries;

            if (item == null)
                return;

            var g = e.Graphics;
            var isSelected = this.SelectedIndex == e.Index;
            var isHotTrack = e.Index == hotTrackingIndex;

            var background = StiControlPaint.GetItemBackground(isSelected, isHotTrack, this.Focused);
            var foreground = StiControlPaint.GetItemForeground(isSelected, isHotTrack, this.Focused);
            var rect = e.Bounds;

            // Shrinks the row by I2 on the left and right and by I1 on the top and bottom, which
            // leaves gaps between the rounded backgrounds.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            if (e.Index == 0)
            {
                // The first row moves down one pixel and loses one pixel of height so it clears
                // the border painted in OnPaintBackground.
                rect.Y++;
                rect.Height--;
            }

            StiButtonHelper.DrawButtonBackground(g, rect, background,
                StiUX.DefaultItemCornerRadius);

            if (isHotTrack)
            {
                // On the hot row the title area stops short of the close button, so the ellipsis
                // ends before the button.
                rect.Width -= StiListBoxPainter.CloseButtonWidth;
            }

            this.OnPaintName(g, item, foreground, rect);
            this.OnPaintItemImage(e, (isSelected || isHotTrack) && this.Focused);

            if (isHotTrack)
            {
                // The button is placed from the full row bounds, not from the shrunken rect.
                StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0,
                    IsCloseButtonOver);
            }
        }

        private void OnPaintItemImage(DrawItemEventArgs e, bool isSelected)
        {
            Graphics g = e.Graphics;
            // The icon is placed from the control's left edge across the full width, not from the
            // inset rect.
            Rectangle rect = new Rectangle(0, e.Bounds.Y, Width, e.Bounds.Height);

            Image image = this.GetImage(this.Items[e.Index] as StiSeries, isSelected);

            if (image == null)
                return;

            // Vertically centred: with a row height of 24 and an icon height of 16, the icon
            // starts 4 pixels below the row top.
            Rectangle imageRect = new Rectangle(
                rect.X + StiScaleUI.I3,
                rect.Y + (rect.Height - image.Height) / 2,
                image.Width,
                image.Height);

            g.DrawImage(image, imageRect);
            // The icon is disposed after each draw, so every repaint fetches it again through
            // GetImage.
            image.Dispose();
        }

        private void OnPaintName(Graphics g, StiSeries series, Color foreground, Rectangle rect)
        {
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            // Leaves I20 on the left for the icon drawn by OnPaintItemImage.
            rect.X += StiScaleUI.I20;
            rect.Width -= StiScaleUI.I20;

            TextRenderer.DrawText(g, series.Title, this.Font, rect, foreground, flags);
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
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes focus so Delete and Ctrl+Up/Down reach OnKeyDown after a click.
            this.Focus();
            this.dragOrigin = e.Location;

            var item = this.GetItemAt(e.Location);

            if (item == null)
                return;

            // Only the X coordinate is tested: with Width 200, CloseButtonWidth 16 and a visible
            // 17-pixel scrollbar, a click with 167 < X < 183 on any row counts as the close
            // button.
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                this.BeginUpdate();
                var index = this.Items.IndexOf(item);
                this.Items.Remove(item);
                ((StiSeries)item).Chart.Series.Remove(item);
                // When the removed row was the last one, the new last row is selected; otherwise
                // the first row is selected.
                if (this.Items.Count > 0)
                {
                    if (index >= this.Items.Count)
                    {
                        this.SelectedIndex = this.Items.Count - 1;
                    }
                    else
                    {
                        this.SelectedIndex = 0;
                    }
                }

                this.EndUpdate();
                this.Editor?.UpdateChartOnDesign();
            }
            else
            {
                SelectedSeries = item;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDragging = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Tracked on every move, so IsCloseButtonOver repaints the button only as the pointer
            // crosses its edges.
            this.IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();
            this.RefreshHotTracking();

            if (this.AllowDragItems)
            {
                // A drag starts only with the left button held, a selection present and the
                // pointer outside the small rectangle around dragOrigin.
                if (!isDragging && e.Button == MouseButtons.Left && this.IsOutsideDragZone(e.Location) && this.SelectedItem != null)
                {
                    isDragging = true;
                    // DoDragDrop blocks until the drop ends; the dragged series is wrapped in the
                    // private StiDraggableItem.
                    this.DoDragDrop(new StiDraggableItem(SelectedSeries), DragDropEffects.Move);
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

        #endregion

        #region Drag

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            this.isDragging = false;

            var draggableItem = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var seriesBeingDragged = draggableItem?.Series;
            if (seriesBeingDragged != null)
            {
                // OnDragOver keeps the selection on the row under the cursor, so the current
                // selection is the drop target.
                var itemToMoveTo = this.SelectedSeries;

                if (seriesBeingDragged != itemToMoveTo)
                {
                    this.BeginUpdate();

                    // Example with rows A,B,C,D: dropping A on C gives target index 2; after
                    // removal B,C,D, inserting at 2 gives B,C,A,D. Dropping D on B gives A,D,B,C.
                    var moveToIndex = (itemToMoveTo != null) ? this.Items.IndexOf(itemToMoveTo) : -1;
                    this.Items.Remove(seriesBeingDragged);
                    // Chart.Series is edited at the same index as Items, so the two must hold the
                    // series in the same order.
                    seriesBeingDragged.Chart.Series.Remove(seriesBeingDragged);
                    if (moveToIndex != -1)
                    {
                        this.Items.Insert(moveToIndex, seriesBeingDragged);
                        seriesBeingDragged.Chart.Series.Insert(moveToIndex, seriesBeingDragged);
                    }
                    this.SelectedSeries = seriesBeingDragged;

                    this.EndUpdate();
                    this.Editor?.UpdateChartOnDesign();
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Only data wrapped in StiDraggableItem is accepted; anything else shows the no-drop
            // effect.
            var draggableItem = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var seriesBeingDragged = draggableItem?.Series;
            if (seriesBeingDragged != null)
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
            this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Uses the cursor position rather than e.X/e.Y, which are screen coordinates.
            var item = GetItemAt(this.PointToClient(Cursor.Position));
            if (item != null)
            {
                this.SelectedSeries = item;
            }
        }

        /// <summary>
        /// Private wrapper, so GetData(typeof(StiDraggableItem)) matches only drags started by this
        /// class.
        /// </summary>
        private class StiDraggableItem
        {
            public StiSeries Series { get; set; }
            public StiDraggableItem(StiSeries series)
            {
                Series = series;
            }
        }
        #endregion

        #region Methods

        private Image GetImage(StiSeries item, bool isSelected)
        {
            // Drops the first three characters of the type name: a type named StiLineSeries gives
            // LineSeries.
            var itemName = item.GetType().Name.Substring(3);
            var suffix = isSelected ? "White" : "";

            // Removing 3D first lets names ending in 3D through: PieSeries3D becomes PieSeries for
            // the test, and the key gets Pie3D.
            if (itemName.Replace("3D", "").EndsWith("Series"))
            {
                // Selected or hot rows with focus ask for the White variant, for example
                // Meters.Charts.WhiteLine instead of Meters.Charts.Line.
                return StiReportDesignImages.GetImage($"Meters.Charts.{suffix}{itemName.Replace("Series", "")}");
            }

            return null;
        }

        private bool IsOutsideDragZone(Point location)
        {
            int dragWidth = SystemInformation.DragSize.Width;
            int dragHeight = SystemInformation.DragSize.Height;

            // The zone is centred on dragOrigin: a 4x4 DragSize at (50,30) gives (48,28,4,4), and
            // Contains excludes the right edge, so X = 52 is already outside.
            Rectangle dragZone = new Rectangle(dragOrigin.X - (dragWidth / 2), dragOrigin.Y - (dragHeight / 2), dragWidth, dragHeight);
            return !dragZone.Contains(location);
        }

        public void DeleteItem()
        {
            if (SelectedSeries == null)
                return;

            this.BeginUpdate();
            var index = this.SelectedIndex;
            var series = SelectedSeries;
            this.Items.Remove(series);

            // Keeping the index selects the row that slid into the gap; deleting index 2 of three
            // rows leaves two, so index 1 is selected.
            if (this.Items.Count > 0)
            {
                if (index >= this.Items.Count)
                {
                    this.SelectedIndex = this.Items.Count - 1;
                }
                else
                {
                    this.SelectedIndex = index;
                }
            }

            // The chart loses the series only after Items and the selection are settled.
            series.Chart.Series.Remove(series);

            this.EndUpdate();

            this.Editor?.UpdateChartOnDesign();
        }

        public void MoveItemUp()
        {
            try
            {
                this.BeginUpdate();
                var index = this.Items.IndexOf(SelectedSeries);
                // Index 0 cannot move up, and -1 (no selection) fails this test as well.
                if (index > 0)
                {
                    var series = SelectedSeries;
                    this.Items.Remove(series);
                    // Remove then insert at index - 1 swaps the row with its upper neighbour: B at
                    // 1 in A,B,C gives B,A,C.
                    this.Items.Insert(index - 1, series);
                    this.SelectedSeries = series;
                    
                    series.Chart.Series.Remove(series);
                    series.Chart.Series.Insert(index - 1, series);
                }
                this.EndUpdate();
                
                this.Editor?.UpdateChartOnDesign();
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
                var index = this.Items.IndexOf(SelectedSeries);
                // With no selection IndexOf gives -1, so nothing moves; the last row is already at
                // the bottom.
                if (index >= 0 && index < this.Items.Count - 1)
                {
                    var series = SelectedSeries;
                    this.Items.Remove(series);
                    this.Items.Insert(index + 1, series);
                    this.SelectedSeries = series;

                    series.Chart.Series.Remove(series);
                    series.Chart.Series.Insert(index + 1, series);
                }
            }
            catch
            {
            }
            finally
            {
                // In finally, so BeginUpdate is always balanced even when a step above throws.
                this.EndUpdate();
            }

            this.Editor?.UpdateChartOnDesign();
        }

        private void InvalidateCloseButton()
        {
            // A strip at the right edge, CloseButtonWidth wide, inset by one pixel to stay inside
            // the border.
            var reArea = new Rectangle(this.Width - StiListBoxPainter.CloseButtonWidth - 1, 1, StiListBoxPainter.CloseButtonWidth, this.Height - 2);

            // With a vertical scrollbar the button sits to its left, as in the
            // Get*FrameOfCloseButton methods.
            if (this.IsVerticalScrollBarVisible)
                reArea.X -= SystemInformation.VerticalScrollBarWidth;

            this.Invalidate(reArea);
        }

        public int GetItemIndexAt(Point p)
        {
            // IndexFromPoint returns -1 (ListBox.NoMatches) when no row is at the point.
            return this.IndexFromPoint(p);
        }

        public StiSeries GetItemAt(Point p)
        {
            int index = this.GetItemIndexAt(p);
            // Any index outside Items gives null, so callers only need a null check.
            if (index < 0 || index >= this.Items.Count)
                return null;

            return this.Items[index] as StiSeries;
        }

        private void RefreshHotTracking()
        {
            // Reads the cursor directly, because OnMouseLeave and OnMouseHover carry no
            // coordinates.
            var point = PointToClient(Cursor.Position);
            int index = this.IndexFromPoint(point);
            if (this.hotTrackingIndex == index)
            {
                return;
            }

            int oldHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            // Only the row losing and the row gaining the hot state are repainted; InvalidateItem
            // ignores -1.
            this.InvalidateItem(oldHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indexes past the end, which can remain in the fields after rows are
            // removed.
            if (index == -1 || index >= this.Items.Count)
                return;

            var rect = this.GetItemRectangle(index);
            this.Invalidate(rect);
        }

        private int GetRightFrameOfCloseButton()
        {return Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0); }

        private int GetLeftFrameOfCloseButton()
        {return Width - StiListBoxPainter.CloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0); }

        #endregion

        public StiSeriesListBox()
        {
            // Needed for the drag-and-drop handlers above to be called at all.
            this.AllowDrop = true;
        }
    }
}
