/*
 * Draws a horizontal date slider on a WinForms panel and lets the user drag it with the mouse. The
 * slider has one round handle, or two in range mode, over a track with tick marks, and the
 * selected dates are shown as text above it. Painting and the mouse handlers share one geometry:
 * each builds the track rectangle from the client area through GetTrackBarRect, then maps dates to
 * x with GetHandleX and x back to dates with GetDateFromPosition, both linear in ticks between
 * Minimum and Maximum. A drag sets SelectionStart or SelectionEnd, whose setters clamp the date,
 * keep start no later than end, repaint and raise change events. Colors come from the supplied
 * collection and date text from the element's formatter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.DatePicker
{
    /// <summary>
    /// Hidden from the designer toolbox; it is built in code with a color collection and a date
    /// picker element.
    /// </summary>
    [ToolboxItem(false)]
    public class StiSliderDateControl : Panel
    {
        private StiControlColorCollection colors;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => this.colors;
            set
            {
                // The check compares references, so changing colors inside the same collection and
                // assigning it again does not repaint.
                if (value != this.colors)
                {
                    this.colors = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The Minimum and Maximum defaults are computed once per instance, when it is constructed.
        /// Setting either bound neither re-clamps the current selection nor repaints.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Minimum { get; set; } = DateTime.Today.AddYears(-1);

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Maximum { get; set; } = DateTime.Today.AddYears(1);

        public event EventHandler SelectionStartChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionStart
        {
            get => selectionStart;
            set
            {
                // The value is clamped first, so a date before Minimum becomes Minimum; an
                // unchanged result raises no event.
                var value2 = this.Clamp(value, this.Minimum, this.Maximum);
                if (selectionStart != value2)
                {
                    selectionStart = value2;
                    // In range mode, pushing start past end drags end along so that start never
                    // exceeds end. The end field changes directly, so SelectionEndChanged is not
                    // raised for it.
                    if (this.IsRangeSelection && selectionStart > selectionEnd)
                        selectionEnd = selectionStart;
                    this.Invalidate();
                    SelectionStartChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectionEndChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionEnd
        {
            get => selectionEnd;
            set
            {
                var value2 = this.Clamp(value, this.Minimum, this.Maximum);
                if (selectionEnd != value2)
                {
                    selectionEnd = value2;
                    // Unlike the start setter, this applies in single mode too. Start is pulled
                    // back through the field, without raising SelectionStartChanged.
                    if (selectionEnd < selectionStart)
                        selectionStart = selectionEnd;
                    this.Invalidate();
                    SelectionEndChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRangeSelection { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeRange SelectionRange
        {
            // A new range is built from the current values on each read.
            get => new DateTimeRange(this.SelectionStart, this.SelectionEnd);
            set
            {
                // Start is set before end. If FromDate lies past the current end in range mode,
                // end first jumps to FromDate and then takes ToDate. A ToDate earlier than
                // FromDate pulls start down to ToDate.
                this.SelectionStart = value.FromDate;
                this.SelectionEnd = value.ToDate;
            }
        }

        private StiDatePickerElement Element { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDateSelectionMode SelectionMode
        {
            get => this.IsRangeSelection ? StiDateSelectionMode.Range : StiDateSelectionMode.SingleDate;
            // Range and RangeContinuous both enable the second handle; any other mode means one
            // handle. Reading back gives Range for either of them.
            set => this.IsRangeSelection = value == StiDateSelectionMode.Range || value == StiDateSelectionMode.RangeContinuous;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiReport Report { get; set; }

        /// <summary>
        /// Only Range mode highlights the segment between the handles; every other mode draws the
        /// whole track in the plain track color.
        /// </summary>
        private StiSliderFillPathMode FillPathMode => this.SelectionMode == StiDateSelectionMode.Range ? StiSliderFillPathMode.Between : StiSliderFillPathMode.None;

        /// <summary>
        /// These static sizes are shared by all instances and are in unscaled pixels; callers
        /// multiply them by StiScale.Factor and, in places, by the element zoom.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        public static int HandleGap { get; set; } = 2;

        public static int TrackSize { get; set; } = 12;

        public StiSliderDateControl(StiControlColorCollection colors, StiDatePickerElement element)
        {
            this.Colors = colors;
            this.Element = element;
            // Report stays null when no element is given.
            this.Report = element?.Report;
            this.Margin = new Padding(0);
            // Double buffering avoids flicker, since every mouse move repaints the control.
            this.DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            // Antialiasing stays on for the track and ticks; PaintHandle raises it temporarily and
            // restores it afterwards.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brush = new SolidBrush(this.Colors.BackColor))
                g.FillRectangle(brush, this.ClientRectangle);

            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);

            // The track rectangle is rounded to integers here and in the mouse handlers, so
            // painted handles and hit areas line up.
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();
            this.PaintTrack(g, trackRect);
            this.PaintTicks(g, trackRect);

            var handleX = this.GetHandleX(this.SelectionStart, trackRect);
            var thumbRect = this.GetHandleRect(trackRect, handleX);
            this.PaintHandle(g, thumbRect, true);

            // The end handle and the split left and right text appear only in range mode; single
            // mode centers the start date.
            if (this.IsRangeSelection)
            {
                var handleX2 = this.GetHandleX(this.SelectionEnd, trackRect);
                var thumbRect2 = this.GetHandleRect(trackRect, handleX2);
                this.PaintHandle(g, thumbRect2, false);

                this.PaintValueTextLeft(g, this.SelectionStart);
                this.PaintValueTextRight(g, this.SelectionEnd);
            }
            else
                this.PaintValueTextCenter(g, this.SelectionStart);
        }

        private void PaintTicks(Graphics g, Rectangle trackRect)
        {
            // Each tick is StiScale.I2 long and hangs down from the top edge of the track
            // rectangle, not from its center line.
            var tickHalf = StiScale.I2;
            var color = this.GetHandleBorderColor();
            using (var pen = new Pen(color, (float)StiScale.I1))
            {
                double totalDays = (this.Maximum - this.Minimum).TotalDays;
                // A span that is empty or reversed gets no ticks.
                if (totalDays <= 0) return;

                double tickStep = this.GetTickStepDays(totalDays, trackRect.Width);
                if (tickStep <= 0) return;

                var currentDate = this.Minimum;
                // Ticks fall at Minimum plus whole multiples of the step, for as long as they stay
                // within Maximum. Maximum itself gets a tick only when a multiple lands exactly on
                // it.
                while (currentDate <= this.Maximum)
                {
                    if (currentDate > this.Maximum)
                        currentDate = this.Maximum;

                    int px = this.GetHandleX(currentDate, trackRect);
                    int y1 = trackRect.Y;
                    int y2 = trackRect.Y + tickHalf;
                    g.DrawLine(pen, px, y1, px, y2);

                    if (currentDate == this.Maximum)
                        break;

                    currentDate = currentDate.AddDays(tickStep);
                }
            }
        }

        private double GetTickStepDays(double totalDays, int trackWidth)
        {
            // Ticks aim to be 3 × I2 pixels apart. For example, if that is 6 px, a 300 px track
            // allows 50 ticks; a 730-day span then gives 14.6 days per tick, which snaps up to 30.
            int desiredTickPx = StiScale.I2 * 3;
            int maxTicks = trackWidth / desiredTickPx;
            // A track too narrow for two gaps uses the whole span as the step, which leaves ticks
            // only at the two ends.
            if (maxTicks <= 1) return totalDays;

            double stepDays = totalDays / maxTicks;
            // The raw step snaps up to 1, 30, 90 or 365 days, or to whole years beyond that: 800
            // days gives ceil(2.19) × 365 = 1095.
            if (stepDays <= 1d) return 1d;
            if (stepDays <= 30d) return 30d;
            if (stepDays <= 90d) return 90d;
            if (stepDays <= 365d) return 365d;
            return Math.Ceiling(stepDays / 365d) * 365d;
        }

        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            // The zoom here combines the element's zoom with the global scale factor.
            var zoom = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;
            double thumbSize = (TrackSize + HandleBorderSize) * zoom;
            // The track takes the area below the value text row.
            rect = this.GetFullRect(rect);

            // The track is inset on both sides by half a handle plus I2, so a handle centered at
            // either end stays inside the control. With the default sizes at zoom 1, that is 7 +
            // I2 pixels.
            double horizontalPadding = Math.Max((thumbSize / 2d) + StiScale.I2, 0);

            return new RectangleD(
                rect.X + horizontalPadding,
                rect.Y,
                rect.Width - horizontalPadding * 2,
                rect.Height);
        }

        private RectangleD GetFullRect(RectangleD rect)
        {
            var textSize = this.CalculateValueTextSize();
            rect.Y += textSize.Height;
            rect.Height -= textSize.Height;

            return rect;
        }

        private SizeF CalculateValueTextSize()
        {
            var zoom = (float)StiElementScale.Factor(this.Element);
            using (var font = Stimulsoft.Base.Drawing.StiFontUtils.ChangeFontSize(this.Font, this.Font.Size * zoom))
            {
                // In range mode the row height is measured from "A" in the unscaled font.
                // Otherwise it is the wider of the two formatted dates in the zoomed font.
                // GetFullRect only uses the height.
                if (this.IsRangeSelection)
                    return TextRenderer.MeasureText("A", this.Font);

                var sizeEnd = TextRenderer.MeasureText(GetValueText(selectionEnd), font);
                var sizeStart = TextRenderer.MeasureText(GetValueText(selectionStart), font);

                return sizeEnd.Width > sizeStart.Width ? sizeEnd : sizeStart;
            }
        }

        private void PaintValueTextCenter(Graphics g, DateTime value)
        {
            var text = GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);

            // The text is drawn with the unscaled font at a fixed y of 4, and Width / 2 is integer
            // division.
            float x = this.Width / 2 - textSize.Width / 2;
            int y = 4;

            using (var brush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, brush, x, y);
        }

        private void PaintValueTextLeft(Graphics g, DateTime value)
        {
            var text = GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);

            // The start date is left-aligned 4 px from the left edge.
            float x = 4;
            int y = 4;

            using (var brush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, brush, x, y);
        }

        private void PaintValueTextRight(Graphics g, DateTime value)
        {
            var text = GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);

            // The end date is right-aligned so that it ends 4 px before the right edge.
            float x = this.Width - textSize.Width - 4;
            int y = 4;

            using (var brush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, brush, x, y);
        }

        private string GetValueText(DateTime value)
        {
            // Formatting is left to the date picker helper, so the text follows the element's date
            // format settings.
            return StiDatePickerHelper.FormatValue(this.Element, value);
        }

        private void PaintTrack(Graphics g, Rectangle trackRect)
        {
            var zoom = StiScale.Factor;

            var centerY = trackRect.Y + trackRect.Height / 2;
            // The line stops this far short of each handle center: (12 + 2) / 2 + 2 = 9 px at
            // scale 1, using integer division. Only the global scale is applied here, not the
            // element zoom.
            var handleHalf = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * zoom);

            var x1 = this.GetHandleX(this.SelectionStart, trackRect);
            var x2 = this.GetHandleX(this.SelectionEnd, trackRect);

            // The plain track uses an I2-wide pen, and the highlighted part uses a 2.5 × Factor
            // pen.
            using (var trackPen = new Pen(this.GetTrackColor(), (float)StiScale.I2))
            using (var selectedPen = new Pen(this.GetPathColor(), (float)(StiScale.Factor * 2.5)))
            {
                var fillPathMode = this.FillPathMode;

                if (this.IsRangeSelection)
                {
                    var penLeft = trackPen;
                    var penMiddle = trackPen;
                    var penRight = trackPen;

                    // The track is split into up to three segments around the handles, and the
                    // fill mode picks which of them get the highlight pen.
                    if (fillPathMode == StiSliderFillPathMode.Left)
                        penLeft = selectedPen;
                    else if (fillPathMode == StiSliderFillPathMode.Between)
                        penMiddle = selectedPen;
                    else if (fillPathMode == StiSliderFillPathMode.Right)
                        penRight = selectedPen;
                    else if (fillPathMode == StiSliderFillPathMode.NotBetween)
                        penLeft = penRight = selectedPen;

                    // Each segment is drawn only when it has positive length; for example, a
                    // handle at the track start leaves no left segment.
                    if (x1 - handleHalf > trackRect.X)
                        g.DrawLine(penLeft, trackRect.X, centerY, x1 - handleHalf, centerY);

                    if (x1 + handleHalf + 1 < x2 - handleHalf)
                        g.DrawLine(penMiddle, x1 + handleHalf + 1, centerY, x2 - handleHalf, centerY);

                    if (x2 + handleHalf + 1 < trackRect.Right)
                        g.DrawLine(penRight, x2 + handleHalf + 1, centerY, trackRect.Right, centerY);
                }
                else
                {
                    // In single mode FillPathMode is None, so both sides keep the track pen.
                    var penLeft = trackPen;
                    var penRight = trackPen;
                    if (fillPathMode == StiSliderFillPathMode.Left)
                    {
                        penLeft = selectedPen;
                        penRight = trackPen;
                    }
                    else if (fillPathMode == StiSliderFillPathMode.Right)
                    {
                        penLeft = trackPen;
                        penRight = selectedPen;
                    }

                    if (x1 - handleHalf > trackRect.X)
                        g.DrawLine(penLeft, trackRect.X, centerY, x1 - handleHalf, centerY);

                    if (x1 + handleHalf + 1 < trackRect.Right)
                        g.DrawLine(penRight, x1 + handleHalf + 1, centerY, trackRect.Right, centerY);
                }
            }
        }

        private void PaintHandle(Graphics g, RectangleD rect, bool isStartHandle, double zoom = 1d)
        {
            var elementZoom = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;

            // The caller's smoothing mode is restored in finally, so the remaining painting keeps
            // its antialias setting even if drawing throws.
            var smoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;

                var fillColor = this.GetHandleFillColor();
                var borderColor = this.GetHandleBorderColor();

                // This reads as (start and hovering start) or (end and hovering end); a hovered
                // handle gets the selected border color.
                if (isStartHandle && isMouseOverStart || !isStartHandle && isMouseOverEnd)
                    borderColor = this.GetSelectedHandleBorderColor();

                using (var brush = new SolidBrush(fillColor))
                using (var pen = new Pen(borderColor, (float)(HandleBorderSize * elementZoom)))
                {
                    pen.Alignment = PenAlignment.Center;

                    // When the fill is translucent, the element's back color is painted first, so
                    // the track line under the handle is covered.
                    if (fillColor.A != 255)
                        StiDrawing.FillEllipse(g, ((Stimulsoft.Dashboard.Components.StiElement)this.Element).BackColor, rect);

                    g.FillEllipse(brush, rect.ToRectangleF());
                    g.DrawEllipse(pen, rect.ToRectangleF());
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        private RectangleD GetHandleRect(Rectangle rect, double position, bool includeBorder = false, double zoom = 1d)
        {
            // The handle is a square of TrackSize × Factor, with no border unless includeBorder is
            // set, centered on position and on the track's vertical middle. For example, position
            // 100 on a track at Y 20, height 40, gives (94, 34, 12, 12).
            var full = zoom * StiScale.Factor;
            var borderHalf = includeBorder ? (HandleBorderSize * full) : 0;

            var trackSizeHalf = TrackSize * full;

            return new RectangleD(
                position - (trackSizeHalf + borderHalf) / 2d,
                rect.Y + (rect.Height - trackSizeHalf - borderHalf) / 2d,
                trackSizeHalf + borderHalf,
                trackSizeHalf + borderHalf);
        }

        private int GetHandleX(DateTime value, Rectangle trackRect)
        {
            // This maps linearly in ticks and truncates to int. For example, with a 10-day span, a
            // date 5 days in gives 0.5; on a track at X 10, width 200, that is x = 110. Equal
            // bounds put the handle at the track center.
            long totalTicks = this.Maximum.Ticks - this.Minimum.Ticks;
            if (totalTicks == 0)
                return trackRect.X + trackRect.Width / 2;

            long ticksFromStart = value.Ticks - this.Minimum.Ticks;
            double pos = (double)ticksFromStart / (double)totalTicks;

            return trackRect.X + (int)(pos * trackRect.Width);
        }

        private Color GetTrackColor()
        {
            return this.colors.SeparatorColor;
        }

        private Color GetPathColor()
        {
            return this.colors.SelectedBackColor;
        }

        private Color GetHandleFillColor()
        {
            return this.colors.SeparatorColor;
        }

        private Color GetHandleBorderColor()
        {
            return this.colors.GlyphColor;
        }

        private Color GetSelectedHandleBorderColor()
        {
            return this.colors.SelectedGlyphColor;
        }

        private bool IsHandleHit(Point pt, RectangleD handleRect)
        {
            // The hit area is the handle square rounded to integers and excludes the pen border.
            return handleRect.ToRectangle().Contains(pt);
        }

        private DateTime Clamp(DateTime value, DateTime min, DateTime max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// This is the inverse of GetHandleX, with the ratio clamped to [0, 1] so that dragging
        /// past either end yields Minimum or Maximum. A zero-width track returns Minimum.
        /// </summary>
        private DateTime GetDateFromPosition(int x, Rectangle trackRect)
        {
            if (trackRect.Width == 0)
                return this.Minimum;

            double ratio = (double)(x - trackRect.X) / (double)trackRect.Width;
            ratio = Math.Max(0d, Math.Min(1d, ratio));

            long totalTicks = this.Maximum.Ticks - this.Minimum.Ticks;
            // For example, x at three quarters of the track over a 100-day span gives Minimum plus
            // 75 days, before OnMouseMove truncates it to the date.
            long newTicks = this.Minimum.Ticks + (long)(ratio * totalTicks);

            return new DateTime(newTicks);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            int xStart = this.GetHandleX(this.SelectionStart, trackRect);
            var startRect = this.GetHandleRect(trackRect, xStart);

            int xEnd = this.GetHandleX(this.SelectionEnd, trackRect);
            var endRect = this.GetHandleRect(trackRect, xEnd);

            // The start handle is tested first, so where the handles overlap, the start handle is
            // grabbed. The end handle counts only in range mode.
            if (IsHandleHit(e.Location, startRect))
            {
                this.isDraggingStart = true;
                this.dragHandle = 1;
                // The offset between the cursor and the handle center is kept, so the handle does
                // not jump to the cursor when a drag begins.
                this.dragOffsetX = e.X - xStart;
                // Capturing the mouse keeps move and up events coming while the cursor is outside
                // the control.
                this.Capture = true;
            }
            else if (this.IsRangeSelection && IsHandleHit(e.Location, endRect))
            {
                this.isDraggingEnd = true;
                this.dragHandle = 2;
                this.dragOffsetX = e.X - xEnd;
                this.Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            int xStart = this.GetHandleX(this.SelectionStart, trackRect);
            var startRect = this.GetHandleRect(trackRect, xStart);

            int xEnd = this.GetHandleX(this.SelectionEnd, trackRect);
            var endRect = this.GetHandleRect(trackRect, xEnd);

            // The hover flags are recomputed on every move, dragging or not, for the border color
            // in PaintHandle.
            this.isMouseOverStart = IsHandleHit(e.Location, startRect);
            this.isMouseOverEnd = this.IsRangeSelection && IsHandleHit(e.Location, endRect);

            if (this.isDraggingStart || this.isDraggingEnd)
            {
                int dragX = e.X - this.dragOffsetX;
                var newDate = this.GetDateFromPosition(dragX, trackRect);
                // The time of day is dropped, so dragging always selects midnight of a day.
                newDate = newDate.Date;

                if (this.dragHandle == 1)
                {
                    // The setters clamp the date and keep the range ordered; in range mode,
                    // dragging start past end pushes end along.
                    this.SelectionStart = newDate;
                    if (this.IsRangeSelection && this.SelectionStart > this.SelectionEnd)
                        this.SelectionStart = this.SelectionEnd;
                }
                else if (this.dragHandle == 2)
                {
                    this.SelectionEnd = newDate;
                    if (this.SelectionEnd < this.SelectionStart)
                        this.SelectionEnd = this.SelectionStart;
                }
            }

            // The control repaints on every move, even without a drag, so that hover highlighting
            // follows the cursor.
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Any button release ends a drag and frees the mouse.
            this.isDraggingStart = false;
            this.isDraggingEnd = false;
            this.dragHandle = 0;
            this.Capture = false;
        }

        /// <summary>
        /// Both selections start at today and are not clamped against the initial bounds.
        /// </summary>
        private DateTime selectionStart = DateTime.Today;
        private DateTime selectionEnd = DateTime.Today;
        private bool isDraggingStart;
        private bool isDraggingEnd;
        private int dragOffsetX;
        /// <summary>
        /// This holds 0 when no drag is active, 1 while the start handle is dragged and 2 while the
        /// end handle is dragged.
        /// </summary>
        private int dragHandle;
        private bool isMouseOverStart;
        private bool isMouseOverEnd;
    }
}
