/*
 * Draws a horizontal range selector over a chart and lets the user drag either end, or the band
 * between them, to pick a sub-range of decimal values. The mouse handlers turn pixel positions
 * into values with the same linear mapping that painting uses. They snap those values with
 * SnapToStep according to the element's snap settings, then write them through SelectionFrom and
 * SelectionTo, whose setters clamp, keep From at or below To, repaint and raise the change events.
 * Painting fills the background, has the GDI painter draw the chart below a header as tall as the
 * tooltips, dims the parts outside the selection, then draws the handles and value tooltips.
 * Tooltip rectangles stored during painting are reused by later mouse events for hit-testing, so
 * hit areas follow the last paint. Drag state is set on mouse down, read on move and cleared on
 * mouse up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Controls.RangeSelector
{
    /// <summary>
    /// Kept out of the designer toolbox; the control is built in code, with its colors and element
    /// passed to the constructor.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRangeSelectorControl : Panel
	{
        #region Properties

        /// <summary>
        /// Supplies the snap settings, value formatting, axis height and chart content; every
        /// snapping and painting path reads it.
        /// </summary>
        [Browsable(false)]
        private StiRangeSelectorElement Element
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return this.colors;
            }
            set
            {
                // Repaints only when a different collection object is assigned; changing colors
                // inside the same collection does not repaint from here.
                if (value != this.colors)
                {
                    this.colors = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Backing value for SelectionFrom; the constructor replaces the initial 0.
        /// </summary>
        private decimal fromValue = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Minimum { get; set; } = 0;

        /// <summary>
        /// Backing value for SelectionTo; the constructor replaces the initial 100.
        /// </summary>
        private decimal toValue = 100;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Maximum { get; set; } = 100;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionFrom
        {
            get
            {
                return this.fromValue;
            }
            set
            {
                // Clamping comes first, so the equality check compares the clamped value; an
                // out-of-range value that clamps to the current one changes nothing and raises no
                // event.
                decimal newValue = Clamp(value, this.Minimum, this.Maximum);
                if (this.fromValue != newValue)
                {
                    this.fromValue = newValue;
                    // Keeps From at or below To by dragging To along: with From 30 and To 40,
                    // setting From to 50 makes both 50. In that case only FromValueChanged is
                    // raised, not ToValueChanged.
                    if (this.fromValue > this.toValue)
                    {
                        this.toValue = this.fromValue;
                    }

                    this.Invalidate();
                    this.FromValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionTo
        {
            get
            {
                return this.toValue;
            }
            set
            {
                decimal newValue = Clamp(value, this.Minimum, this.Maximum);
                if (this.toValue != newValue)
                {
                    this.toValue = newValue;
                    // Mirror of the From setter: a To below From pulls From down with it, and only
                    // ToValueChanged is raised.
                    if (this.toValue < this.fromValue)
                    {
                        this.fromValue = this.toValue;
                    }

                    this.Invalidate();
                    this.ToValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Maps a value linearly onto the track: with Minimum 0, Maximum 100, trackStartX 10 and
        /// trackWidth 200, the value 25 gives 10 + 0.25 * 200 = 60. An empty range is treated as 1
        /// so the division cannot fail, and every clamped value then lands at trackStartX.
        /// </summary>
        private float GetPositionForValue(decimal value, float trackStartX, float trackWidth)
        {
            decimal range = this.Maximum - this.Minimum;
            if (range == 0)
            {
                range = 1;
            }

            decimal proportion = (value - this.Minimum) / range;
            return trackStartX + (float)((float)proportion * trackWidth);
        }

        private bool IsPointInTooltip(PointF point, RectangleF tooltipRect)
        {
            return tooltipRect.Contains(point);
        }

        /// <summary>
        /// Chooses what a press grabs, in priority order: the From tooltip, the To tooltip, a
        /// handle within handleHitRadius pixels horizontally, then the band between the handles'
        /// grab zones. Tooltips win over handles, so a tooltip lying over the other handle still
        /// grabs its own end. Pressing anywhere else clears the drag state.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Uses the same track geometry as OnPaint and OnMouseMove, inset by margin on both
            // sides, so hit positions match what was drawn.
            float trackStartX = margin;
            float trackEndX = this.ClientRectangle.Width - margin;
            float trackWidth = trackEndX - trackStartX;

            float fromX = GetPositionForValue(this.SelectionFrom, trackStartX, trackWidth);
            float toX = GetPositionForValue(this.SelectionTo, trackStartX, trackWidth);

            // These are the rectangles stored by the last DrawTooltip call, so hit-testing follows
            // where the tooltips were actually drawn, after any shift that avoided overlap.
            if (this.IsPointInTooltip(e.Location, this.tooltipRectFrom))
            {
                this.activeHandle = StiSliderDragHandle.From;
                this.lastHoveredHandle = StiSliderDragHandle.From;
                this.isDragging = true;
                // Capturing the mouse keeps move and up events arriving while the pointer leaves
                // the control during a drag.
                this.Capture = true;
                return;
            }

            if (this.IsPointInTooltip(e.Location, this.tooltipRectTo))
            {
                this.activeHandle = StiSliderDragHandle.To;
                this.lastHoveredHandle = StiSliderDragHandle.To;
                this.isDragging = true;
                this.Capture = true;
                return;
            }

            // When the handles are closer than the hit radius, this test runs first, so From is
            // grabbed; moving it past To then pushes To along through the setter.
            if (Math.Abs(e.X - fromX) < this.handleHitRadius)
            {
                this.activeHandle = StiSliderDragHandle.From;
                this.lastHoveredHandle = StiSliderDragHandle.From;
                this.isDragging = true;
                this.Capture = true;
                return;
            }

            if (Math.Abs(e.X - toX) < this.handleHitRadius)
            {
                this.activeHandle = StiSliderDragHandle.To;
                this.lastHoveredHandle = StiSliderDragHandle.To;
                this.isDragging = true;
                this.Capture = true;
                return;
            }

            // A band press must lie more than handleHitRadius from both handles, so handles under
            // 24 pixels apart leave no band to grab. The press pixel and both start values are
            // saved, so later moves shift the band relative to the press instead of accumulating
            // step by step.
            if (e.X > fromX + this.handleHitRadius && e.X < toX - this.handleHitRadius)
            {
                this.activeHandle = StiSliderDragHandle.Both;
                this.isDragging = true;
                this.Capture = true;
                this.dragStartX = e.X;
                this.dragStartFrom = this.SelectionFrom;
                this.dragStartTo = this.SelectionTo;
                return;
            }

            this.activeHandle = StiSliderDragHandle.None;
            this.isDragging = false;
            this.Capture = false;
        }

        /// <summary>
        /// Updates the hover state and cursor on every move, then, during a drag, turns the
        /// pointer's x into new selection values.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            float trackStartX = margin;
            float trackEndX = this.ClientRectangle.Width - margin;
            float trackWidth = trackEndX - trackStartX;
            decimal plotValueRange = this.Maximum - this.Minimum;

            float fromX = GetPositionForValue(this.SelectionFrom, trackStartX, trackWidth);
            float toX = GetPositionForValue(this.SelectionTo, trackStartX, trackWidth);

            // Handles react only from 10 pixels below the top down to trackStartY + trackRecY,
            // which is the bottom edge because ClientRectangle starts at 0.
            float trackRecY = this.ClientRectangle.Height - (10);
            float trackStartY = this.ClientRectangle.Y + (10);


            bool isOverFromHandle = Math.Abs(e.X - fromX) < this.handleHitRadius && e.Y >= trackStartY && e.Y <= trackStartY + trackRecY;
            bool isOverToHandle = Math.Abs(e.X - toX) < this.handleHitRadius && e.Y >= trackStartY && e.Y <= trackStartY + trackRecY;
            bool isOverTrack = e.X > fromX + this.handleHitRadius && e.X < toX - this.handleHitRadius && e.Y >= trackStartY && e.Y <= trackStartY + trackRecY;

            bool isOverFromTooltip = this.IsPointInTooltip(e.Location, this.tooltipRectFrom);
            bool isOverToTooltip = this.IsPointInTooltip(e.Location, this.tooltipRectTo);

            // Hover is tracked only while not dragging, so the dragged end's tooltip stays on top.
            // Leaving all handles and tooltips keeps the last hovered end instead of resetting it.
            // A repaint is requested only on a change, because this value decides which tooltip
            // OnPaint draws last.
            if (!this.isDragging)
            {
                StiSliderDragHandle oldHoveredHandle = this.lastHoveredHandle;

                if (isOverFromHandle || isOverFromTooltip)
                {
                    this.lastHoveredHandle = StiSliderDragHandle.From;
                }
                else if (isOverToHandle || isOverToTooltip)
                {
                    this.lastHoveredHandle = StiSliderDragHandle.To;
                }

                if (oldHoveredHandle != this.lastHoveredHandle)
                {
                    this.Invalidate();
                }
            }

            // The resize cursor appears over handles and tooltips only, not over the band, even
            // though the band can be dragged.
            if (isOverFromHandle || isOverToHandle || isOverFromTooltip || isOverToTooltip)
            {
                this.Cursor = Cursors.SizeWE;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            if (!this.isDragging || this.activeHandle == StiSliderDragHandle.None)
            {
                return;
            }

            if (this.activeHandle == StiSliderDragHandle.From)
            {
                // Inverse of GetPositionForValue: x 110 on a track starting at 10 and 200 wide
                // gives 0.5, and over 0..100 the value 50. The fraction is clamped to 0..1, so
                // dragging past the track pins the handle at a bound. The zero-width guard avoids
                // dividing by zero on a very narrow control.
                float percentage = (e.X - trackStartX) / (trackWidth == 0 ? 1 : trackWidth);
                percentage = Math.Max(0f, Math.Min(1f, percentage));
                decimal newValue = this.Minimum + (decimal)percentage * plotValueRange;
                // Snapping may yield a value outside the range; the setter clamps it back.
                this.SelectionFrom = this.SnapToStep(newValue);
            }
            else if (this.activeHandle == StiSliderDragHandle.To)
            {
                float percentage = (e.X - trackStartX) / (trackWidth == 0 ? 1 : trackWidth);
                percentage = Math.Max(0f, Math.Min(1f, percentage));
                decimal newValue = this.Minimum + (decimal)percentage * plotValueRange;
                this.SelectionTo = this.SnapToStep(newValue);
            }
            else if (this.activeHandle == StiSliderDragHandle.Both)
            {
                // Both ends move by the pixel distance from the press, converted to value units:
                // on a 200-pixel track over 0..100, moving 20 pixels adds 10, so a band of 20..50
                // becomes 30..60.
                float deltaX = e.X - this.dragStartX;

                float percentChange = deltaX / (trackWidth == 0 ? 1 : trackWidth);
                decimal valueChange = (decimal)percentChange * plotValueRange;

                // Each end is snapped on its own, so the width of the band can change by a step
                // when snapping; at a bound the band is shifted back to keep its width.
                decimal newFrom = this.SnapToStep(this.dragStartFrom + valueChange);
                decimal newTo = this.SnapToStep(this.dragStartTo + valueChange);

                decimal selectedRange = this.dragStartTo - this.dragStartFrom;
                // Pinned at a bound, the band keeps the width it had at the press: over 0..100,
                // the band 20..50 dragged far left becomes 0..30.
                if (newFrom < this.Minimum)
                {
                    newFrom = this.Minimum;
                    newTo = this.Minimum + selectedRange;
                }

                // Mirror of the lower-bound case: the band 20..50 dragged far right over 0..100
                // becomes 70..100.
                if (newTo > this.Maximum)
                {
                    newTo = this.Maximum;
                    newFrom = this.Maximum - selectedRange;
                }

                // From is written first; if it passes the old To, the setter pushes To up to it,
                // and the next line then sets the final To. Each setter raises its own event, so
                // one band move can raise both events.
                this.SelectionFrom = newFrom;
                this.SelectionTo = newTo;
            }
        }

        /// <summary>
        /// Ends any drag, releases capture and repaints so the handle loses its dragging color.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.isDragging = false;
            this.activeHandle = StiSliderDragHandle.None;
            this.Capture = false;
            this.Invalidate();
        }

        private string GetValueText(decimal value)
        {
            // Format for display in tooltip
            return StiRangeSelectorHelper.FormatValue(this.Element, value);
        }

        #region Dragging

        /// <summary>
        /// Rounds a value to the nearest multiple of the step chosen by the element's snap mode.
        /// Multiples count from zero, not from Minimum: with Minimum 3 and step 5 the candidates
        /// are 0, 5, 10 and so on, and the setters clamp any result outside the range. Decimal
        /// Math.Round sends halves to even, so with step 5 the value 12.5 gives 2.5, then 2, then
        /// 10, while 17.5 gives 20.
        /// </summary>
        private decimal SnapToStep(decimal value)
        {
            StiRangeSelectorSnapMode mode = this.Element.SnapMode;

            switch (mode)
            {
                case StiRangeSelectorSnapMode.Manual:
                    {
                        // Date-time values are handled here as tick counts, so the step is
                        // converted to ticks before rounding. An Auto step, or a step that
                        // converts to 0 ticks, leaves the value unchanged.
                        bool isDateTime = StiRangeSelectorHelper.IsArgumentDateTime(this.Element);

                        if (isDateTime)
                        {
                            if (this.Element.DateTimeStep == StiRangeSelectorDateTimeStep.Auto)
                            {
                                return value;
                            }

                            decimal ticksPerStep = DateTimeStepToTicks(this.Element.DateTimeStep);
                            if (ticksPerStep <= 0)
                            {
                                return value;
                            }

                            return Math.Round(value / ticksPerStep) * ticksPerStep;
                        }
                        else
                        {
                            // A missing or non-positive numeric step turns snapping off instead of
                            // dividing by zero or flipping signs.
                            decimal? wantedNumericStep = this.Element.GetNumericStep();

                            if (wantedNumericStep.HasValue == false || wantedNumericStep.Value <= 0)
                            {
                                return value;
                            }

                            var step = wantedNumericStep.Value;

                            return Math.Round(value / step) * step;
                        }
                    }

                case StiRangeSelectorSnapMode.Auto:
                    {
                        bool isDateTime = StiRangeSelectorHelper.IsArgumentDateTime(this.Element);

                        // The step is derived from the full range on every call, so it follows
                        // Minimum and Maximum, not the current selection.
                        decimal step = StiRangeSelectorHelper.CalculateAutoStep(this.Minimum, this.Maximum, isDateTime);

                        return Math.Round(value / step) * step;
                    }

                case StiRangeSelectorSnapMode.None:
                default:
                    return value;
            }
        }

        /// <summary>
        /// Month and Year are fixed spans of 30 and 365 days, so snapping lands on multiples of
        /// those spans counted from tick zero, not on calendar month or year starts. Any other step
        /// returns 0, which SnapToStep treats as no snapping.
        /// </summary>
        private decimal DateTimeStepToTicks(StiRangeSelectorDateTimeStep dateTimeStep)
        {
            switch (dateTimeStep)
            {
                case StiRangeSelectorDateTimeStep.Millisecond:
                    return TimeSpan.TicksPerMillisecond;
                case StiRangeSelectorDateTimeStep.Second:
                    return TimeSpan.TicksPerSecond;
                case StiRangeSelectorDateTimeStep.Minute:
                    return TimeSpan.TicksPerMinute;
                case StiRangeSelectorDateTimeStep.Hour:
                    return TimeSpan.TicksPerHour;
                case StiRangeSelectorDateTimeStep.Day:
                    return TimeSpan.TicksPerDay;
                case StiRangeSelectorDateTimeStep.Month:
                    return TimeSpan.FromDays(30).Ticks;
                case StiRangeSelectorDateTimeStep.Year:
                    return TimeSpan.FromDays(365).Ticks;
            }

            return 0;
        }

        #endregion

        #region Painting

        /// <summary>
        /// Draws one handle as a handleWidth-wide bar centered on x. It runs from 10 pixels below
        /// the top down to the x axis, so its height is the client height minus that offset and the
        /// painter's axis height. A dragged handle uses the selected color and the other the glyph
        /// color; both get a 2-pixel outline in the background color.
        /// </summary>
        private void DrawHandle(Graphics g, float x, bool isDragging)
        {
            Color handleColor = isDragging ? this.Colors.SelectedBackColor : this.Colors.GlyphColor;
            Color handleStrokeColor = this.Colors.BackColor;

            float offset = 10;
            int xAxisHeight = StiRangeSelectorElementGdiPainter.MeasureXAxisHeight(this.Element);
            float handleHeight = this.ClientRectangle.Height - offset - xAxisHeight;

            float handleX = x - this.handleWidth / 2f;
            float handleY = this.ClientRectangle.Y + offset;
            RectangleF handleRect = new RectangleF(handleX, handleY, this.handleWidth, handleHeight);

            using (SolidBrush brush = new SolidBrush(handleColor))
            {
                g.FillRectangle(brush, handleRect);
            }

            using (Pen pen = new Pen(handleStrokeColor, 2))
            {
                g.DrawRectangle(pen, handleX, handleY, this.handleWidth, handleHeight);
            }
        }

        /// <summary>
        /// Calculates the tooltip rectangle without drawing it
        /// </summary>
        private RectangleF CalculateTooltipRect(Graphics g, float x, decimal value)
        {
            // The width is the text width plus 8 pixels on each side. The height is the text
            // height plus 4 on each side plus 8 for the arrow, so text 40 by 15 gives 56 by 31.
            // The box is centered on x at y 6 and then pushed inside the client width: at x 20 its
            // left edge would be -8 and becomes 0.
            string valueText = this.GetValueText(value);

            using (Font tooltipFont = StiFontUtils.ChangeFontSize(this.Font, this.Font.Size))
            {
                SizeF textSize = g.MeasureString(valueText, tooltipFont);

                float horizontalPadding = 8;
                float verticalPadding = 4;

                float tooltipWidth = textSize.Width + horizontalPadding * 2;
                float tooltipHeight = textSize.Height + verticalPadding * 2;

                float arrowHeight = 8;
                float totalHeight = tooltipHeight + arrowHeight;

                float tooltipX = x - tooltipWidth / 2;
                float tooltipY = 6;

                // When the control is narrower than the tooltip, the left-edge rule wins and the
                // box extends past the right edge.
                if (tooltipX < 0)
                {
                    tooltipX = 0;
                }
                else if (tooltipX + tooltipWidth > this.ClientRectangle.Width)
                {
                    tooltipX = this.ClientRectangle.Width - tooltipWidth;
                }

                return new RectangleF(tooltipX, tooltipY, tooltipWidth, totalHeight);
            }
        }

        /// <summary>
        /// Draws one value tooltip with a downward arrow pointing at x, optionally nudged away from
        /// the other tooltip, and records where it was drawn for hit-testing. avoidRect is the
        /// other tooltip's unshifted rectangle from CalculateTooltipRect.
        /// </summary>
        private void DrawTooltip(Graphics g, float x, decimal value, RectangleF? avoidRect = null, bool shiftLeft = false, bool shiftRight = false, bool isFromTooltip = false)
        {
            RectangleF tooltipRect = this.CalculateTooltipRect(g, x, value);

            string valueText = this.GetValueText(value);

            // If avoid rect provided, check for intersection and shift intelligently
            if (avoidRect.HasValue && tooltipRect.IntersectsWith(avoidRect.Value))
            {
                // The box moves by half the overlap width, and the other tooltip moves the
                // opposite way by the same amount in its own call, so together they clear the
                // overlap unless a control edge stops one of them. After the edge clamp, the box
                // is moved back so x stays inside it and the arrow stays under the box: with x at
                // 100 and the box ending at 95, its right edge is set to 100.
                RectangleF intersection = RectangleF.Intersect(tooltipRect, avoidRect.Value);
                float shiftAmount = intersection.Width / 2;

                if (shiftLeft)
                {
                    tooltipRect.X -= shiftAmount;
                    if (tooltipRect.X < 0)
                    {
                        tooltipRect.X = 0;
                    }

                    if (x > tooltipRect.Right)
                    {
                        tooltipRect.X = x - tooltipRect.Width;
                    }
                }
                else if (shiftRight)
                {
                    tooltipRect.X += shiftAmount;
                    if (tooltipRect.Right > this.ClientRectangle.Width)
                    {
                        tooltipRect.X = this.ClientRectangle.Width - tooltipRect.Width;
                    }

                    if (x < tooltipRect.X)
                    {
                        tooltipRect.X = x;
                    }
                }
            }

            // Store the tooltip rectangle for mouse hit detection
            if (isFromTooltip)
            {
                this.tooltipRectFrom = tooltipRect;
            }
            else
            {
                this.tooltipRectTo = tooltipRect;
            }

            using (Font tooltipFont = StiFontUtils.ChangeFontSize(this.Font, this.Font.Size))
            {
                int padding = 6;
                int maxPadding = 1;
                float arrowWidth = 14;
                float arrowHeight = 8;

                // The arrow is 14 by 8 pixels, centered on x, and fills the bottom 8 pixels that
                // CalculateTooltipRect reserved below the text area.
                float arrowCenterX = x;
                float arrowTop = tooltipRect.Bottom - arrowHeight;
                float arrowBottom = tooltipRect.Bottom;

                float arrowLeft = arrowCenterX - arrowWidth / 2;
                float arrowRight = arrowCenterX + arrowWidth / 2;

                // arrow width
                if (arrowLeft < tooltipRect.Left)
                {
                    // Clipping the arrow to the box keeps its base on the bottom edge when x sits
                    // near a side of the box.
                    arrowLeft = tooltipRect.Left;
                }
                if (arrowRight > tooltipRect.Right)
                {
                    arrowRight = tooltipRect.Right;
                }

                float arrowWidthFixed = arrowRight - arrowLeft;
                if (arrowWidthFixed < 2)
                {
                    arrowWidthFixed = 2;
                }

                // The free space between each box edge and the arrow base sets the size of that
                // bottom corner arc. It is 6 when at least 6 pixels are free, the free space
                // itself between 0 and 6 (at least 1), and 1 when none is free; 3 free pixels give
                // 3.
                float leftSpace = arrowLeft - tooltipRect.Left;
                float rightSpace = tooltipRect.Right - arrowRight;

                // result corner radius
                float arrowLeftPaddingRadius = (leftSpace < padding && leftSpace > 0)
                    ? Math.Max(maxPadding, leftSpace)
                    : (leftSpace > 0 ? padding : maxPadding);

                float arrowRightPaddingRadius = (rightSpace < padding && rightSpace > 0)
                    ? Math.Max(maxPadding, rightSpace)
                    : (rightSpace > 0 ? padding : maxPadding);

                using (GraphicsPath path = new GraphicsPath())
                {
                    // The outline runs clockwise from the top-left corner: top edge, top-right
                    // arc, right side, bottom-right arc, the arrow's right slope to its tip and
                    // back up, bottom-left arc, then the left side. AddArc takes the size of the
                    // arc's bounding square, so padding 6 gives 6-pixel corner arcs.
                    path.StartFigure();

                    path.AddArc(tooltipRect.Left, tooltipRect.Top, padding, padding, 180, 90); // верхний левый угол
                    path.AddLine(tooltipRect.Left + padding, tooltipRect.Top, tooltipRect.Right - padding, tooltipRect.Top); // верх
                    path.AddArc(tooltipRect.Right - padding, tooltipRect.Top, padding, padding, 270, 90); // верхний правый угол

                    path.AddLine(tooltipRect.Right, tooltipRect.Top + padding, tooltipRect.Right, tooltipRect.Bottom - arrowRightPaddingRadius - arrowHeight); // правая сторона

                    if (arrowRight <= tooltipRect.Right)
                    {
                        path.AddArc(tooltipRect.Right - arrowRightPaddingRadius, tooltipRect.Bottom - arrowRightPaddingRadius - arrowHeight, arrowRightPaddingRadius, arrowRightPaddingRadius, 0, 90);
                        path.AddLine(tooltipRect.Right - arrowRightPaddingRadius, tooltipRect.Bottom - arrowHeight, arrowRight, arrowTop);
                    }
                    else
                    {
                        path.AddLine(tooltipRect.Right, tooltipRect.Bottom - arrowHeight, arrowRight, arrowTop);
                    }

                    path.AddLine(arrowRight, arrowTop, arrowCenterX, arrowBottom);
                    path.AddLine(arrowCenterX, arrowBottom, arrowLeft, arrowTop);

                    if (arrowLeft >= tooltipRect.Left)
                    {
                        path.AddLine(arrowLeft, arrowTop, tooltipRect.Left + arrowLeftPaddingRadius, tooltipRect.Bottom - arrowHeight);
                        path.AddArc(tooltipRect.Left, tooltipRect.Bottom - arrowLeftPaddingRadius - arrowHeight, arrowLeftPaddingRadius, arrowLeftPaddingRadius, 90, 90);
                    }
                    else
                    {
                        // corner
                        path.AddLine(arrowLeft, arrowTop, tooltipRect.Left, tooltipRect.Bottom - arrowHeight);
                    }

                    path.AddLine(tooltipRect.Left, tooltipRect.Bottom - arrowLeftPaddingRadius - arrowHeight, tooltipRect.Left, tooltipRect.Top + padding);

                    path.CloseFigure();

                    // Filled with the selected color and outlined in the background color; the
                    // text below also uses the background color, so it stands out against the
                    // fill.
                    using (SolidBrush bgBrush = new SolidBrush(this.Colors.SelectedBackColor))
                    {
                        g.FillPath(bgBrush, path);
                    }

                    using (Pen borderPen = new Pen(this.Colors.BackColor, 1))
                    {
                        g.DrawPath(borderPen, path);
                    }
                }

                // Draw text
                using (SolidBrush textBrush = new SolidBrush(this.Colors.BackColor))
                {
                    // The text is centered in the box minus the arrow strip, so it sits above the
                    // arrow.
                    g.DrawString(valueText, tooltipFont, textBrush,
                        new RectangleF(
                            tooltipRect.X,
                            tooltipRect.Y,
                            tooltipRect.Width,
                            tooltipRect.Height - arrowHeight),
                        new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        });
                }
            }
        }

        /// <summary>
        /// The drawing order matters: background, chart, dimming outside the selection, handles,
        /// then tooltips, so each layer covers the one before.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            SmoothingMode oldMode = g.SmoothingMode;
            // Anti-aliasing is switched on for this paint only and restored in the finally block,
            // so the Graphics gets its old mode back even if drawing throws.
            g.SmoothingMode = SmoothingMode.AntiAlias;

            try
            {
                using (SolidBrush backgroundBrush = new SolidBrush(this.Colors.BackColor))
                {
                    g.FillRectangle(backgroundBrush, this.ClientRectangle);
                }

                this.PaintCharts(g);

                float trackStartX = margin;
                float trackEndX = this.ClientRectangle.Width - margin;
                float trackWidth = trackEndX - trackStartX;

                float fromX = this.GetPositionForValue(this.SelectionFrom, trackStartX, trackWidth);
                float toX = this.GetPositionForValue(this.SelectionTo, trackStartX, trackWidth);

                this.DrawTrackBackground(g, trackStartX, fromX, toX, trackEndX);

                bool fromDragging = this.isDragging && this.activeHandle == StiSliderDragHandle.From;
                bool toDragging = this.isDragging && this.activeHandle == StiSliderDragHandle.To;

                // The unshifted rectangles are computed up front to decide whether the tooltips
                // collide, and each is passed as the other's avoid area.
                RectangleF fromRect = this.CalculateTooltipRect(g, fromX, this.SelectionFrom);
                RectangleF toRect = this.CalculateTooltipRect(g, toX, this.SelectionTo);

                bool tooltipsIntersect = fromRect.IntersectsWith(toRect);

                if (tooltipsIntersect)
                {
                    this.DrawHandle(g, fromX, fromDragging);
                    this.DrawHandle(g, toX, toDragging);

                    // The tooltip drawn second lands on top, so the end last hovered or grabbed is
                    // drawn last and stays readable when the two overlap.
                    if (this.lastHoveredHandle == StiSliderDragHandle.To)
                    {
                        // Draw From tooltip first, shifted left
                        this.DrawTooltip(g, fromX, this.SelectionFrom, toRect, shiftLeft: true, isFromTooltip: true);
                        // Draw To tooltip last, on top, shifted right
                        this.DrawTooltip(g, toX, this.SelectionTo, fromRect, shiftRight: true, isFromTooltip: false);
                    }
                    else
                    {
                        // Draw To tooltip first, shifted right (underneath)
                        this.DrawTooltip(g, toX, this.SelectionTo, fromRect, shiftRight: true, isFromTooltip: false);
                        // Draw From tooltip last, on top, shifted left
                        this.DrawTooltip(g, fromX, this.SelectionFrom, toRect, shiftLeft: true, isFromTooltip: true);
                    }
                }
                else
                {
                    // Without overlap no shifting is needed; each tooltip still stores its
                    // rectangle for hit-testing.
                    this.DrawHandle(g, fromX, fromDragging);
                    this.DrawHandle(g, toX, toDragging);

                    this.DrawTooltip(g, fromX, this.SelectionFrom, isFromTooltip: true);
                    this.DrawTooltip(g, toX, this.SelectionTo);
                }


            }
            finally
            {
                g.SmoothingMode = oldMode;
            }
        }

        /// <summary>
        /// Covers the chart left of From and right of To with the background color at alpha 200 of
        /// 255, leaving the selected band undimmed. Each area runs from the top down to the x axis,
        /// and a handle at the track edge gives a zero-width area.
        /// </summary>
        private void DrawTrackBackground(Graphics g, float trackStartX, float fromX, float toX, float trackEndX)
        {
            int xAxisHeight = StiRangeSelectorElementGdiPainter.MeasureXAxisHeight(this.Element);

            using (SolidBrush fillActiveBrush = new SolidBrush(Color.FromArgb(200, this.Colors.BackColor)))
            {
                g.FillRectangle(fillActiveBrush, trackStartX, 0 /*top*/, fromX - trackStartX, this.ClientRectangle.Height - xAxisHeight);
            }

            using (SolidBrush fillActiveBrush = new SolidBrush(Color.FromArgb(200, this.Colors.BackColor)))
            {
                g.FillRectangle(fillActiveBrush, toX, 0 /*top*/, trackEndX - toX, this.ClientRectangle.Height - xAxisHeight);
            }
        }

        /// <summary>
        /// Lays the chart out below a header as tall as the taller tooltip, so tooltips drawn at
        /// the top do not cover it. Only the heights matter, so the rectangles are measured at x 0;
        /// with equal ends one measurement is enough, since both texts are the same.
        /// </summary>
        private void PaintCharts(Graphics g)
        {
            float minHeaderHeight;

            if (this.SelectionFrom != this.SelectionTo)
            {
                RectangleF fromRect = this.CalculateTooltipRect(g, 0, this.SelectionFrom);
                RectangleF toRect = this.CalculateTooltipRect(g, 0, this.SelectionTo);

                minHeaderHeight = Math.Max(fromRect.Height, toRect.Height);
            }
            else
            {
                RectangleF tooltip = this.CalculateTooltipRect(g, 0, this.SelectionFrom);

                minHeaderHeight = tooltip.Height;
            }

            RectangleD innerClientRectangle = new RectangleD()
            {
                X = this.ClientRectangle.X,
                Y = this.ClientRectangle.Y + minHeaderHeight,
                Width = this.ClientRectangle.Width,
                Height = this.ClientRectangle.Height - minHeaderHeight
            };
            // The painter draws the element's chart into the area left below the header.
            this.gdiPainter.PaintContent(g, innerClientRectangle, this.Element);
        }

        #endregion

        /// <summary>
        /// Returns min for values below it, max for values above it, and the value itself
        /// otherwise; the bounds are not checked against each other.
        /// </summary>
        private decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Pixels left empty on each side of the track; painting and all mouse handling inset by
        /// this amount.
        /// </summary>
        private float margin = 10f;
        private float handleWidth = 4f;
        /// <summary>
        /// Half-width in pixels of a handle's grab zone: a handle reacts within 12 pixels either
        /// side of its line, and the band only beyond that.
        /// </summary>
        private float handleHitRadius = 12f;
        /// <summary>
        /// The end whose tooltip is drawn on top when the tooltips overlap; it starts as From.
        /// </summary>
        private StiSliderDragHandle lastHoveredHandle = StiSliderDragHandle.From;
        /// <summary>
        /// The tooltip hit rectangles stay empty until the first paint stores real ones, so no
        /// tooltip can be hit before then.
        /// </summary>
        private RectangleF tooltipRectFrom = RectangleF.Empty;
        private RectangleF tooltipRectTo = RectangleF.Empty;
        #endregion

        #region Events

        /// <summary>
        /// Raised after each real change of SelectionFrom, including during drags and in the
        /// constructor; it is not raised when From is only pulled down by a change of SelectionTo.
        /// </summary>
        public event EventHandler FromValueChanged;

        /// <summary>
        /// Raised after each real change of SelectionTo; it is not raised when To is only pushed up
        /// by a change of SelectionFrom.
        /// </summary>
        public event EventHandler ToValueChanged;

        #endregion



        #region Constructors

        /// <summary>
        /// Builds the control for one element: the value range comes from the helper's auto range
        /// for that element, and the selection starts as the whole range.
        /// </summary>
        public StiRangeSelectorControl(StiControlColorCollection colors, StiRangeSelectorElement element)
        {
            this.Colors = colors;
            this.Element = element;
            // This is the layout margin, separate from the track inset held in the margin field.
            this.Margin = new Padding(0);

            this.gdiPainter = new StiRangeSelectorElementGdiPainter();

            Report.DecimalRange range = StiRangeSelectorHelper.GetAutoRange(element);
            this.Minimum = range.From;
            this.Maximum = range.To;
            // Minimum and Maximum are set before the selection so the clamp inside the setters
            // uses the new bounds.
            this.SelectionFrom = range.From;
            this.SelectionTo = range.To;
            // Double buffering keeps the layered paint from flickering while dragging.
            this.DoubleBuffered = true;
            this.Dock = DockStyle.Fill;
        }

        #endregion

        #region Fields

        private StiControlColorCollection colors = null;
        /// <summary>
        /// Drag state: which end, or both, is being dragged. OnMouseDown writes it, OnMouseMove and
        /// OnPaint read it, and OnMouseUp clears it.
        /// </summary>
        private StiSliderDragHandle activeHandle = StiSliderDragHandle.None;
        private bool isDragging = false;
        /// <summary>
        /// The press position and the selection at the press; only band drags use them, so moves
        /// are measured from the start point.
        /// </summary>
        private float dragStartX = 0;
        private decimal dragStartFrom = 0;
        private decimal dragStartTo = 0;
        /// <summary>
        /// Draws the chart content for the element; each control has one painter, created in the
        /// constructor.
        /// </summary>
        private StiRangeSelectorElementGdiPainter gdiPainter;
        #endregion

    }
}
