/*
 * Draws and drives a horizontal date slider in WPF. It shows a track with tick marks, one handle
 * for a single date or two handles for a range, and the formatted date text above the track.
 * Minimum and Maximum bound the selection; the SelectionStart and SelectionEnd setters clamp, keep
 * the start from passing the end, repaint and raise their change events. OnRender and the mouse
 * handlers each rebuild the same geometry from the current size: GetFullRect reserves a text band
 * at the top, GetTrackBarRect indents the track, and GetHandleX maps dates to x. Dragging turns
 * the pointer x back into a date with GetDateFromPosition and assigns it through the same setters,
 * so clamping and events happen there.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Color = System.Windows.Media.Color;
using Rectangle = System.Drawing.Rectangle;
using RectangleD = Stimulsoft.Base.Drawing.RectangleD;
using SizeD = Stimulsoft.Base.Drawing.SizeD;
using StiScale = Stimulsoft.Base.StiScale;
using StiDateSelectionMode = Stimulsoft.Report.Dashboard.StiDateSelectionMode;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.DatePicker
{
    [ToolboxItem(false)]
    public class StiWpfSliderDateControl : ContentControl
    {
        #region Properties
        /// <summary>
        /// Palette for every painted part. Setting a different instance repaints, and OnRender and
        /// the color helpers read it directly, so it must be non-null before the first render.
        /// </summary>
        StiControlColorCollection colors;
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
                if (value != this.colors)
                {
                    this.colors = value;
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Lower bound for both selection dates, defaulting to one year before the day the control
        /// was created. Changing it does not re-clamp the current selection or repaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Minimum { get; set; } = DateTime.Today.AddYears(-1);

        /// <summary>
        /// Upper bound, defaulting to one year after the creation day. GetHandleX and
        /// GetDateFromPosition map the Minimum..Maximum span linearly onto the track width.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Maximum { get; set; } = DateTime.Today.AddYears(1);

        /// <summary>
        /// Both selection fields start at today, which lies inside the default bounds.
        /// </summary>
        DateTime selectionStart = DateTime.Today;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionStart
        {
            get
            {
                return selectionStart;
            }
            // Clamps into Minimum..Maximum, and a value that is unchanged after clamping raises no
            // event. In range mode a start past the end drags the end along: moving the start to
            // 20 Jan while the end is 10 Jan makes both 20 Jan. That adjustment writes the field
            // directly, so SelectionEndChanged is not raised for it.
            set
            {
                var clamped = Clamp(value, this.Minimum, this.Maximum);

                if (selectionStart != clamped)
                {
                    selectionStart = clamped;

                    if (IsRangeSelection && selectionStart > selectionEnd)
                    {
                        selectionEnd = selectionStart;
                    }

                    this.InvalidateVisual();
                    this.SelectionStartChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        DateTime selectionEnd = DateTime.Today;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionEnd
        {
            get
            {
                return selectionEnd;
            }
            // Clamps like SelectionStart, but pulls the start down whenever the end falls before
            // it, in either mode. The start field is written directly, so only SelectionEndChanged
            // fires.
            set
            {
                var clamped = Clamp(value, this.Minimum, this.Maximum);

                if (selectionEnd != clamped)
                {
                    selectionEnd = clamped;

                    if (selectionEnd < selectionStart)
                    {
                        selectionStart = selectionEnd;
                    }

                    this.InvalidateVisual();
                    this.SelectionEndChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Switches between one handle and two. It is a plain property, so changing it does not
        /// repaint by itself.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRangeSelection { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeRange SelectionRange
        {
            get
            {
                return new DateTimeRange(this.SelectionStart, this.SelectionEnd);
            }
            // Assigns start before end, so a range lying wholly after the current one still lands
            // intact. With 1–10 Jan selected, setting 20–25 Jan first pushes the end to 20 Jan,
            // then sets it to 25 Jan. A reversed range collapses to its ToDate, because the end
            // setter pulls the start down.
            set
            {
                this.SelectionStart = value.FromDate;
                this.SelectionEnd = value.ToDate;
            }
        }

        StiDatePickerElement Element { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDateSelectionMode SelectionMode 
        {
            // Only Range and Single come back out. AutoRange is stored as range selection and
            // reads back as Range; any other mode reads back as Single.
            get => this.IsRangeSelection ? StiDateSelectionMode.Range : StiDateSelectionMode.Single;
            set =>this.IsRangeSelection = value == StiDateSelectionMode.Range || value == StiDateSelectionMode.AutoRange;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiReport Report { get; set; }

        /// <summary>
        /// Range mode highlights the track between the handles; single mode highlights no segment.
        /// </summary>
        StiSliderFillPathMode FillPathMode
        {
            get
            {
                return this.SelectionMode != StiDateSelectionMode.Range ? StiSliderFillPathMode.None : StiSliderFillPathMode.Between;
            }
        }

        public event EventHandler SelectionStartChanged;
        public event EventHandler SelectionEndChanged;
        #endregion

        #region Constants
        /// <summary>
        /// Static, so changing these sizes affects every slider instance. They are unscaled units
        /// and are multiplied by the scale factors where used.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;
        public static int HandleGap { get; set; } = 2;

        public static int TrackSize { get; set; } = 12;
        #endregion

        /// <summary>
        /// element may be null, and Report then stays null. Setting Colors through the property
        /// also requests a repaint.
        /// </summary>
        public StiWpfSliderDateControl(StiControlColorCollection colors, StiDatePickerElement element)
        {
            this.Colors = colors;
            this.Element = element;
            this.Report = element?.Report;

            this.Margin = new Thickness(0);
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
        }

        #region Methods
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Width and height are floored at 1 so the background rectangle is never empty or
            // negative before layout.
            double w = Math.Max(1, this.ActualWidth);
            double h = Math.Max(1, this.ActualHeight);
            var backBrush = new StiSolidBrush(this.Colors.BackColor).ToWpfBrush(false);
            if (backBrush.CanFreeze) backBrush.Freeze();
            drawingContext.DrawRectangle(backBrush, null, new Rect(0, 0, w, h));

            // GetTrackBarRect removes the text band at the top and a handle-sized indent at each
            // side. The result is rounded to an integer rectangle, which every later step uses.
            var rect = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            this.PaintTrack(drawingContext, trackRect);
            this.PaintTicks(drawingContext, trackRect);

            // The start handle is always drawn; in single mode it carries the one selected date.
            int positionStart = GetHandleX(this.SelectionStart, trackRect);
            var startHandleRect = this.GetHandleRect(trackRect, positionStart);
            this.PaintHandle(drawingContext, startHandleRect, true);

            if (this.IsRangeSelection)
            {
                int positionEnd = this.GetHandleX(this.SelectionEnd, trackRect);
                var endHandleRect = this.GetHandleRect(trackRect, positionEnd);
                this.PaintHandle(drawingContext, endHandleRect, false);

                // Range mode shows the start date top-left and the end date top-right; single mode
                // centers one date.
                this.PaintValueTextLeft(drawingContext, this.SelectionStart);
                this.PaintValueTextRight(drawingContext, this.SelectionEnd);
            }
            else
            {
                this.PaintValueTextCenter(drawingContext, this.SelectionStart);
            }
        }

        private void PaintTicks(DrawingContext dc, Rectangle trackRect)
        {
            int tickHeight = StiScale.I2;
            var tickBrush = new SolidColorBrush(this.GetHandleBorderColor());
            if (tickBrush.CanFreeze) tickBrush.Freeze();

            var pen = new System.Windows.Media.Pen(tickBrush, StiScale.I1);
            if (pen.CanFreeze) pen.Freeze();

            // An empty or reversed range draws no ticks.
            double totalDays = (Maximum - Minimum).TotalDays;
            if (totalDays <= 0) return;

            // Ticks start at Minimum and step by whole-day spans. The loop stops after a tick
            // lands exactly on Maximum, and otherwise ends once the next step passes it.
            double tickStepDays = this.GetTickStepDays(totalDays, trackRect.Width);
            if (tickStepDays <= 0) return;

            for (var date = Minimum; date <= Maximum; date = date.AddDays(tickStepDays))
            {
                if (date > Maximum)
                    date = Maximum;

                int x = GetHandleX(date, trackRect);
                // Ticks hang down from the top edge of the track rectangle, tickHeight long.
                int yTop = trackRect.Y;
                int yBottom = trackRect.Y + tickHeight;

                dc.DrawLine(pen, new Point(x, yTop), new Point(x, yBottom));

                if (date == Maximum)
                    break;
            }
        }

        /// <summary>
        /// Caps the tick count at how many tickWidthPixels-wide slots fit in the track, then rounds
        /// the span per tick up to 1, 30, 90 or 365 days, or a whole number of years. With
        /// tickWidthPixels of 6 and a 600-pixel track, maxTick is 100; a 730-day range gives 7.3
        /// days per tick, which becomes 30. A span of 500 days per tick becomes 730. When one slot
        /// or fewer fits, the whole range is one step, so only the two end ticks are drawn.
        /// </summary>
        private double GetTickStepDays(double totalDays, int trackWidth)
        {
            int tickWidthPixels = StiScale.I2 * 3;
            int maxTick = trackWidth / tickWidthPixels;
            if (maxTick <= 1) return totalDays;
            else
            {
                double tickDays = totalDays / maxTick;
                if (tickDays <= 1) return 1;
                else if (tickDays <= 30) return 30;
                else if (tickDays <= 90) return 90;
                else if (tickDays <= 365) return 365;
                else return Math.Ceiling(tickDays / 365) * 365; // years
            }
        }

        /// <summary>
        /// The scale combines the element's own zoom with the global UI scale, and handleSize is
        /// the handle diameter including its border. At scale 1 the handle is 14 wide, so the track
        /// is inset 7 plus StiScale.I2 on each side.
        /// </summary>
        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            var scale = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;
            double handleSize = (TrackSize + HandleBorderSize) * scale;

            rect = GetFullRect(rect);

            // The indent from the edges of the component so that the slider handle is not cut off at the edges
            double indent = Math.Max(handleSize / 2 + StiScale.I2, 0);
            return new RectangleD(rect.X + indent, rect.Y, rect.Width - indent * 2, rect.Height);
        }

        /// <summary>
        /// Moves the top down by the measured text height and shrinks the height to match, so the
        /// track area sits below the date text. The width is unchanged.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect)
        {
            var valueTextSize = this.CalculateValueTextSize();

            rect.Y += valueTextSize.Height;
            rect.Height -= valueTextSize.Height;

            return rect;
        }

        /// <summary>
        /// GetFullRect uses only the returned height. In range mode one character is measured for
        /// line height; in single mode both formatted dates are measured and the wider is returned.
        /// </summary>
        private SizeD CalculateValueTextSize()
        {
            var scale = (float)StiElementScale.Factor(this.Element);
            var fontSize = this.FontSize * scale;

            var typeface = new Typeface(
                new System.Windows.Media.FontFamily(this.FontFamily.ToString()),
                FontStyles.Normal,
                FontWeights.Normal,
                FontStretches.Normal);

            if (this.IsRangeSelection)
            {
                var dpi = VisualTreeHelper.GetDpi(this);
                var pixelsPerDip = dpi.PixelsPerDip;
                var formattedText = new FormattedText("A", CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, fontSize, Brushes.Black, pixelsPerDip);
                return new SizeD(formattedText.Width, formattedText.Height);
            }
            else
            {
                string valueTextEnd = this.GetValueText(this.selectionEnd);
                string valueTextStart = this.GetValueText(this.selectionStart);

                var dpi = VisualTreeHelper.GetDpi(this);
                var pixelsPerDip = dpi.PixelsPerDip;

                var formatedEnd = new FormattedText(valueTextEnd, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, fontSize, Brushes.Black, pixelsPerDip);
                var formattedStart = new FormattedText(valueTextStart, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, fontSize, Brushes.Black, pixelsPerDip);

                var result = formatedEnd.Width > formattedStart.Width ? formatedEnd : formattedStart;
                return new SizeD(result.Width, result.Height);
            }
        }

        /// <summary>
        /// Builds left-to-right text in the control's font family at normal style and weight, sized
        /// by FontSize and the current DPI, in the given color.
        /// </summary>
        private FormattedText CreateFormattedText(string text, Color foreColor)
        {
            var typeface = new Typeface(
                new System.Windows.Media.FontFamily(this.FontFamily.ToString()),
                FontStyles.Normal,
                FontWeights.Normal,
                FontStretches.Normal);

            var foreBrush = new SolidColorBrush(foreColor);
            if (foreBrush.CanFreeze) foreBrush.Freeze();

            var dpi = VisualTreeHelper.GetDpi(this);
            var pixelsPerDip = dpi.PixelsPerDip;

            var formattedText = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, this.FontSize, foreBrush, pixelsPerDip);
            return formattedText;
        }

        private void PaintValueTextCenter(DrawingContext dc, DateTime value)
        {
            string valueText = this.GetValueText(value);
            var formattedText = this.CreateFormattedText(valueText, this.Colors.ForeColor.ToWpfColor());

            // Centered across the whole control, 4 units from the top. Text wider than the control
            // gets a negative x.
            double x = this.ActualWidth / 2 - formattedText.Width / 2;
            int y = 4;

            dc.DrawText(formattedText, new Point(x, y));
        }

        private void PaintValueTextLeft(DrawingContext dc, DateTime value)
        {
            string valueText = this.GetValueText(value);
            var formattedText = this.CreateFormattedText(valueText, this.Colors.ForeColor.ToWpfColor());

            int x = 4;
            int y = 4;

            dc.DrawText(formattedText, new Point(x, y));
        }

        private void PaintValueTextRight(DrawingContext dc, DateTime value)
        {
            string valueText = this.GetValueText(value);
            var formattedText = this.CreateFormattedText(valueText, this.Colors.ForeColor.ToWpfColor());

            // Right-aligned with a 4-unit margin, mirroring PaintValueTextLeft.
            double x = this.ActualWidth - formattedText.Width - 4;
            int y = 4;

            dc.DrawText(formattedText, new Point(x, y));
        }

        /// <summary>
        /// Formatting follows the element's settings through StiDatePickerHelper, and the same call
        /// feeds both measuring and painting.
        /// </summary>
        private string GetValueText(DateTime value)
        {
            return StiDatePickerHelper.FormatValue(this.Element, value);
        }

        private void PaintTrack(DrawingContext dc, Rectangle trackRect)
        {
            var scale = StiScale.Factor;
            double trackCenterY = trackRect.Y + trackRect.Height / 2.0;

            // Distance kept clear on each side of a handle center. Integer division applies first,
            // so with the default sizes it is (12+2)/2+2 = 9, times the UI scale. A start handle
            // at x=100 then ends the left segment at 91 and starts the next one at 110.
            float gap = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * scale);
            // Positions come from the fields, which the setters have already clamped, so they fall
            // within the track.
            int positionStart = this.GetHandleX(this.selectionStart, trackRect);
            int positionEnd = this.GetHandleX(this.selectionEnd, trackRect);

            var trackBrush = new SolidColorBrush(this.GetTrackColor());
            var pathBrush = new SolidColorBrush(this.GetPathColor());

            if (trackBrush.CanFreeze) trackBrush.Freeze();
            if (pathBrush.CanFreeze) pathBrush.Freeze();

            var trackPen = new System.Windows.Media.Pen(trackBrush, StiScale.I2);
            var pathPen = new System.Windows.Media.Pen(pathBrush, StiScale.Factor * 2.5);

            if (trackPen.CanFreeze) trackPen.Freeze();
            if (pathPen.CanFreeze) pathPen.Freeze();

            var fillPathMode = this.FillPathMode;
            // Three segments: track edge to the start handle, between the handles, and end handle
            // to the track edge. Each is drawn only when its end lies past its start, so a segment
            // vanishes when handles touch each other or the track ends.
            if (this.IsRangeSelection)
            {
                var penStart = trackPen;
                var penBetween = trackPen;
                var penEnd = trackPen;

                if (fillPathMode == StiSliderFillPathMode.Left)
                {
                    penStart = pathPen;
                }
                else if (fillPathMode == StiSliderFillPathMode.Between)
                {
                    penBetween = pathPen;
                }
                else if (fillPathMode == StiSliderFillPathMode.Right)
                {
                    penEnd = pathPen;
                }
                else if (fillPathMode == StiSliderFillPathMode.NotBetween)
                {
                    penStart = penEnd = pathPen;
                }

                if (positionStart - gap > trackRect.X)
                    dc.DrawLine(penStart, new Point(trackRect.X, trackCenterY), new Point(positionStart - gap, trackCenterY));

                if (positionStart + gap + 1 < positionEnd - gap)
                    dc.DrawLine(penBetween, new Point(positionStart + gap + 1, trackCenterY), new Point(positionEnd - gap, trackCenterY));

                if (positionEnd + gap + 1 < trackRect.Right)
                    dc.DrawLine(penEnd, new Point(positionEnd + gap + 1, trackCenterY), new Point(trackRect.Right, trackCenterY));
            }
            else
            {
                // Single mode splits the track at its one handle into two segments.
                var penStart = trackPen;
                var penEnd = trackPen;

                if (fillPathMode == StiSliderFillPathMode.Left)
                {
                    penStart = pathPen;
                    penEnd = trackPen;
                }
                else if (fillPathMode == StiSliderFillPathMode.Right)
                {
                    penStart = trackPen;
                    penEnd = pathPen;
                }

                if (positionStart - gap > trackRect.X)
                    dc.DrawLine(penStart, new Point(trackRect.X, trackCenterY), new Point(positionStart - gap, trackCenterY));

                if (positionStart + gap + 1 < trackRect.Right)
                    dc.DrawLine(penEnd, new Point(positionStart + gap + 1, trackCenterY), new Point(trackRect.Right, trackCenterY));
            }
        }

        /// <summary>
        /// Draws the handle as an ellipse filling rect, with a border pen scaled by the element and
        /// UI factors. The handle under the pointer gets the selected border color.
        /// </summary>
        private void PaintHandle(DrawingContext dc, RectangleD rect, bool isStartHandle, double zoom = 1)
        {
            var scale = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;
            var fillColor = this.GetHandleFillColor();
            var borderColor = this.GetHandleBorderColor();

            if (isStartHandle && this.isMouseOverStart || !isStartHandle && this.isMouseOverEnd)
            {
                borderColor = this.GetSelectedHandleBorderColor();
            }

            var fillBrush = new SolidColorBrush(fillColor);
            var borderBrush = new SolidColorBrush(borderColor);

            if (fillBrush.CanFreeze) fillBrush.Freeze();
            if (borderBrush.CanFreeze) borderBrush.Freeze();

            var pen = new System.Windows.Media.Pen(borderBrush, (float)(HandleBorderSize * scale));
            if (pen.CanFreeze) pen.Freeze();

            double handleWidth = rect.Width;
            double handleHeight = rect.Height;

            double centerX = rect.X + handleWidth / 2;
            double centerY = rect.Y + handleHeight / 2;
            double radiusX = Math.Max(0, handleWidth / 2);
            double radiusY = Math.Max(0, handleHeight / 2);

            // A translucent fill is laid over an ellipse of the element's back color, or
            // transparent without an element. The handle then blends with the element background
            // rather than with the ticks and track painted before it.
            if (fillColor.A != 255)
            {
                var clearColor = this.Element != null
                    ? Color.FromArgb(this.Element.BackColor.A, this.Element.BackColor.R, this.Element.BackColor.G, this.Element.BackColor.B)
                    : System.Windows.Media.Colors.Transparent;

                var clearBrush = new SolidColorBrush(clearColor);
                if (clearBrush.CanFreeze) clearBrush.Freeze();

                dc.DrawEllipse(clearBrush, null, new Point(centerX, centerY), radiusX, radiusY);
            }

            dc.DrawEllipse(fillBrush, pen, new Point(centerX, centerY), radiusX, radiusY);
        }

        /// <summary>
        /// Square with side TrackSize times zoom and UI scale, plus the border when includeBorder
        /// is set. It is centered on position horizontally and on the track rectangle vertically;
        /// at scale 1 and position 100 it spans x 94 to 106. Hit-testing uses the same rectangle as
        /// painting.
        /// </summary>
        private RectangleD GetHandleRect(Rectangle rect, double position, bool includeBorder = false, double zoom = 1)
        {
            var scale = zoom * StiScale.Factor;
            double borderSize = includeBorder ? HandleBorderSize * scale : 0;
            double trackSize = TrackSize * scale;
            return new RectangleD(position - (trackSize + borderSize) / 2, rect.Y + (rect.Height - trackSize - borderSize) / 2, trackSize + borderSize, trackSize + borderSize);
        }

        /// <summary>
        /// Maps a date linearly by ticks, so the midpoint date of the range lands at X + Width/2,
        /// and the int cast truncates. Values outside the range are not clamped here, and a
        /// zero-length range puts every handle at the center.
        /// </summary>
        private int GetHandleX(DateTime value, Rectangle trackRect)
        {
            long totalTicks = this.Maximum.Ticks - this.Minimum.Ticks;
            if (totalTicks == 0) return trackRect.X + trackRect.Width / 2;

            long valueTicks = value.Ticks - this.Minimum.Ticks;
            double percent = (double)valueTicks / totalTicks;

            return trackRect.X + (int)(percent * trackRect.Width);
        }

        /// <summary>
        /// Track and handle fill share SeparatorColor. The path, handle border and hovered border
        /// use SelectedBackColor, GlyphColor and SelectedGlyphColor.
        /// </summary>
        private Color GetTrackColor()
        {
            return this.colors.SeparatorColor.ToWpfColor();
        }

        private Color GetPathColor()
        {
            return this.colors.SelectedBackColor.ToWpfColor();
        }

        private Color GetHandleFillColor()
        {
            return this.colors.SeparatorColor.ToWpfColor();
        }

        private Color GetHandleBorderColor()
        {
            return this.colors.GlyphColor.ToWpfColor();
        }

        private Color GetSelectedHandleBorderColor()
        {
            return this.colors.SelectedGlyphColor.ToWpfColor();
        }

        /// <summary>
        /// Rounds the handle rectangle to integers before testing, and Rect.Contains counts points
        /// on the edges as inside.
        /// </summary>
        private bool IsHandleHit(Point pt, RectangleD handleRect)
        {
            var r = handleRect.ToRectangle();
            var wpfRect = new Rect(r.X, r.Y, r.Width, r.Height);
            return wpfRect.Contains(pt);
        }

        private DateTime Clamp(DateTime value, DateTime min, DateTime max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// Inverse of GetHandleX. The fraction along the track is clamped to 0..1, so drags beyond
        /// either end pin to Minimum or Maximum. With track X 10 and width 200, x 110 gives 0.5,
        /// the midpoint date. A zero-width track returns Minimum.
        /// </summary>
        private DateTime GetDateFromPosition(int x, Rectangle trackRect)
        {
            if (trackRect.Width == 0)
                return this.Minimum;
            double pos = (double)(x - trackRect.X) / trackRect.Width;
            pos = Math.Max(0, Math.Min(1, pos));
            long totalTicks = this.Maximum.Ticks - this.Minimum.Ticks;
            long ticks = this.Minimum.Ticks + (long)(pos * totalTicks);
            return new DateTime(ticks);
        }
        #endregion

        #region Mouse events
        /// <summary>
        /// Drag and hover state shared by the mouse handlers and PaintHandle. dragHandle is 1 for
        /// the start handle, 2 for the end handle and 0 when idle.
        /// </summary>
        private bool isDraggingStart;
        private bool isDraggingEnd;
        /// <summary>
        /// Pointer offset from the handle center at grab time. It is subtracted during the drag so
        /// the handle keeps its place under the pointer instead of jumping to it.
        /// </summary>
        private int dragOffsetX;
        private int dragHandle;
        private bool isMouseOverStart;
        private bool isMouseOverEnd;

        /// <summary>
        /// Rebuilds OnRender's geometry to hit-test. The start handle is tested first, so it wins
        /// when the handles overlap, and the end handle counts only in range mode. Capturing the
        /// mouse keeps move and up events arriving after the pointer leaves the control.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            var mousePosition = e.GetPosition(this);

            var rect = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            int positionStart = this.GetHandleX(this.SelectionStart, trackRect);
            var startHandleRect = this.GetHandleRect(trackRect, positionStart);

            int positionEnd = this.GetHandleX(this.SelectionEnd, trackRect);
            var endHandleRect = this.GetHandleRect(trackRect, positionEnd);

            if (this.IsHandleHit(mousePosition, startHandleRect))
            {
                this.isDraggingStart = true;
                this.dragHandle = 1;
                this.dragOffsetX = (int)mousePosition.X - positionStart;
                this.CaptureMouse();
                return;
            }

            if (this.IsRangeSelection && this.IsHandleHit(mousePosition, endHandleRect))
            {
                this.isDraggingEnd = true;
                this.dragHandle = 2;
                this.dragOffsetX = (int)mousePosition.X - positionEnd;
                this.CaptureMouse();
                return;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mousePosition = e.GetPosition(this);
            var rect = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            int positionStart = this.GetHandleX(this.SelectionStart, trackRect);
            var startHandleRect = this.GetHandleRect(trackRect, positionStart);

            int positionEnd = this.GetHandleX(this.SelectionEnd, trackRect);
            var endHandleRect = this.GetHandleRect(trackRect, positionEnd);

            // Hover flags refresh on every move, drag or not, and the unconditional
            // InvalidateVisual below repaints the highlighted border.
            this.isMouseOverStart = this.IsHandleHit(mousePosition, startHandleRect);
            this.isMouseOverEnd = this.IsRangeSelection && this.IsHandleHit(mousePosition, endHandleRect);

            if (this.isDraggingStart || this.isDraggingEnd)
            {
                double newPos = mousePosition.X - this.dragOffsetX;
                var newDate = this.GetDateFromPosition((int)newPos, trackRect);

                // Dropping the time of day snaps drags to whole days: 14:30 on 5 Mar becomes
                // midnight 5 Mar.
                newDate = newDate.Date;

                if (dragHandle == 1)
                {
                    // In range mode the setter pushes SelectionEnd along when the start passes it,
                    // so dragging the start beyond the end moves both.
                    SelectionStart = newDate;
                    if (this.IsRangeSelection && SelectionStart > SelectionEnd) SelectionStart = SelectionEnd;
                }
                else if (dragHandle == 2)
                {
                    // The setter pulls the start down when the end passes below it, so dragging
                    // the end before the start moves both.
                    SelectionEnd = newDate;
                    if (SelectionEnd < SelectionStart) SelectionEnd = SelectionStart;
                }
            }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Any button release ends a drag and releases capture, even when no drag was active.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            this.isDraggingStart = false;
            this.isDraggingEnd = false;
            this.dragHandle = 0;
            this.ReleaseMouseCapture();
        }
        #endregion
    }
}
