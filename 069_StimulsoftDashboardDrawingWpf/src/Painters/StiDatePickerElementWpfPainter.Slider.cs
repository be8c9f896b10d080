/*
 * Draws a date-picker element as a horizontal slider: a track line, one or two round handles, and
 * the formatted date labels above the track. PaintSlider first loads the current value and the
 * cached element data into fields. It then lays out the track below the label strip and draws the
 * track, handles and texts, all computed from those fields. Each handle position maps a date
 * linearly between a minimum and a maximum date. In AutoRange mode these come from the data's
 * first column, otherwise from the initial range selection. Sizes scale with the element zoom
 * times the global StiScale factor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiSliderDatePickerElementWpfPainter : StiDatePickerElementWpfPainter
    {
        #region Fields

        /// <summary>
        /// Set by the constructor; every size, color, font and mode below is read from it.
        /// </summary>
        private StiDatePickerElement element;
        /// <summary>
        /// valueObj and dataTable are refreshed at the start of each PaintSlider call, so the
        /// internal helpers only see the current value after that call. While they are still null,
        /// the value getters fall back to the minimum, the maximum or today, and AutoRange falls
        /// back to the initial range.
        /// </summary>
        private object valueObj;
        private StiDataTable dataTable;

        #endregion

        #region Properties
        /// <summary>
        /// These sizes are static, so changing one affects every slider painter. TrackSize also
        /// serves as the handle diameter. At zoom 1 the defaults give a 12-unit handle and a clear
        /// gap of (12 + 2) / 2 + 2 = 9 units on each side of a handle centre, with integer
        /// division.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        /// <summary>
        /// Gets or sets the size value between Track and Handle elements.
        /// </summary>
        public static int HandleGap { get; set; } = 2;

        /// <summary>
        /// Gets or sets the size value of the Slider Track element. 
        /// </summary>
        public static int TrackSize { get; set; } = 12;

        /// <summary>
        /// Single fills from the left; every other mode fills between the two handles.
        /// </summary>
        private StiSliderFillPathMode FillPathMode
        {
            get
            {
                return SelectionMode == StiDateSelectionMode.Single
                    ? StiSliderFillPathMode.LeftToRight
                    : StiSliderFillPathMode.BetweenValues;
            }
        }

        /// <summary>
        /// Collapses every mode other than Single, AutoRange included, into Range, so the layout
        /// code has only two cases. The min/max getters read element.SelectionMode directly so they
        /// can still tell AutoRange apart.
        /// </summary>
        private StiDateSelectionMode SelectionMode
        {
            get
            {
                return element.SelectionMode == StiDateSelectionMode.Single
                    ? StiDateSelectionMode.Single
                    : StiDateSelectionMode.Range;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The order matters: the value and data must be loaded before any rect, position or text
        /// is computed, because all of them read those fields. The second handle and label are
        /// drawn only in Range mode.
        /// </summary>
        public void PaintSlider(DrawingContext dc, RectangleD rect)
        {
            this.valueObj = StiDatePickerHelper.GetDefaultValue(element);
            dataTable = StiElementDataCache.GetOrCreate(element);

            var trackRect = GetTrackBarRect(rect);

            PaintTrack(dc, trackRect);
            PaintHandle(dc, GetValue1HandleRect(trackRect, false));
            if (this.SelectionMode == StiDateSelectionMode.Range)
                PaintHandle(dc, GetValue2HandleRect(trackRect, false));
            PaintValueText(dc, rect);
            if (this.SelectionMode == StiDateSelectionMode.Range)
                PaintValue2Text(dc, rect);
        }

        #region PaintParts

        /// <summary>
        /// Draws the track as horizontal segments through its vertical centre. A gap of valuesGap
        /// is left around each handle centre so the lines stop short of the handle outline.
        /// </summary>
        internal void PaintTrack(DrawingContext dc, RectangleD trackRect)
        {
            double zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            float y = (float)(trackRect.Y + trackRect.Height / 2f);
            // Example: a combined zoom of 1.5 gives ((12 + 2) / 2 + 2) * 1.5 = 13.5 units on each
            // side of a handle.
            float valuesGap = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * zoom);
            float value1 = (float)GetValuePosition(trackRect);
            // This is computed in both modes, but only the Range branch reads it.
            float value2 = (float)GetValue2Position(trackRect);

            var trackBrush = new SolidColorBrush(GetTrackColor());
            trackBrush.Freeze();
            Pen trackPen = new Pen(trackBrush, StiScale.I2);
            trackPen.Freeze();
            var pathBrush = new SolidColorBrush(GetPathColor());
            pathBrush.Freeze();
            Pen pathPen = new Pen(pathBrush, StiScale.Factor * 2.5);
            pathPen.Freeze();

            var pathMode = FillPathMode;

            if (this.SelectionMode == StiDateSelectionMode.Range)
            {
                var pen1 = trackPen;
                var pen2 = trackPen;
                var pen3 = trackPen;

                // FillPathMode is BetweenValues in every Range case, so the middle segment always
                // gets the thicker selected-color pen.
                if (pathMode == StiSliderFillPathMode.BetweenValues)
                    pen2 = pathPen;

                // A segment is drawn only when it has positive length; for example, the left piece
                // disappears when the first handle sits at the track start.
                if (value1 - valuesGap > trackRect.X)
                    dc.DrawLine(pen1, new Point(trackRect.X, y), new Point(value1 - valuesGap, y));

                if (value1 + valuesGap + 1 < value2 - valuesGap)
                    dc.DrawLine(pen2, new Point(value1 + valuesGap + 1, y), new Point(value2 - valuesGap, y));

                if (value2 + valuesGap + 1 < trackRect.Right)
                    dc.DrawLine(pen3, new Point(value2 + valuesGap + 1, y), new Point(trackRect.Right, y));
            }
            else
            {
                // Both pieces use the track pen, so Single mode shows no highlighted portion.
                var pen1 = trackPen;
                var pen2 = trackPen;
                
                if (value1 - valuesGap > trackRect.X)
                    dc.DrawLine(pen1, new Point(trackRect.X, y), new Point(value1 - valuesGap, y));

                if (value1 + valuesGap + 1 < trackRect.Right)
                    dc.DrawLine(pen2, new Point(value1 + valuesGap + 1, y), new Point(trackRect.Right, y));
            }
        }

        /// <summary>
        /// Draws a filled, bordered ellipse inscribed in rect. The handle rects passed in exclude
        /// the border, and because a WPF pen is centred on the outline, half of its width falls
        /// outside the rect.
        /// </summary>
        internal void PaintHandle(DrawingContext dc, RectangleD rect, double zoom = 1)
        {
            double zoom2 = (float)StiElementScale.Factor(element) * StiScale.Factor;
            var handleFill = GetHandleFillColor();

            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var width = rect.Width / 2;
            var height = rect.Height / 2;

            // A translucent fill is first backed by a disk in the element's background color, so
            // the track line under the handle does not show through.
            if (handleFill.A != 255)
            {
                var backBrush = new SolidColorBrush(element.BackColor.ToWpfColor());
                backBrush.Freeze();
                dc.DrawEllipse(backBrush, null, center, width, height);
            }

            var fillBrush = new SolidColorBrush(handleFill);
            fillBrush.Freeze();
            var borderBrush = new SolidColorBrush(GetHandleBorderColor());
            borderBrush.Freeze();
            var borderPen = new Pen(borderBrush, HandleBorderSize * zoom2);
            borderPen.Freeze();
            
            dc.DrawEllipse(fillBrush, borderPen, center, width, height);
        }

        /// <summary>
        /// The font is scaled by the element zoom only, and the resized copy is disposed as soon as
        /// the text is drawn. Left alignment puts the first date at the left of the label area.
        /// </summary>
        internal void PaintValueText(DrawingContext dc, RectangleD rect)
        {
            float zoom = (float)StiElementScale.Factor(element);
            var foreColor = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValueTextRect(rect);

            using(var font2 = StiFontUtils.ChangeFontSize(font, font.Size * zoom))
                StiTextHelper.DrawText(dc, GetValueText(), rect.ToRect(), font2, foreColor.ToWpfBrush(),
                    StiTextHorAlignment.Left, StiVertAlignment.Center);
        }

        /// <summary>
        /// Drawn right-aligned in the same area as the first label, so in Range mode the start date
        /// sits on the left and the end date on the right.
        /// </summary>
        internal void PaintValue2Text(DrawingContext dc, RectangleD rect)
        {
            float zoom = (float)StiElementScale.Factor(element);
            var foreColor = GetForeColor(element);
            var font = GetFont(element);

            rect = GetValue2TextRect(rect);

            using(var font2 = StiFontUtils.ChangeFontSize(font, font.Size * zoom))
                StiTextHelper.DrawText(dc, GetValue2Text(), rect.ToRect(), font2, foreColor.ToWpfBrush(),
                    StiTextHorAlignment.Right, StiVertAlignment.Center);
        }
        #endregion

        #region RectsCalculations
        /// <summary>
        /// In Range mode this is the full width inset by half a handle on each side. In Single mode
        /// it is a centred box half as wide; for example, X = 0 and Width = 400 give X = 100 and
        /// Width = 200. Both are one text line tall plus StiScale.I2.
        /// </summary>
        internal RectangleD GetValueTextRect(RectangleD rect, double zoom = 1)
        {
            var textSize = CalculateValueTextSize();

            if (this.SelectionMode == StiDateSelectionMode.Range)
            {
                double gap = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;
                return new RectangleD(rect.X + gap / 2, rect.Y + StiScale.I2, rect.Width - gap, textSize.Height + StiScale.I2);
            }
            return new RectangleD(rect.X + rect.Width / 2 - rect.Width / 4, rect.Y + StiScale.I1,
                rect.Width / 2, textSize.Height + StiScale.I2);
        }

        internal RectangleD GetValue2TextRect(RectangleD rect, double zoom = 1)
        {
            var textSize = CalculateValueTextSize();
            // Uses the same rectangle as the Range branch of GetValueTextRect, so the two labels
            // share one area; the second label is drawn right-aligned.
            double gap = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;
            return new RectangleD(rect.X + gap / 2, rect.Y + StiScale.I2, rect.Width - gap, textSize.Height + StiScale.I2);
        }

        /// <summary>
        /// Range measures a single letter, while Single measures the minimum and maximum dates as
        /// text and returns the wider one. Callers use only the height of the result.
        /// </summary>
        private SizeD CalculateValueTextSize()
        {
            float zoom = (float)StiElementScale.Factor(element);
            var font = GetFont(element);

            // Measure below is given the resized font, which only lives for this block.
            using (var font2 = StiFontUtils.ChangeFontSize(font, font.Size * zoom))
            {
                if (this.SelectionMode == StiDateSelectionMode.Range)
                    return Measure("A", font2);

                var size1 = Measure(GetMinimumValue().ToString(), font2);
                var size2 = Measure(GetMaximumValue().ToString(), font2);
                return size1.Width > size2.Width ? size1 : size2;
            }
        }
        /// <summary>
        /// Returns StiTextHelper's measurement of the text in the given font as a SizeD.
        /// </summary>
        internal static SizeD Measure(string text, System.Drawing.Font font)
        {
            var task = new StiTextInfo() { Font = font, Text = text };

            var result = StiTextHelper.MeasureText(task);
            return new(result.Width, result.Height);
        }

        internal RectangleD GetValue1HandleRect(RectangleD trackRect, bool includeBorder)
        {
            return GetHandleRect(trackRect, GetValuePosition(trackRect), includeBorder);
        }

        internal RectangleD GetValue2HandleRect(RectangleD trackRect, bool includeBorder)
        {
            return GetHandleRect(trackRect, GetValue2Position(trackRect), includeBorder);
        }

        /// <summary>
        /// Removes the label strip height from the top, leaving the area below the texts for the
        /// track and handles.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect)
        {
            var textSize = CalculateValueTextSize();
            rect.Y += textSize.Height;
            rect.Height -= textSize.Height;
            return rect;
        }

        /// <summary>
        /// Insets the track horizontally by handleWidth = 7 * zoom + StiScale.I2 on each side, so a
        /// handle centred on either end still fits inside the element.
        /// </summary>
        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            double zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            var textSize = CalculateValueTextSize();
            double minSize = (TrackSize + HandleBorderSize) * zoom;
            rect = GetFullRect(rect);
            double handleWidth = Math.Max(minSize / 2 + StiScale.I2, 0);
            return new RectangleD(rect.X + handleWidth, rect.Y,
                rect.Width - handleWidth * 2, rect.Height);
        }

        /// <summary>
        /// Returns a square of TrackSize * zoom, plus the scaled border when includeBorder is set.
        /// It is centred horizontally on position and vertically in the track rect; for example,
        /// zoom 1, position 120 and no border give a 12x12 square starting at X = 114.
        /// </summary>
        private RectangleD GetHandleRect(RectangleD rect, double position, bool includeBorder)
        {
            double zoom = (float)StiElementScale.Factor(element) * StiScale.Factor;
            double borderSize = includeBorder ? HandleBorderSize * zoom : 0;
            double handleSize = TrackSize *  zoom;
            return new RectangleD(
                position - (handleSize + borderSize) / 2,
                rect.Y + (rect.Height - handleSize - borderSize) / 2,
                handleSize + borderSize, handleSize + borderSize);
        }

        /// <summary>
        /// Maps the date linearly by ticks onto the rect. With min at day 0, max at day 10 and the
        /// value at day 5, X = 20 and Width = 200 give 20 + 0.5 * 200 = 120. Dates outside the
        /// min/max range land outside the track.
        /// </summary>
        private double GetValuePosition(RectangleD rect)
        {
            long min = GetMinimumValue().Ticks;
            long max = GetMaximumValue().Ticks;
            long value = GetValueValue().Ticks;
            return rect.X + ((double)(value - min) / (max - min)) * rect.Width;
        }

        private double GetValue2Position(RectangleD rect)
        {
            long min = GetMinimumValue().Ticks;
            long max = GetMaximumValue().Ticks;
            long value = GetValue2Value().Ticks;
            return rect.X + ((double)(value - min) / (max - min)) * rect.Width;
        }

        #endregion

        #region Data
        private System.Windows.Media.Color GetTrackColor()
        {
            return GetSeparatorColor(element).ToWpfColor();
        }

        private System.Windows.Media.Color GetPathColor()
        {
            return GetSelectedBackColor(element).ToWpfColor();
        }

        private System.Windows.Media.Color GetHandleFillColor()
        {
            return GetSeparatorColor(element).ToWpfColor();
        }

        private System.Windows.Media.Color GetHandleBorderColor()
        {
            return GetGlyphColor(element).ToWpfColor();
        }
        #endregion

        #region Value
        /// <summary>
        /// In AutoRange mode the minimum is the earliest DateTime in the data's first column, and
        /// non-date cells are skipped. With no data or no dates, it falls back to the initial range
        /// selection.
        /// </summary>
        private DateTime GetMinimumValue()
        {
            if (element.SelectionMode == StiDateSelectionMode.AutoRange)
            {
                var values = dataTable?.Rows.Select(r => r[0]).Where(d => d is DateTime);
                if (values != null && values.Any()) 
                    return values.Cast<DateTime>().Min();
            }

            StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out DateTime min, out DateTime max);
            return min;
        }

        /// <summary>
        /// Follows the same rule as GetMinimumValue but takes the latest date.
        /// </summary>
        private DateTime GetMaximumValue()
        {
            if (element.SelectionMode == StiDateSelectionMode.AutoRange)
            {
                var values = dataTable?.Rows.Select(r => r[0]).Where(d => d is DateTime);
                if (values != null && values.Any())
                    return values.Cast<DateTime>().Max();
            }

            StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out DateTime min, out DateTime max);
            return max;
        }

        /// <summary>
        /// In Range mode this is the start of the stored DateTimeRange, or else the slider minimum,
        /// which puts the handle at the left end. In Single mode it is the stored DateTime, or else
        /// today.
        /// </summary>
        private DateTime GetValueValue()
        {
            if (this.SelectionMode == StiDateSelectionMode.Range)
            {
                if (this.valueObj is DateTimeRange)
                {
                    var range = this.valueObj as DateTimeRange;
                    return (DateTime)range.FromObject;
                }
                return GetMinimumValue();
            }

            if (this.valueObj is DateTime)
                return (DateTime)this.valueObj;
            return DateTime.Today;
        }

        /// <summary>
        /// In Range mode this is the end of the stored DateTimeRange, or else the slider maximum.
        /// In Single mode it returns today, which the Single branch of PaintTrack does not read.
        /// </summary>
        private DateTime GetValue2Value()
        {
            if (this.SelectionMode == StiDateSelectionMode.Range)
            {
                if (this.valueObj is DateTimeRange)
                {
                    var range = this.valueObj as DateTimeRange;
                    return (DateTime)range.ToObject;
                }
                return GetMaximumValue();
            }
            return DateTime.Today;
        }

        /// <summary>
        /// Both label texts are produced by the element's date formatting in
        /// StiDatePickerHelper.FormatValue.
        /// </summary>
        private string GetValueText()
        {
            return StiDatePickerHelper.FormatValue(element, GetValueValue());
        }

        private string GetValue2Text()
        {
            return StiDatePickerHelper.FormatValue(element, GetValue2Value());
        }

        #endregion

        #endregion

        public StiSliderDatePickerElementWpfPainter(StiDatePickerElement element)
        {
            this.element = element;
        }
    }
}
