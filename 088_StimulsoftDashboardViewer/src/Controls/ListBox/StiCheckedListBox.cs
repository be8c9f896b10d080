/*
 * Owner-draws a checked list box with a fixed scaled row height, hover tracking, optional check
 * boxes, a separator row and bold marking of a search substring. OnPaint calls OnDrawItem for the
 * rows that touch the clip area, and OnDrawItem picks colors from Colors by selected and hovered
 * state before drawing background, text, separator line and check box. Mouse events recompute the
 * hovered row, repaint only the old and new rows and raise TrackingIndexChanged. When an item is
 * checked, its new state is copied onto StiComboBoxItem or StiListBoxItem objects held in Items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Components.ListBox;

namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    [ToolboxItem(false)]
    public class StiCheckedListBox : CheckedListBox
    {
        #region Fields
        /// <summary>
        /// Row under the cursor, or -1 when none; only RefreshHotTracking changes it, and
        /// OnDrawItem reads it to pick hover colors.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Selection seen by the last OnSelectedIndexChanged, kept so that row can be repainted
        /// once the selection moves away.
        /// </summary>
        private int currentSelectedIndex = -1;
        private string highlightText;
        private bool isCurrentlySelected = false;
        private StiControlColorCollection colors;
        /// <summary>
        /// Negative means no separator; otherwise rows below this index may get highlight text and
        /// row separatorIndex - 1 gets a line under it.
        /// </summary>
        private int separatorIndex = -1;
        #endregion

        #region Properties
        /// <summary>
        /// When false, OnDrawItem starts the text at the inset left edge and paints no box; setting
        /// it does not repaint by itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowCheckBoxes { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TrackingIndex
        {
            get
            {
                return this.hotTrackingIndex;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SeparatorIndex
        {
            get
            {
                return this.separatorIndex;
            }
            set
            {
                if (this.separatorIndex != value)
                {
                    this.separatorIndex = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Row height is always 32 scaled by StiScaleUI.YYI, and the setter drops the value, so
        /// callers cannot change it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get
            {
                return StiScaleUI.YYI(32);
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports OwnerDrawFixed and ignores sets; the constructor writes the base value,
        /// so OnDrawItem does the drawing.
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
        /// Hides the base property and always reads None; the real base value is set once in the
        /// constructor.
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
        /// Reads false so the control's height need not be a whole number of rows; the constructor
        /// sets the base value.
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

        /// <summary>
        /// Null or empty turns off bold matching; a change repaints the whole control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HighlightText
        {
            get
            {
                return this.highlightText;
            }
            set
            {
                if (this.highlightText != value)
                {
                    this.highlightText = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Internal flag whose only effect here is a full repaint when it changes.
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
        /// Compared by reference; the new collection gets this control as its owner, so the value
        /// must not be null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return colors;
            }
            set
            {
                if ((object)value != (object)colors)
                {
                    colors = value;
                    colors.Control = this;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTransparent { get; set; }

        /// <summary>
        /// When true, OnSelectedIndexChanged returns before the base call, so SelectedIndexChanged
        /// is not raised and currentSelectedIndex is not updated.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BlockSelectedIndexChanged { get; set; }

        /// <summary>
        /// With IsTransparent set, the getter reports Transparent whatever is stored, and the
        /// setter stores Transparent in place of the given color.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (IsTransparent)
                    return Color.Transparent;

                return base.BackColor;
            }
            set
            {
                base.BackColor = IsTransparent ? Color.Transparent : value;
            }
        }
        #endregion

        #region Events
        public event StiListBoxTrackingIndexChangedEventHandler TrackingIndexChanged;
        #endregion

        #region Methods.Override
        /// <summary>
        /// The old row is repainted before the base raises the event and the new row after, so both
        /// show their state; the index is stored last for the next change.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (BlockSelectedIndexChanged)
                return;

            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != SelectedIndex)
            {
                InvalidateItem(this.currentSelectedIndex);
            }
            base.OnSelectedIndexChanged(e);
            InvalidateItem(SelectedIndex);
            this.currentSelectedIndex = SelectedIndex;
        }

        /// <summary>
        /// The base is not called and each row is drawn with DrawItemState.Default, since
        /// OnDrawItem finds selection itself from SelectedIndex. Rows are stacked from the top, so
        /// once a drawn row is followed by one outside the clip, every later row is below it and
        /// the loop stops.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bool itemRectangleFoundAtLastTime = false;
            for (int index = 0; index < this.Items.Count; index++)
            {
                Rectangle itemRect = GetItemRectangle(index);
                if (itemRect.IntersectsWith(e.ClipRectangle))
                {
                    OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, itemRect, index, DrawItemState.Default));
                    itemRectangleFoundAtLastTime = true;
                }
                else if (itemRectangleFoundAtLastTime)
                    break;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // -1 comes from the framework when there is no item to draw.
            if (e.Index == -1)
                return;

            Graphics g = e.Graphics;

            var checkSize = StiCheckPainter.GetCheckSize();
            bool isSelected = SelectedIndex == e.Index;
            bool isTracking = e.Index == this.hotTrackingIndex;

            Color foreColor = Colors.GetForeColor(isSelected, isTracking);
            Color backColor = Colors.GetBackColor(isSelected, isTracking);
            Color glyphColor = Colors.GetGlyphColor(isSelected, isTracking);
            var drawHighlightText = !string.IsNullOrEmpty(HighlightText) && (separatorIndex < 0 || e.Index < separatorIndex);

            Rectangle itemRect = e.Bounds;
            // At scale 1, bounds (0,0,200,32) become (2,1,196,30).
            itemRect.Inflate((int)(-2 * StiScaleUI.X), (int)(-1 * StiScaleUI.Y));

            // The first row moves down and shrinks by one more scaled pixel, so (2,1,196,30)
            // becomes (2,2,196,29).
            if (e.Index == 0)
            {
                itemRect.Y += (int)StiScaleUI.Y;
                itemRect.Height -= (int)StiScaleUI.Y;
            }

            // Without highlight text and with a positive separator index, every row's full bounds,
            // not the inset rectangle, get a fixed shade picked by dark mode.
            if (!drawHighlightText && separatorIndex > 0)
            {
                var separatorItemsColor = Colors.IsDarkMode ? StiColor.Get("#20FFFFFF") : StiColor.Get("eee");

                StiDrawing.FillRectangle(g, separatorItemsColor, e.Bounds);
            }

            // Plain rows keep the control background; only hovered or selected rows get a fill.
            if (isTracking || isSelected)
            {
                StiDrawing.FillRectangle(g, backColor, itemRect);
            }

            using (StringFormat stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                // The text sits one scaled pixel lower than the inset row.
                Rectangle rectText = new Rectangle(itemRect.X, (int)(itemRect.Y + StiScaleUI.Y), itemRect.Width, itemRect.Height);
                if (this.ShowCheckBoxes)
                {
                    // Text moves right past the check box plus six scaled pixels, and its width
                    // shrinks by the same amount.
                    rectText.X += checkSize + StiScaleUI.I6;
                    rectText.Width -= checkSize + StiScaleUI.I6;
                }

                string itemText = this.Items[e.Index].ToString();
                if(drawHighlightText)
                    DrawHighlightedString(g, itemText, HighlightText, Font, foreColor, rectText);
                else
                    StiDrawing.DrawString(g, itemText, Font, foreColor, rectText, stringFormat);


                // A line goes under the first row when its text equals the localized "All" label,
                // and under the row just above the separator, one scaled pixel above the inset
                // bottom.
                if ((e.Index == 0 && itemText == StiLocHelper.LocAll) ||
                    separatorIndex >= 0 && e.Index == separatorIndex - 1)
                {
                    int y = itemRect.Bottom - StiScaleUI.I1;
                    StiDrawing.DrawLine(g, Colors.SeparatorColor, itemRect.X, y, itemRect.Right, y);
                }
            }

            if (ShowCheckBoxes)
            {
                // The box sits four scaled pixels from the left and is centered in the full
                // bounds; with height 32 and a check size of 16 its top is at Y + 8.
                var checkState = GetCheckState(GetItemCheckState(e.Index));
                var checkRect = new Rectangle(StiScaleUI.I4, e.Bounds.Y + (e.Bounds.Height - checkSize) / 2, checkSize, checkSize);
                StiCheckPainter.PaintCheckBox(g, checkRect, checkState, glyphColor, false);
            }
        }

        /// <summary>
        /// Each mouse event recomputes the hovered row from the cursor; after leaving, the cursor
        /// is outside every row, so the index becomes -1.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RefreshHotTracking();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }

        /// <summary>
        /// The base runs first; then NewValue, not CurrentValue, is copied to the item object, and
        /// Indeterminate counts as unchecked.
        /// </summary>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);

            if (ice.Index == -1)
                return;

            var comboItem = this.Items[ice.Index] as StiComboBoxItem;
            if (comboItem != null)
                comboItem.Checked = ice.NewValue == CheckState.Checked;

            var listItem = this.Items[ice.Index] as StiListBoxItem;
            if(listItem != null)
                listItem.Checked = ice.NewValue == CheckState.Checked;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Walks the text left to right with a case-insensitive invariant search, drawing plain
        /// parts in the base font and matches in bold, each trimmed to the width left. For "Alpha"
        /// with "ph": "Al" plain, "ph" bold, then no further match, so "a" is drawn plain and the
        /// loop ends.
        /// </summary>
        private void DrawHighlightedString(Graphics g, string text, string highlight, Font baseFont, Color color, Rectangle textRect)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(highlight)) return;

            var boldFont = new Font(baseFont, FontStyle.Bold);
            var brush = new SolidBrush(color);
            var x = textRect.X;
            // Centered by font height, since this path draws pieces by hand instead of using the
            // caller's StringFormat.
            var y = textRect.Y + (textRect.Height - baseFont.Height) / 2;
            var remainingWidth = textRect.Width;
            var index = 0;

            while (index < text.Length && remainingWidth > 0)
            {
                // A search from index finds the next match, so repeated matches are each drawn
                // bold in turn.
                var matchIndex = text.IndexOf(highlight, index, StringComparison.InvariantCultureIgnoreCase);

                if (matchIndex < 0)
                {
                    var remainderSegment = text.Substring(index);

                    var visibleRemainder = FitSegment(g, remainderSegment, baseFont, remainingWidth);

                    DrawSegment(g, visibleRemainder, baseFont, brush, ref x, y, ref remainingWidth);
                    break;
                }

                // Plain text before the match is drawn, then the loop runs again at the match
                // itself, where this branch is skipped and the bold part is drawn.
                if (matchIndex > index)
                {
                    // The plain segment before the match
                    var plainSegment = text.Substring(index, matchIndex - index);

                    // Single call to FitSegment
                    var fittedSegment = FitSegment(g, plainSegment, baseFont, remainingWidth);

                    DrawSegment(g, fittedSegment, baseFont, brush, ref x, y, ref remainingWidth);

                    index = matchIndex;
                    if (remainingWidth <= 0) break;
                    continue;
                }

                // Clamped so the bold piece never runs past the end of the text.
                var length = Math.Min(highlight.Length, text.Length - matchIndex);
                var boldSegment = text.Substring(matchIndex, length);

                // Single call to FitSegment for the bold part
                var fittedBoldSegment = FitSegment(g, boldSegment, boldFont, remainingWidth);

                DrawSegment(g, fittedBoldSegment, boldFont, brush, ref x, y, ref remainingWidth);

                index = matchIndex + length;
            }

            boldFont.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Measures the piece with unbounded width, rounds up and clamps to the width left, then
        /// moves x right; a 37.2-pixel piece with 30 left draws 30 wide and leaves 0, which ends
        /// the caller's loop.
        /// </summary>
        private void DrawSegment(Graphics g, string segment, Font font, Brush brush, ref int x, int y, ref int remainingWidth)
        {
            if (string.IsNullOrEmpty(segment) || remainingWidth <= 0) return;

            StringFormat sf = StringFormat.GenericTypographic;

            // Measure ONLY ONCE
            SizeF size = g.MeasureString(segment, font, int.MaxValue, sf);

            // Note: Measuring strings individually can be slightly less accurate than 
            // measuring the whole string due to Kerning, but since we want a specific 
            // visual width limit, this is expected behavior.

            int drawWidth = (int)Math.Ceiling(size.Width);

            // Ensure we don't draw past the limit
            if (drawWidth > remainingWidth) drawWidth = remainingWidth;

            // Draw
            g.DrawString(segment, font, brush, new RectangleF(x, y, drawWidth, font.Height), sf);

            // Update trackers
            x += drawWidth;
            remainingWidth -= drawWidth;
        }

        /// <summary>
        /// Returns the whole piece if it fits; otherwise drops one character at a time from the
        /// end, adding an ellipsis, until it fits, and falls back to a bare ellipsis.
        /// </summary>
        private string FitSegment(Graphics g, string segment, Font font, int width)
        {
            if (string.IsNullOrEmpty(segment)) return string.Empty;

            if (g.MeasureString(segment, font).Width <= width) return segment;

            for (int i = segment.Length - 1; i > 0; i--)
            {
                string attempt = segment.Substring(0, i) + "…";
                if (g.MeasureString(attempt, font).Width <= width)
                    return attempt;
            }

            return "…";
        }

        /// <summary>
        /// Reads the cursor position, so it works for events with no location, such as leave and
        /// hover.
        /// </summary>
        private void RefreshHotTracking()
        {
            Point point = PointToClient(Cursor.Position);
            int newIndex = this.IndexFromPointV2(point);
            if (hotTrackingIndex != newIndex)
            {
                int lastHotTracking = hotTrackingIndex;
                hotTrackingIndex = newIndex;
                InvalidateItem(lastHotTracking);
                InvalidateItem(hotTrackingIndex);
                // Raised only when the hovered row really changes, after both rows are marked for
                // repaint.
                TrackingIndexChanged?.Invoke(this, new StiListBoxTrackingIndexChangedEventArgs(newIndex));
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/3890019/handling-color-checkbox-in-the-checkedlistbox-item-custom-drawn-with-ondrawitem
        /// </summary>
        protected int IndexFromPointV2(Point pos)
        {
            // The row rectangle is checked too, so a point is accepted only when it lies
            // vertically inside the row of the returned index.
            int index = IndexFromPoint(pos);
            if (index < 0 || index >= Items.Count) return -1;

            Rectangle re = GetItemRectangle(index);
            if (pos.Y < re.Y || pos.Y > re.Bottom) return -1;
            return index;
        }

        /// <summary>
        /// Ignores -1 and indexes past the end, so callers may pass stale or empty indexes.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if (index == -1 || index >= Items.Count) return;

            Invalidate(GetItemRectangle(index));
        }

        /// <summary>
        /// Any state other than checked or unchecked maps to Indeterminate.
        /// </summary>
        private StiCheckState GetCheckState(CheckState state)
        {
            switch (state)
            {
                case CheckState.Checked: return StiCheckState.Checked;
                case CheckState.Unchecked: return StiCheckState.Unchecked;
                default: return StiCheckState.Indeterminate;
            }
        }
        #endregion

        /// <summary>
        /// UserPaint and the buffering styles send all drawing through OnPaint without flicker;
        /// base properties are set directly because the overrides ignore sets, and CheckOnClick
        /// toggles a box with a single click.
        /// </summary>
        public StiCheckedListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Colors = new StiControlColorCollection(this);
            base.BorderStyle = BorderStyle.None;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;
            CheckOnClick = true;
        }
    }
}
