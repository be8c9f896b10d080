/*
 * Draws and drives a horizontal range selector for a dashboard element. Rendering paints a
 * background, the element's chart content below a tooltip band, dimmed areas outside the
 * selection, two handles and value tooltips with pointers. Mouse handlers map pointer X positions
 * on a track (inset by margin on each side) to values. They snap those values according to the
 * element's snap mode and write them through SelectionFrom and SelectionTo, which clamp to
 * Minimum..Maximum, keep from ≤ to, repaint and raise change events. Drag state is set in
 * OnMouseDown, read in OnMouseMove and cleared in OnMouseUp, while tooltip rectangles are written
 * during OnRender and read back by the mouse hit tests.
 */
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.RangeSelector
{
    /// <summary>
    /// When the element's argument is date-time, snapping works in tick units, so the decimal
    /// selection values are treated as tick counts in that case.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfRangeSelectorControl : ContentControl
    {
        #region Fields
        /// <summary>
        /// The backing fields start at 0 and 100, the same as the Minimum and Maximum defaults, so
        /// from ≤ to already holds before the constructor sets real bounds.
        /// </summary>
        private decimal fromValue;
        private decimal toValue = 100;
        /// <summary>
        /// Horizontal inset of the track on each side, in pixels. For a control 220 wide, the track
        /// runs from x = 10 to x = 210, which gives a track width of 200.
        /// </summary>
        private const float margin = 10f;
        /// <summary>
        /// Drawn width of a handle, which is centred on its value's X. A handle at x = 60 therefore
        /// spans x = 58 to x = 62.
        /// </summary>
        private const float handleWidth = 4f;
        /// <summary>
        /// A pointer closer than this many pixels horizontally to a handle counts as over it. The
        /// same band is cut off both ends of the gap, so the gap can only be grabbed when the
        /// handles are more than 24 px apart.
        /// </summary>
        private const float handleHitRadius = 12f;
        private StiControlColorCollection colors;
        /// <summary>
        /// Which handle the current drag moves. It stays None between drags, and OnMouseMove
        /// ignores movement while it is None.
        /// </summary>
        private StiSliderDragHandle activeHandle = StiSliderDragHandle.None;
        private bool isDragging = false;
        /// <summary>
        /// These three are captured only for a Both drag. Each move is computed from the press
        /// point and the starting values rather than step by step, so snapping errors do not
        /// accumulate.
        /// </summary>
        private float dragStartX = 0f;
        private decimal dragStartFrom = 0;
        private decimal dragStartTo = 0;
        /// <summary>
        /// Decides which tooltip is drawn on top when the two overlap. It changes only on hover or
        /// press, so it keeps its last value after the pointer leaves.
        /// </summary>
        private StiSliderDragHandle lastHoveredHandle = StiSliderDragHandle.From;
        private StiRangeSelectorElementWpfPainter wpfPainter = null;

        //Tooltip bounds for hit testing
        private RectangleF tooltipRectFrom = RectangleF.Empty;
        /// <summary>
        /// Both stay Empty until the first render, and an empty rectangle contains no point, so no
        /// press or hover can land on a tooltip before then.
        /// </summary>
        private RectangleF tooltipRectTo = RectangleF.Empty;
        #endregion

        /// <summary>
        /// Supplies the snap mode, steps, value formatting and x-axis height. It is set once, in
        /// the constructor.
        /// </summary>
        [Browsable(false)]
        private StiRangeSelectorElement Element { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => colors;
            set
            {
                // A repaint happens only when a different collection instance is assigned.
                // Changing colours inside the current collection does not trigger one here.
                if (!ReferenceEquals(value, colors))
                {
                    colors = value;
                    InvalidateVisual();
                }
            }
        }
        /// <summary>
        /// Minimum and Maximum are plain properties: changing them neither re-clamps the current
        /// selection nor repaints, so they must be set before the selection that depends on them.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Minimum { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Maximum { get; set; } = 100;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionFrom
        {
            get
            {
                return fromValue;
            }
            set
            {
                // Example with range 0..100 and a selection of 20..50: setting 70 stores from = 70
                // and pushes to up to 70. Only FromValueChanged fires here, even when toValue
                // moves along with it. Assigning the current value changes nothing and raises no
                // event.
                var clamped = Clamp(value, Minimum, Maximum);
                if (fromValue != clamped)
                {
                    fromValue = clamped;
                    // Ensure the from value never exceeds the to value
                    if (fromValue > toValue)
                        toValue = fromValue;
                    InvalidateVisual();
                    FromValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionTo
        {
            get
            {
                return toValue;
            }
            set
            {
                // Mirror of the From setter. With a selection of 40..60, setting 30 stores to = 30
                // and pulls from down to 30, and only ToValueChanged is raised.
                var clamped = Clamp(value, Minimum, Maximum);
                if (toValue != clamped)
                {
                    toValue = clamped;
                    // Ensure the to value never goes below the from value
                    if (toValue < fromValue)
                        fromValue = toValue;
                    InvalidateVisual();
                    ToValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Each event fires once per actual change of its own value, after the repaint request.
        /// </summary>
        public event EventHandler FromValueChanged;
        public event EventHandler ToValueChanged;

        /// <summary>
        /// The order of the steps matters. Element must be set before GetAutoRange reads it, and
        /// the bounds must be set before the selection so that clamping uses them. For an auto
        /// range of 200..500, setting From to 200 first exceeds the initial toValue of 100 and
        /// pushes it to 200, and setting To then moves it to 500.
        /// </summary>
        public StiWpfRangeSelectorControl(StiControlColorCollection colors, StiRangeSelectorElement element)
        {
            this.Colors = colors;
            this.Element = element;
            this.Margin = new Thickness(0);
            this.wpfPainter = new StiRangeSelectorElementWpfPainter();

            var range = StiRangeSelectorHelper.GetAutoRange(element);
            this.Minimum = range.From;
            this.Maximum = range.To;
            this.SelectionFrom = range.From;
            this.SelectionTo = range.To;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
        }

        /// <summary>
        /// Maps a value linearly onto the track. With range 0..100, a track start of 10 and a width
        /// of 200, the value 25 lands at 10 + 200 × 0.25 = 60. A zero range is replaced by 1, so
        /// every value in a degenerate range sits at the track start.
        /// </summary>
        private float GetPositionForValue(decimal value, float trackStartX, float trackWidth)
        {
            var range = Maximum - Minimum;
            if (range == 0)
                range = 1;
            var position = (value - Minimum) / range;
            return trackStartX + trackWidth * (float)position;
        }

        private bool IsPointInTooltip(float x, float y, RectangleF tooltipRect)
        {
            return tooltipRect.Contains(x, y);
        }

        /// <summary>
        /// Tests areas in a fixed priority: From tooltip, To tooltip, From handle band, To handle
        /// band, then the gap. Where areas overlap, the From side wins because it is tested first.
        /// The handle tests look only at X, and the tooltip tests use the rectangles from the last
        /// render.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            var pos = e.GetPosition(this);
            var padding = margin;
            // Uses the same track geometry as OnRender, so presses line up with the drawn handles.
            var trackStartX = padding;
            var trackEndX = (float)ActualWidth - padding;
            var trackWidth = trackEndX - trackStartX;

            var fromX = GetPositionForValue(SelectionFrom, trackStartX, trackWidth);
            var toX = GetPositionForValue(SelectionTo, trackStartX, trackWidth);

            //First check if mouse click is in tooltip area (rects)
            if (IsPointInTooltip((float)pos.X, (float)pos.Y, tooltipRectFrom))
            {
                activeHandle = StiSliderDragHandle.From;
                lastHoveredHandle = StiSliderDragHandle.From;
                isDragging = true;
                CaptureMouse();
                return;
            }
            if (IsPointInTooltip((float)pos.X, (float)pos.Y, tooltipRectTo))
            {
                activeHandle = StiSliderDragHandle.To;
                lastHoveredHandle = StiSliderDragHandle.To;
                isDragging = true;
                CaptureMouse();
                return;
            }

            //Then check the handles and the gap between them
            if (Math.Abs((float)pos.X - fromX) < handleHitRadius)
            {
                activeHandle = StiSliderDragHandle.From;
                lastHoveredHandle = StiSliderDragHandle.From;
                isDragging = true;
                CaptureMouse();
            }
            else if (Math.Abs((float)pos.X - toX) < handleHitRadius)
            {
                activeHandle = StiSliderDragHandle.To;
                lastHoveredHandle = StiSliderDragHandle.To;
                isDragging = true;
                CaptureMouse();
            }
            else if ((pos.X > fromX + handleHitRadius) && (pos.X < toX - handleHitRadius))
            {
                // Dragging the gap moves both ends together. It keeps the start position and
                // values for offset-based moves and does not change which tooltip is on top.
                activeHandle = StiSliderDragHandle.Both;
                isDragging = true;
                CaptureMouse();
                dragStartX = (float)pos.X;
                dragStartFrom = SelectionFrom;
                dragStartTo = SelectionTo;
            }
            else
            {
                // A press anywhere else ends any drag and releases the mouse capture.
                activeHandle = StiSliderDragHandle.None;
                isDragging = false;
                ReleaseMouseCapture();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var cRect = new System.Drawing.Rectangle(0, 0, (int)ActualWidth, (int)ActualHeight);
            var padding = margin;
            var trackStartX = padding;
            var trackEndX = (float)ActualWidth - padding;
            var trackWidth = trackEndX - trackStartX;
            var range = Maximum - Minimum;
            var pos = e.GetPosition(this);

            var fromX = GetPositionForValue(SelectionFrom, trackStartX, trackWidth);
            var toX = GetPositionForValue(SelectionTo, trackStartX, trackWidth);

            // Together these give a vertical band from y = 10 down to y = ActualHeight, because
            // handleBottom + handleTop equals ActualHeight. With a height of 80, hover counts only
            // for y between 10 and 80. Tooltips are tested separately, without this band.
            var handleTop = (float)ActualHeight - 10f;
            var handleBottom = cRect.Y + 10f;
            var isOverFrom = Math.Abs((float)pos.X - fromX) < handleHitRadius &&
                             (float)pos.Y >= handleBottom && (float)pos.Y <= handleBottom + handleTop;
            var isOverTo = Math.Abs((float)pos.X - toX) < handleHitRadius &&
                           (float)pos.Y >= handleBottom && (float)pos.Y <= handleBottom + handleTop;
            var isOverBetween = (pos.X > fromX + handleHitRadius) && (pos.X < toX - handleHitRadius) &&
                                (float)pos.Y >= handleBottom && (float)pos.Y <= handleBottom + handleTop;

            var isOverTooltipFrom = IsPointInTooltip((float)pos.X, (float)pos.Y, tooltipRectFrom);
            var isOverTooltipTo = IsPointInTooltip((float)pos.X, (float)pos.Y, tooltipRectTo);

            // Hover tracking runs only when no drag is active. Leaving every area keeps the old
            // value, and the control repaints only when the on-top tooltip actually changes.
            if (!isDragging)
            {
                var oldLastHoveredHandle = lastHoveredHandle;

                if (isOverFrom || isOverTooltipFrom)
                    lastHoveredHandle = StiSliderDragHandle.From;
                else if (isOverTo || isOverTooltipTo)
                    lastHoveredHandle = StiSliderDragHandle.To;

                if (oldLastHoveredHandle != lastHoveredHandle)
                    InvalidateVisual();
            }

            // The resize cursor shows over handles and tooltips. The gap and empty areas get the
            // arrow, even during a Both drag.
            if (isOverFrom || isOverTo || isOverTooltipFrom || isOverTooltipTo)
            {
                Cursor = Cursors.SizeWE;
            }
            else
            {
                Cursor = Cursors.Arrow;
            }

            if (!isDragging || activeHandle == StiSliderDragHandle.None) return;

            if (activeHandle == StiSliderDragHandle.From)
            {
                // Example with a control 220 wide (track 10..210) and a range of 0..100: a pointer
                // at x = 110 gives 0.5 and the value 50, which is then snapped. The fraction is
                // limited to 0..1, and the setter clamps the snapped value again and pushes To if
                // From passes it.
                var x = ((float)pos.X - trackStartX) / (trackWidth == 0 ? 1 : trackWidth);
                x = Math.Max(0f, Math.Min(1f, x));
                var val = Minimum + (decimal)x * range;
                SelectionFrom = SnapToStep(val);
            }
            else if (activeHandle == StiSliderDragHandle.To)
            {
                var x = ((float)pos.X - trackStartX) / (trackWidth == 0 ? 1 : trackWidth);
                x = Math.Max(0f, Math.Min(1f, x));
                var val = Minimum + (decimal)x * range;
                SelectionTo = SnapToStep(val);
            }
            else if (activeHandle == StiSliderDragHandle.Both)
            {
                // Example with a start of 20..50, a range of 0..100 and a track width of 200:
                // moving 40 px right gives 0.2 of the range, or +20, so the selection becomes
                // 40..70 before snapping.
                var dx = (float)pos.X - dragStartX;
                var dxVal = dx / (trackWidth == 0 ? 1 : trackWidth);
                var valDelta = (decimal)dxVal * range;
                var newFrom = SnapToStep(dragStartFrom + valDelta);
                var newTo = SnapToStep(dragStartTo + valDelta);
                var rangeWidth = dragStartTo - dragStartFrom;

                // Ensure we don't exceed bounds while maintaining gap
                if (newFrom < Minimum)
                {
                    newFrom = Minimum;
                    newTo = Minimum + rangeWidth;
                }
                if (newTo > Maximum)
                {
                    newTo = Maximum;
                    newFrom = Maximum - rangeWidth;
                }

                // From is assigned before To. When moving right, From may briefly pass the old To
                // and push it up, but the final values are the same, and both change events can
                // fire.
                SelectionFrom = newFrom;
                SelectionTo = newTo;
            }
        }

        /// <summary>
        /// Any mouse-up ends the drag and repaints, so a dragged handle returns to its normal
        /// colour.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            isDragging = false;
            activeHandle = StiSliderDragHandle.None;
            ReleaseMouseCapture();
            InvalidateVisual();
        }

        /// <summary>
        /// Used both to measure and to draw tooltips, so the measured width matches the drawn text.
        /// </summary>
        private string GetValueText(decimal value)
        {
            return StiRangeSelectorHelper.FormatValue(Element, value);
        }

        /// <summary>
        /// Rounds to the nearest multiple of the step. Decimal Math.Round uses round-half-to-even
        /// by default, so with a step of 5 the value 12.5 gives 2.5, rounds to 2 and returns 10,
        /// while 13 gives 2.6, rounds to 3 and returns 15. A missing numeric step becomes 0 and
        /// disables snapping.
        /// </summary>
        private decimal SnapToStep(decimal value)
        {
            switch (Element.SnapMode)
            {
                case StiRangeSelectorSnapMode.Step:
                    {
                        var isDateTime = StiRangeSelectorHelper.IsArgumentDateTime(Element);
                        if (isDateTime)
                        {
                            var step = DateTimeStepToTicks(Element.DateTimeStep);
                            if (step > 0)
                                return Math.Round(value / step) * step;

                            return value;
                        }
                        else
                        {
                            var step = Element.GetNumericStep() ?? 0;
                            if (step > 0)
                                return Math.Round(value / step) * step;

                            return value;
                        }
                    }

                case StiRangeSelectorSnapMode.Auto:
                    {
                        var isDateTime = StiRangeSelectorHelper.IsArgumentDateTime(Element);
                        // In Auto mode the step comes from the helper, based on the current
                        // Minimum and Maximum and the argument type.
                        var autoStep = StiRangeSelectorHelper.CalculateAutoStep(Minimum, Maximum, isDateTime);
                        return Math.Round(value / autoStep) * autoStep;
                    }

                default:
                    return value;
            }
        }

        /// <summary>
        /// Month and Year are fixed lengths of 30 and 365 days. Snapping therefore lands on
        /// multiples of those tick counts counted from tick zero, not on calendar boundaries. Any
        /// other step returns 0, and the caller then leaves the value unsnapped.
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

                default:
                    return 0;
            }
        }

        /// <summary>
        /// The handle uses the selected colour while dragged and the glyph colour otherwise, with a
        /// 2 px outline in the background colour. It runs from y = 10 down to the top of the x
        /// axis, so with a height of 100 and an axis of 20 it spans y = 10 to 80. The parameter
        /// hides the field of the same name.
        /// </summary>
        private void DrawHandle(DrawingContext drawingContext, float x, bool isDragging)
        {
            var cRect = new System.Drawing.Rectangle(0, 0, (int)ActualWidth, (int)ActualHeight);
            var handleColor = isDragging ? Colors.SelectedBackColor : Colors.GlyphColor;
            var handleStroke = Colors.BackColor;

            var padding = 10f;
            var xAxisHeight = StiRangeSelectorElementGdiPainter.MeasureXAxisHeight(Element);
            var handleHeight = (float)ActualHeight - padding - xAxisHeight;
            var handleLeft = x - handleWidth / 2;
            var handleTop = cRect.Y + padding;

            var handleRect = new Rect(handleLeft, handleTop, handleWidth, handleHeight);

            // Brushes and pens are frozen where possible, because they are created on every render
            // and never changed afterwards.
            var handleBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(handleColor).ToWpfBrush(false);
            if (handleBrush.CanFreeze)
                handleBrush.Freeze();
            var handlePen = handleStroke.ToWpfBrush();
            if (handlePen.CanFreeze)
                handlePen.Freeze();
            var modernHandlePen = new System.Windows.Media.Pen(handlePen, 2);
            if (modernHandlePen.CanFreeze)
                modernHandlePen.Freeze();
            drawingContext.DrawRectangle(handleBrush, modernHandlePen, handleRect);
        }

        /// <summary>
        /// Measures the formatted value and builds the tooltip rectangle, which includes the 8 px
        /// pointer band below the body. Example: text 40 px wide at x = 5 gives a width of 56 and a
        /// left edge of −23, which is clamped to 0. The top is fixed at 6.
        /// </summary>
        private RectangleF CalculateTooltipRect(DrawingContext drawingContext, float x, decimal value)
        {
            var txt = GetValueText(value);

            var typeface = new Typeface(FontFamily?.ToString() ?? "Segoe UI");

            double fontSizePx;
            if (FontSize > 0)
            {
                // FontSize is scaled by 96/72, so 12 becomes 16. Without a positive size, 12 is
                // used.
                fontSizePx = FontSize * 96 / 72;
            }
            else
            {
                fontSizePx = 12;
            }

            var dpiScale = 1.0;
            // If the DPI cannot be read, a scale of 1 is used, so measuring still works.
            try
            {
                var dpi = VisualTreeHelper.GetDpi(this);
                dpiScale = dpi.PixelsPerDip;
            }
            catch
            {
                dpiScale = 1.0;
            }

            var ft = new FormattedText(txt, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                typeface, fontSizePx, System.Windows.Media.Brushes.Black, dpiScale);
            var textWidth = (float)ft.Width;
            var textHeight = (float)ft.Height;

            var tipPad = 8f;
            var tooltipContentHeight = textHeight + (tipPad); // vertical padding
            var pointerHeight = 8f;
            var tooltipTotalHeight = tooltipContentHeight + pointerHeight;

            var tooltipWidth = textWidth + tipPad * 2;
            var left = x - tooltipWidth / 2;
            var tooltipTop = 6f;

            // Keep inside bounds (no extra padding)
            var maxLeft = (float)Math.Max(0, ActualWidth - tooltipWidth);
            if (left < 0)
            {
                left = 0;
            }
            else if (left > maxLeft)
            {
                left = maxLeft;
            }

            return new RectangleF(left, tooltipTop, tooltipWidth, tooltipTotalHeight);
        }

        /// <summary>
        /// Recomputes the base rectangle and, when it overlaps avoidRect, shifts it by half the
        /// overlap. Each tooltip is tested against the other's unshifted rectangle, so an overlap
        /// of 20 moves From 10 left and To 10 right, and the two then meet edge to edge unless they
        /// hit a control edge.
        /// </summary>
        private void DrawTooltip(DrawingContext drawingContext, float x, decimal value, RectangleF? avoidRect = null, bool shiftLeft = false, bool shiftRight = false, bool isFromTooltip = false)
        {
            var rect = CalculateTooltipRect(drawingContext, x, value);
            var txt = GetValueText(value);

            // Shift the tooltip aside if it collides
            if (avoidRect.HasValue && rect.IntersectsWith(avoidRect.Value))
            {
                var intersection = RectangleF.Intersect(rect, avoidRect.Value);
                var shiftAmount = intersection.Width / 2;

                if (shiftLeft)
                {
                    rect.X -= shiftAmount;
                    if (rect.X < 0) rect.X = 0;
                    // If the shift moves the body past its own handle, the body is placed so that
                    // an edge sits at x and the pointer stays under it.
                    if (x > rect.Right)
                        rect.X = x - rect.Width;
                }
                else if (shiftRight)
                {
                    rect.X += shiftAmount;
                    if (rect.Right > (float)ActualWidth) rect.X = (float)ActualWidth - rect.Width;
                    if (x < rect.X)
                        rect.X = x;
                }
            }

            // Store tooltip rect for later hit testing
            if (isFromTooltip)
                tooltipRectFrom = rect;
            else
                tooltipRectTo = rect;

            var radius = 6d;
            var pointerWidth = 14f;
            var pointerHeight = 8f;

            // The pointer is a triangle, 14 wide at the top of the pointer band, with its tip at
            // the handle's X on the bottom edge. Clamping its base keeps it within the tooltip's
            // horizontal extent near the control edges.
            var pointerCenterX = x;
            var pointerTop = rect.Bottom - pointerHeight;
            var pointerBottom = rect.Bottom;

            var pointerLeft = pointerCenterX - pointerWidth / 2;
            var pointerRight = pointerCenterX + pointerWidth / 2;

            // Clamp pointer so it does not protrude outside the tooltip
            if (pointerLeft < rect.Left) pointerLeft = rect.Left;
            if (pointerRight > rect.Right) pointerRight = rect.Right;

            var brush = Colors.SelectedBackColor.ToWpfBrush();
            if (brush.CanFreeze)
                brush.Freeze();
            var pen = Colors.BackColor.ToWpfBrush();
            if (pen.CanFreeze)
                pen.Freeze();

            var tooltipPen = new System.Windows.Media.Pen(pen, 1);
            if (tooltipPen.CanFreeze)
                tooltipPen.Freeze();

            // The rounded body excludes the pointer band, so the triangle joins it from below.
            var bodyRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height - pointerHeight);
            drawingContext.DrawRoundedRectangle(brush, tooltipPen, bodyRect, radius, radius);

            var geometry = new StreamGeometry();
            using (var tipContext = geometry.Open())
            {
                tipContext.BeginFigure(new System.Windows.Point(pointerLeft, pointerTop), true, true);
                tipContext.LineTo(new System.Windows.Point(pointerCenterX, pointerBottom), true, false);
                tipContext.LineTo(new System.Windows.Point(pointerRight, pointerTop), true, false);
            }
            geometry.Freeze();

            drawingContext.DrawGeometry(brush, tooltipPen, geometry);

            // The font is computed the same way as in CalculateTooltipRect, so the drawn text
            // matches the measured width. It is drawn in the background colour on the selected
            // colour.
            var textTypeface = new Typeface(FontFamily?.ToString() ?? "Segoe UI");
            double textFontSize;
            if (FontSize > 0)
            {
                textFontSize = FontSize * 96 / 72;
            }
            else
            {
                textFontSize = 12;
            }

            var textDpiScale = 1.0;
            try
            {
                var dpi = VisualTreeHelper.GetDpi(this);
                textDpiScale = dpi.PixelsPerDip;
            }
            catch
            {
                textDpiScale = 1.0;
            }

            var formattedText = new FormattedText(
                txt,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                textTypeface,
                textFontSize,
                pen,
                textDpiScale);

            formattedText.TextAlignment = System.Windows.TextAlignment.Center;

            // With centred alignment, FormattedText is laid out around the origin's X, so the
            // origin is the body's centre, vertically offset to centre the text height.
            var textPoint = new System.Windows.Point(
                bodyRect.X + bodyRect.Width / 2,
                bodyRect.Y + (bodyRect.Height - formattedText.Height) / 2
            );

            drawingContext.DrawText(formattedText, textPoint);
        }

        /// <summary>
        /// Draws in layers, each covering the last: background, chart, dimming, handles, tooltips.
        /// An exception leaves whatever was already drawn in this frame.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            try
            {
                var cRect = new System.Drawing.Rectangle(0, 0, (int)ActualWidth, (int)ActualHeight);

                var renderWidth = (float)Math.Max(1, ActualWidth);
                var renderHeight = (float)Math.Max(1, ActualHeight);

                var backgroundBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Colors.BackColor).ToWpfBrush(false);
                if (backgroundBrush.CanFreeze)
                    backgroundBrush.Freeze();
                drawingContext.DrawRectangle(backgroundBrush,
                    null,
                    new Rect(0, 0, renderWidth, renderHeight));

                PaintCharts(drawingContext);

                var padding = margin;
                var trackStartX = padding;
                var trackEndX = (float)ActualWidth - padding;
                var trackWidth = trackEndX - trackStartX;

                var fromX = GetPositionForValue(SelectionFrom, trackStartX, trackWidth);
                var toX = GetPositionForValue(SelectionTo, trackStartX, trackWidth);

                DrawTrackBackground(drawingContext, trackStartX, fromX, toX, trackEndX);

                var fromDragging = isDragging && activeHandle == StiSliderDragHandle.From;
                var toDragging = isDragging && activeHandle == StiSliderDragHandle.To;

                //Avoid getting the tooltips overlapping

                var rectFrom = CalculateTooltipRect(drawingContext, fromX, SelectionFrom);
                var rectTo = CalculateTooltipRect(drawingContext, toX, SelectionTo);
                var overlaps = rectFrom.IntersectsWith(rectTo);

                if (overlaps)
                {
                    DrawHandle(drawingContext, fromX, fromDragging);
                    DrawHandle(drawingContext, toX, toDragging);

                    // Draw the tooltip of the last hovered handle on top
                    if (lastHoveredHandle == StiSliderDragHandle.To)
                    {
                        DrawTooltip(drawingContext, fromX, SelectionFrom, rectTo, shiftLeft: true, isFromTooltip: true);
                        DrawTooltip(drawingContext, toX, SelectionTo, rectFrom, shiftRight: true, isFromTooltip: false);
                    }
                    else
                    {
                        DrawTooltip(drawingContext, toX, SelectionTo, rectFrom, shiftRight: true, isFromTooltip: false);
                        DrawTooltip(drawingContext, fromX, SelectionFrom, rectTo, shiftLeft: true, isFromTooltip: true);
                    }
                }
                else
                {
                    DrawHandle(drawingContext, fromX, fromDragging);
                    DrawHandle(drawingContext, toX, toDragging);
                    DrawTooltip(drawingContext, fromX, SelectionFrom, isFromTooltip: true);
                    DrawTooltip(drawingContext, toX, SelectionTo, isFromTooltip: false);
                }
            }
            catch
            {
                // Prevent Crash
            }
        }

        /// <summary>
        /// Covers the track outside the selection with the background colour at alpha 200. The
        /// height stops above the x axis so the axis stays undimmed. With fromX at 60 the left
        /// strip spans x = 10 to 60, and it has zero width when a handle sits at the track edge.
        /// </summary>
        private void DrawTrackBackground(DrawingContext drawingContext, float trackStartX, float fromX, float toX, float trackEndX)
        {
            // Dim the background outside the selection
            var xAxisHeight = StiRangeSelectorElementGdiPainter.MeasureXAxisHeight(Element);
            var bgColor = System.Windows.Media.Color.FromArgb(200, Colors.BackColor.R, Colors.BackColor.G, Colors.BackColor.B);
            var bgBrush = new System.Windows.Media.SolidColorBrush(bgColor);
            if (bgBrush.CanFreeze)
                bgBrush.Freeze();

            var backgroundHeight = Math.Max(0, ActualHeight - xAxisHeight);

            // Draw background to the left of the left handle
            var leftBgRect = new Rect(trackStartX, 0, fromX - trackStartX, backgroundHeight);
            drawingContext.DrawRectangle(bgBrush, null, leftBgRect);

            // Draw background to the right of the right handle
            var rightBgRect = new Rect(toX, 0, trackEndX - toX, backgroundHeight);
            drawingContext.DrawRectangle(bgBrush, null, rightBgRect);
        }

        private void PaintCharts(DrawingContext drawingContext)
        {
            float tooltipHeight;
            // Only the tooltip height is needed, so the X passed is 0. Example: text 16 px tall
            // gives 16 + 8 + 8 = 32, and the chart is painted starting at y = 32, below the
            // tooltips.
            if (SelectionFrom != SelectionTo)
            {
                var sizeFrom = CalculateTooltipRect(drawingContext, 0, SelectionFrom);
                var sizeTo = CalculateTooltipRect(drawingContext, 0, SelectionTo);
                tooltipHeight = Math.Max(sizeFrom.Height, sizeTo.Height);
            }
            else
            {
                var size = CalculateTooltipRect(drawingContext, 0, SelectionFrom);
                tooltipHeight = size.Height;
            }
            var cRect = new System.Drawing.Rectangle(0, 0, (int)ActualWidth, (int)ActualHeight);
            var bgRect = new Stimulsoft.Base.Drawing.RectangleD(cRect.X, cRect.Y + tooltipHeight, (float)ActualWidth, (float)ActualHeight - tooltipHeight);

            wpfPainter.PaintContent(drawingContext, bgRect, Element);
        }

        /// <summary>
        /// The lower bound is checked first, so if min exceeded max a value below min would return
        /// min.
        /// </summary>
        private decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
