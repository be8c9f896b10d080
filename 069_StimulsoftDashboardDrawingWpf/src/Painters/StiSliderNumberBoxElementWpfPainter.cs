/*
 * Draws a number-box element as a horizontal slider in WPF: a text strip on top, then a track with
 * one round handle, or two when the element's initial value is a DecimalRange. PaintSlider is the
 * entry point and must run first, because it stores that initial value and every mode-dependent
 * member reads it through SelectionMode. Layout flows from the outer rectangle to the track
 * rectangle, which drops the text height from the top and insets both ends. Handle positions are
 * then mapped linearly from the value range, and the track segments stop short of each handle.
 * Sizes come from the shared static metrics, multiplied by the element's scale and the global
 * scale factor.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Wpf;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiSliderNumberBoxElementWpfPainter : StiNumberBoxElementWpfPainter
    {
        #region Properties
        /// <summary>
        /// Static, so shared by every slider painter; given in unscaled units and multiplied by the
        /// element and global scale wherever it is used.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        public static int HandleGap { get; set; } = 2;

        /// <summary>
        /// Diameter of a handle before scaling; it also feeds the gaps that keep the track and the
        /// labels clear of the handles.
        /// </summary>
        public static int TrackSize { get; set; } = 12;

        /// <summary>
        /// A range value highlights the segment between the two handles (RightValue). A single
        /// value gets MiddleValues, which matches neither branch PaintTrack tests in single mode,
        /// so both of its segments keep the track pen.
        /// </summary>
        private StiSliderFillPathMode FillPathMode => SelectionMode == StiValueSelectionMode.MinimumMaximum ? StiSliderFillPathMode.RightValue : StiSliderFillPathMode.MiddleValues;

        /// <summary>
        /// Reads valueObj, which stays null until PaintSlider runs; before that every member
        /// behaves as in single-value mode.
        /// </summary>
        private StiValueSelectionMode SelectionMode => valueObj is DecimalRange ? StiValueSelectionMode.MinimumMaximum : StiValueSelectionMode.Value;
        #endregion

        #region Fields
        /// <summary>
        /// Source of scale, font, colours and back colour for every drawing step; set once by the
        /// constructor.
        /// </summary>
        private StiNumberBoxElement element;

        /// <summary>
        /// Cached initial value that decides single versus range mode for the current paint pass.
        /// </summary>
        private object valueObj;
        #endregion

        #region Methods
        public void PaintSlider(System.Windows.Media.DrawingContext dc, RectangleD rect)
        {
            // Must come before any layout call below, since the track rect, text size and text
            // rect all depend on SelectionMode.
            this.valueObj = StiNumberBoxHelper.GetInitialValue(element);

            var trackRect = GetTrackBarRect(rect);

            // The track is drawn before the handles so that the handles cover its ends.
            PaintTrack(dc, trackRect);

            PaintHandle(dc, GetValue1HandleRect(trackRect, false));

            if (SelectionMode == StiValueSelectionMode.MinimumMaximum)
                PaintHandle(dc, GetValue2HandleRect(trackRect, false));

            PaintValueText(dc, rect);

            if (SelectionMode == StiValueSelectionMode.MinimumMaximum)
                PaintValue2Text(dc, rect);
        }

        internal void PaintTrack(System.Windows.Media.DrawingContext dc, RectangleD trackRect)
        {
            var zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            float y = (float)(trackRect.Y + trackRect.Height / 2);
            // Integer arithmetic: (12 + 2) / 2 + 2 = 9 at the default metrics, so at zoom 1 each
            // segment stops 9 units from a handle's centre, leaving room for the handle plus a
            // small gap.
            float gap = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * zoom);
            float valuePos = (float)GetValuePosition(trackRect);
            float value2Pos = (float)GetValue2Position(trackRect);

            var colorTrackBrush = new SolidColorBrush(GetTrackColor());
            colorTrackBrush.Freeze();
            var colorTrackPen = new System.Windows.Media.Pen(colorTrackBrush, StiScale.I2);
            colorTrackPen.Freeze();

            var colorPathBrush = new SolidColorBrush(GetPathColor());
            colorPathBrush.Freeze();
            var colorPathPen = new System.Windows.Media.Pen(colorPathBrush, StiScale.Factor * 2.5);
            colorPathPen.Freeze();

            var pathMode = this.FillPathMode;

            if (SelectionMode == StiValueSelectionMode.MinimumMaximum)
            {
                var pen1 = colorTrackPen;
                var pen2 = colorTrackPen;
                var pen3 = colorTrackPen;
                if (pathMode == StiSliderFillPathMode.LeftValue)
                {
                    pen1 = colorPathPen;
                }
                else if (pathMode == StiSliderFillPathMode.RightValue)
                {
                    pen2 = colorPathPen;
                }
                else if (pathMode == StiSliderFillPathMode.MinMax)
                {
                    pen3 = colorPathPen;
                }
                else if (pathMode == StiSliderFillPathMode.MultiPart)
                {
                    // Highlights both outer segments and leaves the middle one in the track
                    // colour.
                    pen1 = pen3 = colorPathPen;
                }

                // Left line
                if (valuePos - gap > trackRect.X)
                    dc.DrawLine(pen1, new System.Windows.Point(trackRect.X, y), new System.Windows.Point((float)(valuePos - gap), y));

                // Middle line
                if (valuePos + gap + 1 < value2Pos - gap)
                    dc.DrawLine(pen2, new System.Windows.Point((float)(valuePos + gap + 1), y), new System.Windows.Point((float)(value2Pos - gap), y));

                // Right line
                if (value2Pos + gap + 1 < trackRect.Right)
                    dc.DrawLine(pen3, new System.Windows.Point((float)(value2Pos + gap + 1), y),
                        new System.Windows.Point(trackRect.Right, y));
            }
            else
            {
                var pen1 = colorTrackPen;
                var pen2 = colorTrackPen;

                if (pathMode == StiSliderFillPathMode.LeftValue)
                {
                    pen1 = colorPathPen;
                    pen2 = colorTrackPen;
                }
                else if (pathMode == StiSliderFillPathMode.MinMax)
                {
                    pen1 = colorTrackPen;
                    pen2 = colorPathPen;
                }
                

                // Left line
                if (valuePos - gap > trackRect.X)
                    dc.DrawLine(pen1, new System.Windows.Point(trackRect.X, y), new System.Windows.Point((float)(valuePos - gap), y));

                // Right line
                if (valuePos + gap + 1 < trackRect.Right)
                    dc.DrawLine(pen2, new System.Windows.Point((float)(valuePos + gap + 1), y),
                        new System.Windows.Point(trackRect.Right, y));
            }
        }

        internal void PaintHandle(System.Windows.Media.DrawingContext dc, RectangleD rect, double zoom = 1)
        {
            var fZoom = (float)StiElementScale.Factor(element);
            var zoomFactor = fZoom * StiScale.Factor;
            var color = GetHandleFillColor();
            var center = new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var rx = rect.Width / 2;
            var ry = rect.Height / 2;

            // A translucent fill would let the track line show through the handle, so the
            // element's back colour is painted underneath first.
            if (color.A != 255)
            {
                var bkBrush = new SolidColorBrush(element.BackColor.ToWpfColor());
                bkBrush.Freeze();

                dc.DrawEllipse(bkBrush, null, center, rx, ry);
            }

            var fillBrush = new SolidColorBrush(color);
            fillBrush.Freeze();
            var borderBrush = new SolidColorBrush(GetHandleBorderColor());
            borderBrush.Freeze();
            // The pen straddles the ellipse edge, so half of the border width falls outside rect;
            // handles are laid out without the border for this reason.
            var borderPen = new System.Windows.Media.Pen(borderBrush, HandleBorderSize * zoomFactor);
            borderPen.Freeze();

            dc.DrawEllipse(fillBrush, borderPen, center, rx, ry);
        }

        internal void PaintValueText(System.Windows.Media.DrawingContext dc, RectangleD rect)
        {
            var fZoom = (float)StiElementScale.Factor(element);
            var color = GetForeColor(element);
            var font = GetFont(element);
            var valueRect = GetValueTextRect(rect);

            using (var fnt = StiFontUtils.ChangeFontSize(font, font.Size * fZoom))
            {
                StiTextHorAlignment alignment;
                // Right alignment centres the label in its strip, and any other alignment puts it
                // on the left.
                if (element.HorAlignment == StiHorAlignment.Right)
                    alignment = StiTextHorAlignment.Center;
                else
                    alignment = StiTextHorAlignment.Left;

                StiTextHelper.DrawText(dc, GetValueText(), valueRect.ToRect(), fnt, color.ToWpfBrush(), alignment, StiVertAlignment.Center);
            }
        }

        internal void PaintValue2Text(System.Windows.Media.DrawingContext dc, RectangleD rect)
        {
            var fZoom = (float)StiElementScale.Factor(element);
            var color = GetForeColor(element);
            var font = GetFont(element);
            var valueRect = GetValue2TextRect(rect);

            using (var fnt = StiFontUtils.ChangeFontSize(font, font.Size * fZoom))
            {
                // The second label is right-aligned over the same strip as the first.
                var alignment = StiTextHorAlignment.Right;

                StiTextHelper.DrawText(dc, GetValue2Text(), valueRect.ToRect(), fnt, color.ToWpfBrush(), alignment, StiVertAlignment.Center);
            }
        }

        internal RectangleD GetValueTextRect(RectangleD rect, double zoom = 1)
        {
            var textSize = CalculateValueTextSize();

            // In range mode the strip spans the width minus half a handle-plus-border on each
            // side, e.g. (12 + 2) * 1 * 1 = 14 gives 7 on each side. In single mode it is the
            // middle half: X + W/4, width W/2.
            if (SelectionMode == StiValueSelectionMode.MinimumMaximum)
            {
                var gap = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;
                return new RectangleD(rect.X + gap / 2, rect.Y + StiScale.I2, rect.Width - gap, textSize.Height + StiScale.I2);
            }
            else
                return new RectangleD(rect.X + rect.Width / 2 - rect.Width / 4, rect.Y + StiScale.I1, rect.Width / 2, textSize.Height + StiScale.I2);
        }

        internal RectangleD GetValue2TextRect(RectangleD rect, double zoom = 1)
        {
            var textSize = CalculateValueTextSize();
            var gap = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;

            return new RectangleD(rect.X + gap / 2, rect.Y + StiScale.I2, rect.Width - gap, textSize.Height + StiScale.I2);
        }

        private SizeD CalculateValueTextSize()
        {
            var fZoom = (float)StiElementScale.Factor(element);
            var font = GetFont(element);

            using (var fnt = StiFontUtils.ChangeFontSize(font, font.Size * fZoom))
            {
                // Only the height matters for range labels, so one letter is measured. In single
                // mode the wider of the minimum and maximum texts is used, e.g. "100" over "0", so
                // the track inset fits the widest end label.
                if (SelectionMode == StiValueSelectionMode.MinimumMaximum)
                    return Measure("A", fnt);

                var sz1 = Measure(GetMinimumValue().ToString(), fnt);
                var sz2 = Measure(GetMaximumValue().ToString(), fnt);
                return sz1.Width > sz2.Width ? sz1 : sz2;
            }
        }

        internal static SizeD Measure(string text, Font font)
        {
            var info = new StiTextInfo
            {
                Font = font,
                Text = text
            };

            var size = StiTextHelper.MeasureText(info);
            return new SizeD(size.Width, size.Height);
        }
        #endregion

        #region Methods.Get
        /// <summary>
        /// Both handle methods share GetHandleRect and differ only in which value is mapped to a
        /// position.
        /// </summary>
        internal RectangleD GetValue1HandleRect(RectangleD trackRect, bool includeBorder)
        {
            var position = GetValuePosition(trackRect);
            return GetHandleRect(trackRect, position, includeBorder);
        }

        internal RectangleD GetValue2HandleRect(RectangleD trackRect, bool includeBorder)
        {
            var popsition = GetValue2Position(trackRect);
            return GetHandleRect(trackRect, popsition, includeBorder);
        }

        /// <summary>
        /// Keeps the part of rect below the value text, so the track area starts under the labels.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect)
        {
            var textSize = CalculateValueTextSize();
            rect.Y += textSize.Height;
            rect.Height -= textSize.Height;

            return rect;
        }

        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            var zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            var textSize = CalculateValueTextSize();
            var gap = (TrackSize + HandleBorderSize) * zoom;
            rect = GetFullRect(rect);

            // Each end is inset by the larger of half a handle plus StiScale.I2 and half the text
            // width, so that a handle or label centred on an end stays inside rect.
            var centerSize = Math.Max(gap / 2 + StiScale.I2, textSize.Width / 2);

            return new RectangleD(rect.X + centerSize, rect.Y, rect.Width - centerSize * 2, rect.Height);
        }

        private RectangleD GetHandleRect(RectangleD rect, double position, bool includeBorder)
        {
            var zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            var bsize = includeBorder ? HandleBorderSize * zoom : 0;
            var size = TrackSize * zoom;

            // A square of TrackSize * zoom (plus the border when includeBorder is set), centred
            // horizontally on position and vertically in rect; at zoom 1 without border it is 12
            // wide, starting at position - 6.
            return new RectangleD(position - (size + bsize) / 2, rect.Y + (rect.Height - size - bsize) / 2, size + bsize, size + bsize);
        }

        private double GetValuePosition(RectangleD rect)
        {
            // Linear mapping of value onto the track: with track X = 10, width 200 and range
            // 0..100, a value of 20 gives 10 + 0.2 * 200 = 50.
            return rect.X + ((double)(GetValueValue() - GetMinimumValue()) / (double)(GetMaximumValue() - GetMinimumValue())) * rect.Width;
        }

        private double GetValue2Position(RectangleD rect)
        {
            // Same mapping for the second handle; 80 on the same track gives 10 + 0.8 * 200 = 170.
            return rect.X + ((double)(GetValue2Value() - GetMinimumValue()) / (double)(GetMaximumValue() - GetMinimumValue())) * rect.Width;
        }

        private System.Windows.Media.Color GetTrackColor() => GetSeparatorColor(element).ToWpfColor();

        private System.Windows.Media.Color GetPathColor() => GetSelectedBackColor(element).ToWpfColor();

        /// <summary>
        /// The handle fill uses the same colour as the unselected track, and the border supplies
        /// the contrast.
        /// </summary>
        private System.Windows.Media.Color GetHandleFillColor() => GetSeparatorColor(element).ToWpfColor();

        private System.Windows.Media.Color GetHandleBorderColor() => GetGlyphColor(element).ToWpfColor();

        private double GetMinimumValue()
        {
            return 0;
        }

        private double GetMaximumValue()
        {
            return 100;
        }

        private double GetValueValue()
        {
            return 20;
        }

        private double GetValue2Value()
        {
            return 80;
        }

        private string GetValueText()
        {
            // Rounded to whole numbers, so 20.4 would show as "20".
            return $"{Math.Round(GetValueValue(), 0)}";
        }

        private string GetValue2Text()
        {
            return Math.Round(GetValue2Value(), 0).ToString();
        }
        #endregion

        #region Ctor
        public StiSliderNumberBoxElementWpfPainter(StiNumberBoxElement element)
        {
            // Only the element is stored; valueObj is filled later by PaintSlider.
            this.element = element;
        }
        #endregion
    }
}
