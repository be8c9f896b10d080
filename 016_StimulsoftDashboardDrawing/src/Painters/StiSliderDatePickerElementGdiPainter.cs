/*
 * Draws a date-picker element as a horizontal slider: a track line, tick marks, one or two round
 * handles and formatted date text above the track. PaintSlider runs the sequence, and it first
 * calls CalculationValues. That call fills the minimum, maximum, selectionStart and selectionEnd
 * fields, which every later position, tick and text helper reads, so those helpers must run after
 * it. The area is split top to bottom. GetFullRect reserves the text height, and GetTrackBarRect
 * insets the rest horizontally by about half a handle. Handles and ticks then map dates linearly
 * onto that inset width.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiSliderDatePickerElementGdiPainter : StiDatePickerElementGdiPainter
    {
        /// <summary>
        /// The date picker being drawn, set once by the constructor; every scale, colour, font and
        /// mode lookup reads it.
        /// </summary>
        private StiDatePickerElement element;

        /// <summary>
        /// Range mode draws the segment between the two handles with the selected-back pen, while
        /// single mode keeps the whole rail grey. PaintTrack reads this only inside its range
        /// branch.
        /// </summary>
        private StiSliderFillPathMode FillPathMode => SelectionMode == StiDateSelectionMode.Range ? StiSliderFillPathMode.WithFill : StiSliderFillPathMode.WithoutFill;
        /// <summary>
        /// These sizes are static, so changing them affects every slider painter. The border width
        /// is added to TrackSize wherever the handle's full footprint matters: the track inset, the
        /// text inset and the rail gaps.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        public static int HandleGap { get; set; } = 2;

        /// <summary>
        /// Used as the handle circle's diameter before scaling; GetHandleRect makes the handle a
        /// square of this side.
        /// </summary>
        public static int TrackSize { get; set; } = 12;

        /// <summary>
        /// Collapses the element's modes into two: Single stays Single, and every other value,
        /// AutoRange included, counts as Range. As a result, AutoRange pickers draw two handles and
        /// two texts.
        /// </summary>
        private StiDateSelectionMode SelectionMode
        {
            get
            {
                return element.SelectionMode == StiDateSelectionMode.Single ? StiDateSelectionMode.Single : StiDateSelectionMode.Range;
            }
        }

        /// <summary>
        /// The date span mapped onto the track width. CalculationValues fills it before any
        /// geometry is computed.
        /// </summary>
        private DateTime minimum;

        private DateTime maximum;

        /// <summary>
        /// Both branches of CalculationValues copy these from minimum and maximum, so the handles
        /// sit at the two ends of the track.
        /// </summary>
        private DateTime selectionStart;

        private DateTime selectionEnd;

        private const int DaysInMonth = 30;

        private const int DaysInQuarter = 90;

        private const int DaysInYear = 365;

        /// <summary>
        /// Ticks must be at least this many tick sizes apart; with a tick size of 2 that is 6
        /// pixels.
        /// </summary>
        private const int MinTickDistanceMultiplier = 3;

        /// <summary>
        /// Thumbnail data is used when the page allows it; otherwise the element's cached table is
        /// used. The values must be computed before the rail rect and positions are derived,
        /// because every later step reads the date fields.
        /// </summary>
        public void PaintSlider(System.Drawing.Graphics g, Base.Drawing.RectangleD rect)
        {
            var dataTable = Report.Dashboard.Helpers.StiDbsThumbnaiModelHelper.AllowPage(element.Page) ?
                          Helpers.StiThumbnailDataHelper.Get(element) :
                          StiElementDataCache.GetOrCreate(element);
            CalculationValues(dataTable);
            var railRect = GetTrackBarRect(rect).ToRectangle();

            PaintTrack(g, railRect);
            PaintTicks(g, railRect);

            // The handle rect is centred on this X horizontally and on the rail vertically.
            var xValue = GetHandleX(selectionStart, railRect);
            var leftHandleRect = GetHandleRect(railRect, xValue);

            PaintHandle(g, leftHandleRect);

            // Uses the collapsed mode, so AutoRange also gets a second handle here and a second
            // text below.
            if (SelectionMode == StiDateSelectionMode.Range)
            {
                var xValue2 = GetHandleX(selectionEnd, railRect);

                var rightHandleRect = GetHandleRect(railRect, xValue2);

                PaintHandle(g, rightHandleRect);
            }

            // In single mode the one text is centred. In range mode the start text is left-aligned
            // and the end text right-aligned in the same strip.
            PaintValueText(g, rect);

            if (SelectionMode == StiDateSelectionMode.Range)
                PaintValue2Text(g, rect);
        }

        /// <summary>
        /// The two branches are identical; the mode only matters inside GetInitialMinimum and
        /// GetInitialMaximum, which choose the source. An element mode matching neither branch
        /// leaves all four fields unchanged.
        /// </summary>
        private void CalculationValues(StiDataTable dataTable)
        {
            if (element.SelectionMode == StiDateSelectionMode.AutoRange || element.SelectionMode == StiDateSelectionMode.Single)
            {
                minimum = GetInitialMinimum(dataTable);

                maximum = GetInitialMaximum(dataTable);

                selectionStart = minimum;

                selectionEnd = maximum;
            }
            else if (element.SelectionMode == StiDateSelectionMode.Range)
            {
                minimum = GetInitialMinimum(dataTable);

                maximum = GetInitialMaximum(dataTable);

                selectionStart = minimum;

                selectionEnd = maximum;
            }
        }

        /// <summary>
        /// Checks sources in order. A variable bound as a value wins over the mode. After that,
        /// AutoRange and Single read the data, Range derives dates from InitialRangeSelection, and
        /// anything else falls back to one year before today. For a variable value, a DateTime is
        /// used as-is, a range gives its FromDate, and any other type gives today.
        /// </summary>
        private DateTime GetInitialMinimum(StiDataTable dataTable)
        {
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(element))
            {
                var value = StiDatePickerHelper.GetInitialValue(element);

                if (value is DateTime dt)
                    return dt;
                else if (value is DateTimeRange dateRange)
                    return dateRange.FromDate;

                return DateTime.Today;
            }
            else if (element.SelectionMode == StiDateSelectionMode.AutoRange || element.SelectionMode == StiDateSelectionMode.Single)
            {
                return RefreshMinMaxFromDataTable(dataTable).FromDate;
            }
            else if (element.SelectionMode == StiDateSelectionMode.Range)
            {
                StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out var min, out _);

                return min;
            }
            else
                return DateTime.Today.AddYears(-1);
        }

        /// <summary>
        /// Mirrors GetInitialMinimum, except that a single DateTime variable value yields today
        /// rather than the value. A variable three days in the past therefore spans from that date
        /// to today. The fallback is one year after today.
        /// </summary>
        private DateTime GetInitialMaximum(StiDataTable dataTable)
        {
            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(element))
            {
                var value = StiDatePickerHelper.GetInitialValue(element);

                if (value is DateTimeRange dateRange)
                    return dateRange.ToDate;

                return DateTime.Today;
            }
            else if (element.SelectionMode == StiDateSelectionMode.AutoRange || element.SelectionMode == StiDateSelectionMode.Single)
            {
                return RefreshMinMaxFromDataTable(dataTable).ToDate;
            }
            else if (element.SelectionMode == StiDateSelectionMode.Range)
            {
                StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out _, out var max);

                return max;
            }
            else
                return DateTime.Today.AddYears(1);
        }

        /// <summary>
        /// Reads the first column of every row and keeps only DateTime values, skipping nulls and
        /// other types. For example, rows holding day 10, null and day 3 give the span day 3 to day
        /// 10. A null or empty table, or a first column with no dates, collapses to today–today,
        /// and positions then fall back to the track centre.
        /// </summary>
        private DateTimeRange RefreshMinMaxFromDataTable(StiDataTable dataTable)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
                return new DateTimeRange(DateTime.Today, DateTime.Today);

            var values = dataTable.Rows
                .Select(r => r[0])
                .Where(d => d is DateTime)
                .Cast<DateTime>();

            if (values.Any())
            {
                var min = values.Min();
                var max = values.Max();

                return new DateTimeRange(min, max);
            }

            return new DateTimeRange(DateTime.Today, DateTime.Today);
        }

        /// <summary>
        /// Draws the rail as a horizontal line through the vertical centre of trackRect, broken
        /// around each handle. The smoothing mode is restored in finally, so the caller's Graphics
        /// keeps its setting even if drawing throws.
        /// </summary>
        internal void PaintTrack(System.Drawing.Graphics g, Rectangle trackRect)
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element) * Base.StiScale.Factor;

            var graphicsState = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                var rectY = trackRect.Y + trackRect.Height / 2;

                // This is the half-gap on each side of a handle centre. The integer division runs
                // before the zoom: with factor 1, (12 + 2) / 2 + 2 = 9 pixels.
                var length = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * zoom);

                // These are double positions and are not truncated like GetHandleX, so a gap edge
                // can differ from the drawn handle by under a pixel.
                var value1Position = (float)GetValuePosition(trackRect);

                var value2Position = (float)GetValue2Position(trackRect);

                using (var greyPen = new System.Drawing.Pen(GetTrackColor(), Base.StiScale.I2))
                using (var fillPathPen = new System.Drawing.Pen(GetPathColor(), (float)(Base.StiScale.Factor * 2.5)))
                {
                    var fillPathMode = FillPathMode;

                    if (SelectionMode == StiDateSelectionMode.Range)
                    {
                        var firstPathPen = greyPen;
                        var middlePathPen = greyPen;
                        var lastPathPen = greyPen;

                        if (fillPathMode == StiSliderFillPathMode.WithFill)
                            middlePathPen = fillPathPen;

                        // Each segment is drawn only when it has positive length, so a handle at
                        // the track edge leaves no stub beyond it.
                        if (value1Position - length > trackRect.X)
                        {
                            g.DrawLine(firstPathPen,
                                       trackRect.X, rectY,
                                       value1Position - length, rectY);
                        }

                        // The middle segment between the handles. With handles at 100 and 150 and
                        // a gap of 9, it runs from 110 to 141; handles closer than 2 × 9 + 1 leave
                        // it out.
                        if (value1Position + length + 1 < value2Position - length)
                        {
                            g.DrawLine(middlePathPen,
                                       value1Position + length + 1, rectY,
                                       value2Position - length, rectY);
                        }

                        if (value2Position + length + 1 < trackRect.Right)
                        {
                            g.DrawLine(lastPathPen,
                                       value2Position + length + 1, rectY,
                                       trackRect.Right, rectY);
                        }
                    }
                    else
                    {
                        // Single mode draws only the grey parts left and right of the one handle.
                        var firstPathPen = greyPen;
                        var lastPathPen = greyPen;

                        if (value1Position - length > trackRect.X)
                        {
                            g.DrawLine(firstPathPen,
                                       trackRect.X, rectY,
                                       value1Position - length, rectY);
                        }

                        if (value1Position + length + 1 < trackRect.Right)
                        {
                            g.DrawLine(lastPathPen,
                                       value1Position + length + 1, rectY,
                                       trackRect.Right, rectY);
                        }
                    }
                }
            }
            finally
            {
                g.SmoothingMode = graphicsState;
            }
        }

        /// <summary>
        /// Ticks are short vertical strokes hanging from the top of trackRect, stepping from
        /// minimum by tickStepDays. A zero or negative span draws nothing. A step past maximum is
        /// clamped to it, and the loop stops after drawing that tick, so the final tick lands
        /// exactly at the right end. For a 70-day span with a 30-day step, ticks fall on days 0,
        /// 30, 60 and 70.
        /// </summary>
        private void PaintTicks(System.Drawing.Graphics g, Rectangle trackRect)
        {
            var tickSize = Base.StiScale.I2;

            var tickColor = GetHandleBorderColor();

            using (var tickPen = new System.Drawing.Pen(tickColor, Base.StiScale.I1))
            {
                var totalDays = (maximum - minimum).TotalDays;

                if (totalDays <= 0)
                    return;

                var tickStepDays = GetTickStepDays(totalDays, trackRect.Width);

                if (tickStepDays <= 0)
                    return;

                for (var currentDate = minimum; ; currentDate = currentDate.AddDays(tickStepDays))
                {
                    if (currentDate > maximum)
                        currentDate = maximum;

                    var lineX = GetHandleX(currentDate, trackRect);
                    var lineY = trackRect.Y;
                    var tickY = trackRect.Y + tickSize;

                    g.DrawLine(tickPen, lineX, lineY, lineX, tickY);

                    if (currentDate == maximum)
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses a step that keeps ticks at least the minimum distance apart. It then rounds up
        /// to 1 day, 30, 90, 365 or a whole number of 365-day years. Example: a 300-pixel track
        /// with spacing 6 allows 50 ticks. A 1000-day span gives a raw step of 20, which becomes
        /// 30, drawing 35 ticks including the clamped end.
        /// </summary>
        private double GetTickStepDays(double totalDays, int trackWidth)
        {
            var tickSize = Base.StiScale.I2;

            var minDistance = tickSize * MinTickDistanceMultiplier;

            int maxTicks = trackWidth / minDistance;

            // When fewer than two ticks fit, the step is the whole span, so ticks go only at the
            // two ends.
            if (maxTicks <= 1)
                return totalDays;

            var rawStep = totalDays / maxTicks;

            // A raw step under one day still becomes one day, so short spans show fewer ticks than
            // would fit.
            if (rawStep <= 1)
                return 1;
            else if (rawStep <= 30)
                return 30;
            else if (rawStep <= 90)
                return 90;
            else if (rawStep <= 365)
                return 365;
            else
                return Math.Ceiling(rawStep / 365) * 365;
        }

        /// <summary>
        /// Draws one handle as a filled circle with a centred border. The border width is
        /// HandleBorderSize scaled by the element factor and the global factor.
        /// </summary>
        internal void PaintHandle(System.Drawing.Graphics g, Base.Drawing.RectangleD rect, double zoom = 1.00)
        {
            var handleSize = (float)(HandleBorderSize * Report.Dashboard.Helpers.StiElementScale.Factor(element) * Base.StiScale.Factor);

            var graphicsState = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                var fillColor = GetHandleFillColor();
                using (var fill = new System.Drawing.SolidBrush(fillColor))
                {
                    using (var border = new System.Drawing.Pen(GetHandleBorderColor(), handleSize))
                    {
                        border.Alignment = PenAlignment.Center;

                        // A partly transparent fill is first backed with the element's back
                        // colour, so the rail does not show through the handle.
                        if (fillColor.A != 255)
                            Base.Drawing.StiDrawing.FillEllipse(g, element.BackColor, rect);

                        g.FillEllipse(fill, rect.ToRectangleF());
                        g.DrawEllipse(border, rect.ToRectangleF());
                    }
                }
            }
            finally
            {
                g.SmoothingMode = graphicsState;
            }
        }

        /// <summary>
        /// The font is scaled by the element factor only, while geometry also uses the global
        /// StiScale factor. In range mode the start text is left-aligned in the strip; in single
        /// mode it is centred in the middle half.
        /// </summary>
        internal void PaintValueText(System.Drawing.Graphics g, Base.Drawing.RectangleD rect)
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element);
            var textColor = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValueTextRect(rect);

            using (var brush = new System.Drawing.SolidBrush(textColor))
            {
                using (var format = new System.Drawing.StringFormat())
                {
                    using (var textFont = Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * zoom))
                    {
                        format.Alignment = SelectionMode == StiDateSelectionMode.Range ? StringAlignment.Near : StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        g.DrawString(GetSelectionStartText(), textFont, brush, rect.ToRectangleF(), format);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the end date right-aligned in the same strip as the range-mode start text, so the
        /// two dates share one line at opposite ends.
        /// </summary>
        internal void PaintValue2Text(System.Drawing.Graphics g, Base.Drawing.RectangleD rect)
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element);
            var textColor = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValue2TextRect(rect);

            using (var brush = new System.Drawing.SolidBrush(textColor))
            {
                using (var textFont = Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * zoom))
                {
                    using (var format = new System.Drawing.StringFormat())
                    {
                        format.Alignment = StringAlignment.Far;
                        format.LineAlignment = StringAlignment.Center;

                        g.DrawString(GetSelectionEndText(), textFont, brush, rect.ToRectangleF(), format);
                    }
                }
            }
        }

        /// <summary>
        /// The strip starts at the element's top and is as tall as the wider text, plus
        /// StiScale.I2. Range mode insets half a handle footprint per side, so with factors of 1, x
        /// 0 and width 200 it runs from 7 to 193. Single mode takes the middle half, from 50 to
        /// 150.
        /// </summary>
        internal Base.Drawing.RectangleD GetValueTextRect(Base.Drawing.RectangleD rect, double zoom = 1.00)
        {
            var valueTextSize = CalculateValueTextSize();

            if (SelectionMode == StiDateSelectionMode.Range)
            {
                var realWidth = (TrackSize + HandleBorderSize) * zoom * Base.StiScale.Factor;
                return new Base.Drawing.RectangleD(rect.X + realWidth / 2, rect.Y, rect.Width - realWidth, valueTextSize.Height + Base.StiScale.I2);
            }
            else
            {
                return new Base.Drawing.RectangleD(
                    rect.X + rect.Width / 2 - rect.Width / 4,
                    rect.Y,
                    rect.Width / 2,
                    valueTextSize.Height + Base.StiScale.I2);
            }
        }

        internal Base.Drawing.RectangleD GetValue2TextRect(Base.Drawing.RectangleD rect, double zoom = 1.00)
        {
            var valueTextSize = CalculateValueTextSize();

            var realWidth = (TrackSize + HandleBorderSize) * zoom * Base.StiScale.Factor;

            return new Base.Drawing.RectangleD(rect.X + realWidth / 2, rect.Y, rect.Width - realWidth, valueTextSize.Height + Base.StiScale.I2);
        }

        /// <summary>
        /// Measures both formatted dates with the scaled font and returns the size of the wider
        /// one. Layout therefore reserves room for the longer text even in single mode, where only
        /// the start is drawn.
        /// </summary>
        private SizeF CalculateValueTextSize()
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element);
            var font = GetFont(element);

            using (var textFont = Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * zoom))
            {
                var textSize = System.Windows.Forms.TextRenderer.MeasureText(GetSelectionStartText(), textFont);
                var text2Size = System.Windows.Forms.TextRenderer.MeasureText(GetSelectionEndText(), textFont);

                return textSize.Width > text2Size.Width ? textSize : text2Size;
            }
        }

        /// <summary>
        /// Calculation area for slider without an external title or value
        /// </summary>
        private Base.Drawing.RectangleD GetFullRect(Base.Drawing.RectangleD rect)
        {
            var valueTextSize = CalculateValueTextSize();

            // Moves the top down by the text height and shrinks the height by the same amount,
            // keeping the bottom edge fixed.
            rect.Y += valueTextSize.Height;

            rect.Height -= valueTextSize.Height;

            return rect;
        }

        /// <summary>
        /// Insets the area below the text on each side by half a handle footprint plus StiScale.I2.
        /// This keeps handles centred at the track ends inside the element. With both factors 1 and
        /// I2 of 2, the inset is 14 / 2 + 2 = 9 per side.
        /// </summary>
        internal Base.Drawing.RectangleD GetTrackBarRect(Base.Drawing.RectangleD rect)
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element) * Base.StiScale.Factor;

            var realWidth = (TrackSize + HandleBorderSize) * zoom;

            rect = GetFullRect(rect);

            var border = Math.Max(realWidth / 2d + Base.StiScale.I2, 0);

            return new Base.Drawing.RectangleD(rect.X + border, rect.Y, rect.Width - border * 2, rect.Height);
        }

        /// <summary>
        /// Builds a square of side TrackSize, plus the border when includeBorder is set. It is
        /// centred horizontally on position and vertically on the rail. With factor 1, position 100
        /// and a rail at y 20 of height 30, the square is 12 wide at x 94, y 29.
        /// </summary>
        private Base.Drawing.RectangleD GetHandleRect(Rectangle rect, double position, bool includeBorder = false)
        {
            var zoom = (float)Report.Dashboard.Helpers.StiElementScale.Factor(element) * Base.StiScale.Factor;

            var border = includeBorder ? HandleBorderSize * zoom : 0;

            var outerWidth = TrackSize * zoom;

            return new Base.Drawing.RectangleD(position - (outerWidth + border) / 2, rect.Y + (rect.Height - outerWidth - border) / 2, outerWidth + border, outerWidth + border);
        }

        /// <summary>
        /// Maps a date linearly: its tick offset from minimum divided by the whole span gives a
        /// fraction of the track width, truncated to int. A 10-day span on a 200-pixel track at x
        /// 10 puts day 5 at 110. A zero span centres every date, and dates outside the span land
        /// beyond the track ends.
        /// </summary>
        private int GetHandleX(DateTime value, Rectangle trackRect)
        {
            var range = maximum.Ticks - minimum.Ticks;

            if (range == 0)
                return trackRect.X + (trackRect.Width / 2);

            DateTime clampedValue = value;

            var offset = clampedValue.Ticks - minimum.Ticks;

            double percentage = (double)offset / (double)range;

            return trackRect.X + (int)(percentage * trackRect.Width);
        }

        /// <summary>
        /// Same linear mapping for selectionStart, kept as a double for the rail gap in PaintTrack.
        /// </summary>
        private double GetValuePosition(Rectangle rect)
        {
            long minTicks = minimum.Ticks;
            long maxTicks = maximum.Ticks;
            long valueTicks = selectionStart.Ticks;

            if (maxTicks == minTicks)
                return rect.X + (rect.Width / 2);

            return rect.X + (((double)(valueTicks - minTicks) / (maxTicks - minTicks)) * rect.Width);
        }

        /// <summary>
        /// Same mapping for selectionEnd, used for the second gap in range mode.
        /// </summary>
        private double GetValue2Position(Rectangle rect)
        {
            long minTicks = minimum.Ticks;
            long maxTicks = maximum.Ticks;
            long valueTicks = selectionEnd.Ticks;

            if (maxTicks == minTicks)
                return rect.X + (rect.Width / 2);

            return rect.X + (((double)(valueTicks - minTicks) / (maxTicks - minTicks)) * rect.Width);
        }

        /// <summary>
        /// Track and handle fill share the separator colour. The filled range uses the selected
        /// back colour, and handle borders and ticks use the glyph colour.
        /// </summary>
        private Color GetTrackColor()
        {
            return GetSeparatorColor(element);
        }

        private Color GetPathColor()
        {
            return GetSelectedBackColor(element);
        }

        private Color GetHandleFillColor()
        {
            return GetSeparatorColor(element);
        }

        private Color GetHandleBorderColor()
        {
            return GetGlyphColor(element);
        }

        /// <summary>
        /// These strings are both measured for layout and drawn, so a longer date format also
        /// widens or heightens the reserved text strip.
        /// </summary>
        private string GetSelectionStartText()
        {
            return StiDatePickerHelper.FormatValue(element, selectionStart);
        }

        private string GetSelectionEndText()
        {
            return StiDatePickerHelper.FormatValue(element, selectionEnd);
        }

        /// <summary>
        /// Binds the painter to one element; every method reads that element's scale, style and
        /// mode.
        /// </summary>
        public StiSliderDatePickerElementGdiPainter(Components.DatePicker.StiDatePickerElement element)
        {
            this.element = element;
        }
    }
}
