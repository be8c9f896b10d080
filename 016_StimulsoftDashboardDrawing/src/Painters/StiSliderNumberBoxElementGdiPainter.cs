/*
 * Draws a number box element as a horizontal slider with GDI+: a track line, one round handle for
 * a single value or two for a range, and the value text above the track. PaintSlider drives the
 * whole pass. It reads the element's initial value, computes the clamped minimum, maximum and
 * selection values into instance fields, and then derives the track, handle and text rectangles
 * from them. Because the later helpers read those fields, CalculationValues must run before any
 * rectangle or paint helper. The static size properties are shared by every painter instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiSliderNumberBoxElementGdiPainter : StiNumberBoxElementGdiPainter
    {
        /// <summary>
        /// The number box being drawn; its Min, Max, InitialValue, InitialToValue, DecimalDigits,
        /// colors and font feed every calculation below.
        /// </summary>
        StiNumberBoxElement element;
        #region Properties
        /// <summary>
        /// Static, so a change applies to every slider painter at once; the value is in unscaled
        /// units and is multiplied by the zoom wherever it is used.
        /// </summary>
        private static int handleBorderSize = 2;
        public static int HandleBorderSize
        {
            get
            {
                return handleBorderSize;
            }
            set
            {
                handleBorderSize = value;
            }
        }
        private static int handleGap = 2;
        public static int HandleGap
        {
            get
            {
                return handleGap;
            }
            set
            {
                handleGap = value;
            }
        }
        /// <summary>
        /// The handle diameter in unscaled units; it also sets how much room is left at the track
        /// ends and around each handle.
        /// </summary>
        private static int trackSize = 12;
        public static int TrackSize
        {
            get
            {
                return trackSize;
            }
            set
            {
                trackSize = value;
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Set at the start of each PaintSlider call; its type alone decides between single and
        /// range mode.
        /// </summary>
        private object valueObj;
        private decimal minimum;
        private decimal maximum;
        private decimal selectionFrom;
        private decimal selectionTo;

        /// <summary>
        /// Range mode fills only the segment between the two handles with the selection pen; single
        /// mode gets None, so its whole track uses the plain track pen.
        /// </summary>
        private StiSliderFillPathMode FillPathMode
        {
            get
            {
                return SelectionMode == StiValueSelectionMode.Range ? StiSliderFillPathMode.ToSelection : StiSliderFillPathMode.None;
            }
        }

        private StiValueSelectionMode SelectionMode
        {
            get
            {
                return valueObj is DecimalRange ? StiValueSelectionMode.Range : StiValueSelectionMode.Single;
            }
        }
        #endregion

        #region Methods.Paint
        public void PaintSlider(System.Drawing.Graphics g, RectangleD rect)
        {
            valueObj = StiNumberBoxHelper.GetInitialValue(element);

            CalculationValues();

            // The track rectangle depends on the measured text height, and in single mode that
            // measurement uses minimum and maximum, so the values must already be calculated here.
            var trackRect = GetTrackBarRect(rect);

            // The track is drawn first so the handles painted next sit on top of it.
            PaintTrack(g, trackRect);
            PaintHandle(g, GetValueFromHandleRect(trackRect, false));
            if (SelectionMode == StiValueSelectionMode.Range)
                PaintHandle(g, GetValueToHandleRect(trackRect, false));

            PaintValueText(g, rect);
            if (SelectionMode == StiValueSelectionMode.Range)
                PaintValue2Text(g, rect);
        }

        /// <summary>
        /// Resolves the slider scale and both selection values. Min and Max are swapped if
        /// reversed. When the value is not a variable, the helper's range replaces them, and that
        /// replacement is not re-checked for order. Both initial values are then clamped, so with
        /// min 0 and max 100, an initial value of 150 becomes 100 and -5 becomes 0.
        /// </summary>
        private void CalculationValues()
        {
            minimum = GetMinValue();
            maximum = GetMaxValue();
            if (minimum > maximum)
            {
                var minValue = minimum;
                minimum = maximum;
                maximum = minValue;
            }

            if (!StiNumberBoxHelper.IsVariableSpecifiedAsValue(element))
                SetMinMaxRange(StiNumberBoxHelper.GetMinMaxRange(element));

            var fromVal = GetInitialFromValue();
            selectionFrom = Clamp(fromVal, minimum, maximum);

            var toVal = GetInitialToValue();
            selectionTo = Clamp(toVal, minimum, maximum);
        }

        /// <summary>
        /// Inclusive bounds: with min 0 and max 100, inputs 0 and 100 are returned unchanged.
        /// </summary>
        private decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min) return min;
            if (value > max) return max;
            
            return value;
        }

        public void SetMinMaxRange(DecimalRange range)
        {
            minimum = range.From;
            maximum = range.To;
        }

        private decimal GetMinValue()
        {
            decimal minValue = 0;
            decimal.TryParse(element.Min, out minValue);

            return minValue;
        }

        private decimal GetMaxValue()
        {
            decimal maxValue = 100;
            decimal.TryParse(element.Max, out maxValue);

            return maxValue;
        }

        private decimal GetInitialFromValue()
        {
            var currentValue = GetMinValue();
            decimal.TryParse(element.InitialValue, out currentValue);

            return currentValue;
        }

        /// <summary>
        /// When InitialToValue does not parse, the already resolved maximum is used, so a range
        /// with no end value runs up to the right end of the track.
        /// </summary>
        private decimal GetInitialToValue()
        {
            var currentValue = GetMaxValue();
            if (!decimal.TryParse(element.InitialToValue, out currentValue))
                currentValue = maximum;

            return currentValue;
        }

        internal void PaintTrack(System.Drawing.Graphics g, RectangleD trackRect)
        {
            // Assigned here but not read by the segment math below, which uses zoom only through
            // handleHalfMargin.
            var zoom = StiElementScale.Factor(element) * StiScale.Factor;

            // The caller's smoothing mode is saved and restored in the finally block, so the
            // anti-aliasing switch does not leak into later drawing on the same Graphics.
            var mode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;

                var rectY = (float)(trackRect.Y + (trackRect.Height / 2));
                // Integer division happens before zooming: with 12 and 2 the half size is 7, plus
                // the gap of 2 gives 9 units. The track therefore stops 9 units short of each
                // handle center and leaves a visible gap around the ring.
                var handleHalfMargin = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * zoom); // for best render
                var fromX = (float)GetHandleX(selectionFrom, trackRect);
                var toX = (float)GetHandleX(selectionTo, trackRect);

                using (var trackPen = new System.Drawing.Pen(GetTrackColor(), (float)StiScale.I2))
                using (var selectionPen = new System.Drawing.Pen(GetPathColor(), (float)StiScale.Factor * 2.5f))
                {
                    var fillMode = FillPathMode;

                    if (SelectionMode == StiValueSelectionMode.Range)
                    {
                        var left = trackPen;
                        var middle = trackPen;
                        var right = trackPen;

                        if (fillMode == StiSliderFillPathMode.FromSelection)
                        {
                            left = selectionPen;
                        }
                        else if (fillMode == StiSliderFillPathMode.ToSelection)
                        {
                            middle = selectionPen;
                        }
                        else if (fillMode == StiSliderFillPathMode.Target)
                        {
                            right = selectionPen;
                        }
                        else if (fillMode == StiSliderFillPathMode.Middle)
                        {
                            left = right = selectionPen;
                        }

                        // Each segment is drawn only when it has positive length, so a handle near
                        // a track end, or two handles closer than the gaps allow, simply drop that
                        // piece of line.
                        if (fromX - handleHalfMargin > trackRect.X)
                            g.DrawLine(left, (float)trackRect.X, rectY, fromX - handleHalfMargin, rectY);
                        // The +1 offsets start each right-hand segment one pixel past the gap,
                        // which keeps it clear of the handle's edge.
                        if (fromX + handleHalfMargin + 1 < toX - handleHalfMargin)
                            g.DrawLine(middle, fromX + handleHalfMargin + 1, rectY, toX - handleHalfMargin, rectY);
                        if (toX + handleHalfMargin + 1 < trackRect.Right)
                            g.DrawLine(right, toX + handleHalfMargin + 1, rectY, (float)trackRect.Right, rectY);
                    }
                    else
                    {
                        var left = trackPen;
                        var right = trackPen;

                        if (fillMode == StiSliderFillPathMode.FromSelection)
                        {
                            left = selectionPen;
                            right = trackPen;
                        }
                        else if (fillMode == StiSliderFillPathMode.Target)
                        {
                            left = trackPen;
                            right = selectionPen;
                        }

                        if (fromX - handleHalfMargin > trackRect.X)
                            g.DrawLine(left, (float)trackRect.X, rectY, fromX - handleHalfMargin, rectY);
                        if (fromX + handleHalfMargin + 1 < trackRect.Right)
                            g.DrawLine(right, fromX + handleHalfMargin + 1, rectY, (float)trackRect.Right, rectY);
                    }
                }
            }
            finally
            {
                g.SmoothingMode = mode;
            }
        }

        /// <summary>
        /// The zoom parameter is not used here; scaling comes from the element scale times the
        /// global scale factor.
        /// </summary>
        internal void PaintHandle(System.Drawing.Graphics g, RectangleD rect, double zoom = 1)
        {
            var scale = StiElementScale.Factor(element) * StiScale.Factor;
            var mode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;

                var handleFillColor = GetHandleFillColor();

                using (var handleFillBrush = new System.Drawing.SolidBrush(handleFillColor))
                using (var borderPen = new System.Drawing.Pen(GetHandleBorderColor(), (float)(HandleBorderSize * scale)))
                {
                    // A centered pen straddles the ellipse outline, so half of the border falls
                    // outside the rectangle passed in.
                    borderPen.Alignment = PenAlignment.Center;

                    // A translucent fill would let the track line show through the handle, so the
                    // element background is painted first to cover it.
                    if (handleFillColor.A != 255)
                        StiDrawing.FillEllipse(g, ((StiElement)element).BackColor, rect);

                    g.FillEllipse(handleFillBrush, rect.ToRectangleF());
                    g.DrawEllipse(borderPen, rect.ToRectangleF());
                }
            }
            finally
            {
                g.SmoothingMode = mode;
            }
        }

        /// <summary>
        /// In range mode the from value is left aligned in the text strip; in single mode it is
        /// centered.
        /// </summary>
        internal void PaintValueText(System.Drawing.Graphics g, RectangleD rect)
        {
            var scale = StiElementScale.Factor(element);
            var zoom = scale * StiScale.Factor;
            var color = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValueTextRect(rect);

            using (var brush = new System.Drawing.SolidBrush(color))
            using (var sf = new System.Drawing.StringFormat())
            using (var scaledFont = StiFontUtils.ChangeFontSize(font, (float)(font.Size * scale)))
            {
                // Single mode centers the text inside a strip half the element's width; see
                // GetValueTextRect.
                sf.Alignment = SelectionMode == StiValueSelectionMode.Range ? StringAlignment.Near : StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                var text = GetValueText(selectionFrom);

                g.DrawString(text, scaledFont, brush, rect.ToRectangleF(), sf);
            }
        }

        /// <summary>
        /// Draws the range end value right aligned in the same strip where the start value is left
        /// aligned, so the two labels sit at opposite ends.
        /// </summary>
        internal void PaintValue2Text(System.Drawing.Graphics g, RectangleD rect)
        {
            var scale = StiElementScale.Factor(element);
            var zoom = scale * StiScale.Factor;
            var color = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValue2TextRect(rect);

            using (var brush = new System.Drawing.SolidBrush(color))
            using (var scaledFont = StiFontUtils.ChangeFontSize(font, (float)(font.Size * scale)))
            using (var sf = new System.Drawing.StringFormat())
            {
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;

                var text = GetValueText(selectionTo);

                g.DrawString(text, scaledFont, brush, rect.ToRectangleF(), sf);
            }
        }

        /// <summary>
        /// Range mode insets the strip by half a handle margin on each side. Single mode centers a
        /// half-width strip: for X 0 and width 200 it gives X 50 and width 100. The height is the
        /// measured text height plus StiScale.I2. With the default zoom of 1, only the global scale
        /// is applied to the margin, not the element scale.
        /// </summary>
        internal RectangleD GetValueTextRect(RectangleD rect, double zoom = 1)
        {
            var size = CalculateValueTextSize();

            if (SelectionMode == StiValueSelectionMode.Range)
            {
                var handleMargin = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;
                return new RectangleD(rect.X + handleMargin / 2, rect.Y, rect.Width - handleMargin, size.Height + StiScale.I2);
            }

            return new RectangleD(rect.X + rect.Width / 2 - rect.Width / 4, rect.Y, rect.Width / 2, size.Height + StiScale.I2);
        }

        internal RectangleD GetValue2TextRect(RectangleD rect, double zoom = 1)
        {
            var size = CalculateValueTextSize();
            var handleMargin = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;

            return new RectangleD(rect.X + handleMargin / 2, rect.Y, rect.Width - handleMargin, size.Height + StiScale.I2);
        }

        /// <summary>
        /// Range mode needs only a line height, so a single letter is measured. Single mode returns
        /// the wider of the unformatted minimum and maximum strings.
        /// </summary>
        private SizeF CalculateValueTextSize()
        {
            var scale = StiElementScale.Factor(element);
            var font = GetFont(element);
            using (var scaledFont = StiFontUtils.ChangeFontSize(font, (float)(font.Size * scale)))
            {
                if (SelectionMode == StiValueSelectionMode.Range)
                {
                    return TextRenderer.MeasureText("A", scaledFont);
                }
                else
                {
                    var minSize = TextRenderer.MeasureText(minimum.ToString(), scaledFont);
                    var maxSize = TextRenderer.MeasureText(maximum.ToString(), scaledFont);
                    return minSize.Width > maxSize.Width ? minSize : maxSize;
                }
            }
        }

        internal RectangleD GetValueFromHandleRect(RectangleD trackRect, bool includeBorder)
        {
            var handlePosX = (float)GetHandleX(selectionFrom, trackRect);
            var rect = GetHandleRect(trackRect, handlePosX, includeBorder);

            return rect;
        }

        internal RectangleD GetValueToHandleRect(RectangleD trackRect, bool includeBorder)
        {
            var handlePosX = (float)GetHandleX(selectionTo, trackRect);
            var rect = GetHandleRect(trackRect, handlePosX, includeBorder);

            return rect;
        }

        /// <summary>
        /// Moves the top edge down by one text line, so the track area sits below the value text.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect)
        {
            var textRect = CalculateValueTextSize();

            rect.Y += textRect.Height;
            rect.Height -= textRect.Height;

            return rect;
        }

        /// <summary>
        /// Insets both ends by half the handle size plus StiScale.I2, so a handle centered at
        /// either end stays inside the element. With zoom 1 the half size is (12 + 2) / 2 = 7.
        /// </summary>
        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            var zoom = StiElementScale.Factor(element) * StiScale.Factor;
            var handleMargin = (TrackSize + HandleBorderSize) * zoom;

            rect = GetFullRect(rect);

            var handleHalfMargin = Math.Max(handleMargin / 2 + StiScale.I2, 0);

            return new RectangleD(rect.X + handleHalfMargin, rect.Y, rect.Width - handleHalfMargin * 2, rect.Height);
        }

        /// <summary>
        /// Builds a square centered horizontally on position and vertically in rect. With zoom 1
        /// and no border it is 12 by 12, starting 6 units left of position. includeBorder grows it
        /// by the border width.
        /// </summary>
        private RectangleD GetHandleRect(RectangleD rect, double position, bool includeBorder)
        {
            var zoom = StiElementScale.Factor(element) * StiScale.Factor;
            var border = includeBorder ? HandleBorderSize * zoom : 0;
            var handleSize = TrackSize * zoom;

            return new RectangleD(position - (handleSize + border) / 2, rect.Y + (rect.Height - handleSize - border) / 2, handleSize + border, handleSize + border);
        }

        /// <summary>
        /// Maps a value linearly onto the track. With minimum 0, maximum 100, value 25, track X 10
        /// and width 200, it returns 10 + 0.25 * 200 = 60, and the int cast drops any fraction. An
        /// empty range puts the handle at the middle of the track instead of dividing by zero.
        /// </summary>
        private double GetHandleX(decimal value, RectangleD trackRect)
        {
            if (maximum == minimum) return trackRect.X + trackRect.Width / 2;
            var range = maximum - minimum;
            if (range == 0) return trackRect.X + trackRect.Width / 2;
            var percent = (value - minimum) / range;
            
            return (int)(trackRect.X + (double)percent * trackRect.Width);
        }

        #endregion

        #region Methods.Colors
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
        #endregion

        #region Methods

        /// <summary>
        /// Uses the N format with the element's decimal digits and the current culture. With 2
        /// digits, 1234.5 becomes 1,234.50 under comma-grouping cultures. A null element gives 0
        /// digits.
        /// </summary>
        private string GetValueText(decimal value)
        {
            var digits = element?.DecimalDigits ?? 0;

            return value.ToString("N" + digits.ToString());
        }
        #endregion

        /// <summary>
        /// Only stores the element; no values are computed until PaintSlider runs.
        /// </summary>
        public StiSliderNumberBoxElementGdiPainter(StiNumberBoxElement element)
        {
            this.element = element;
        }
    }
}
