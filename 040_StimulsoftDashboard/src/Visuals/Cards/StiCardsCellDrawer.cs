/*
 * Draws the contents of single card cells on a StiContext: data bars, color-scale backgrounds,
 * sparklines, bubbles, up/down indicators and images, each with optional aligned text. The drawing
 * methods format the cell value and derive a sub-rectangle from the cell rect, the column's
 * min/max range and the zoom. They fill shapes, then pass the text to DrawText, which shortens it
 * with an ellipsis through GetMeasureText. Indicator layout is shared: CalculateTextRect calls
 * CalculateIndicatorRect, so the text area leaves room for the triangle. No state is kept; every
 * method is static and works only on its arguments.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Font = System.Drawing.Font;
#endregion

namespace Stimulsoft.Dashboard.Visuals.Cards
{
    internal static class StiCardsCellDrawer
    {
        #region Methods
        /// <summary>
        /// Draws a horizontal bar that starts at a zero baseline placed inside the cell according
        /// to the range, then the formatted text over the whole cell. Example: min -50, max 150,
        /// inset width 200 gives wordWidth 200, zeroWidth 50 and maxWidth 150. A value of -80 gives
        /// diffWidth 80, which is capped to 50 and marked as overlapped, so the bar fills X..X+50.
        /// </summary>
        internal static void DataBarsDraw(StiContext context, RectangleD rect, StiCardsElement cards, StiCardsElementStyle style, Color foreColor, StiDataBarsCardsColumn column, double zoom, decimal? value, decimal min, decimal max)
        {
            var cellText = StiTextFormatHelper.FormatBasedOnColumnType(cards, column.TextFormat, column, value);
            // A null or zero value returns before anything is drawn, so such cells show neither a
            // bar nor text.
            if (value == null || value == 0) return;

            // Widens the range to include zero so the baseline falls inside the cell; for example,
            // min 20 and max 100 become 0 and 100.
            if (min > 0) min = 0;
            if (max < 0) max = 0;

            var backRect = rect;
            backRect.Inflate(-StiScale.I1, -StiScale.I1);
            // A faint backdrop at alpha 40 of the positive color spans the whole inset cell,
            // behind the bar.
            context.FillRectangle(new StiSolidBrush(Color.FromArgb(40, style.CellDataBarsPositive)), backRect.ToRectangle());

            var wordWidth = Math.Abs((double)min) + (double)max;
            var zeroWidth = backRect.Width * Math.Abs((double)min) / wordWidth;
            var maxWidth = backRect.Width * (double)max / wordWidth;
            var diffWidth = backRect.Width * Math.Abs((double)value.Value) / wordWidth;
            // The bar length is capped at the width of its own side of the baseline, and the
            // capped end gets a marker.
            var capWidth = value < 0 ? zeroWidth : maxWidth;
            var overlapped = diffWidth > capWidth;
            if (overlapped)
                diffWidth = capWidth;

            // Negative bars grow leftward so they end at the baseline; positive bars start at it.
            backRect.X += value < 0 ? zeroWidth - diffWidth : zeroWidth;
            backRect.Width = diffWidth;

            // The width can be zero, for example for a positive value when max is 0, and then no
            // bar is filled.
            if (backRect.Width > 0 && backRect.Height > 0)
            {
                var dataBarsColor = value < 0 ? style.CellDataBarsNegative : style.CellDataBarsPositive;
                context.FillRectangle(new StiSolidBrush(dataBarsColor), backRect.ToRectangle());

                if (overlapped)
                {
                    // The marker is a 6*zoom wide strip along the bar's right edge, drawn over the
                    // bar in the overlapped color.
                    var overlappedRect = new RectangleD(backRect.Right - 6 * zoom, backRect.Y, 6 * zoom, backRect.Height);
                    context.FillRectangle(new StiSolidBrush(style.CellDataBarsOverlapped), overlappedRect.ToRectangle());
                }
            }

            // Text
            var font1 = StiDashboardStyleHelper.GetFont(cards) ?? column.Font;
            // This zoomed font is used only for measuring; DrawText receives the unscaled font1
            // and applies zoom itself through GetFontGeom.
            var font = new Font(font1.FontFamily, font1.Size * (float)zoom);
            var textSize = context.MeasureString(cellText, new StiFontGeom(font));
            StiCardsCellDrawer.DrawText(context, cellText, font1, foreColor, column.HorAlignment, column.VertAlignment, rect.ToRectangle(), textSize, zoom);
        }

        /// <summary>
        /// Fills the inset cell with a color interpolated from the value's place in min..max, then
        /// draws the formatted text on top using the same font handling as the data bars.
        /// </summary>
        internal static void ColorScaleDraw(StiContext context, RectangleD rect, StiCardsElement cards, StiCardsElementStyle style, Color foreColor, StiColorScaleCardsColumn column, double zoom, decimal? value, decimal min, decimal max)
        {
            var cellText = StiTextFormatHelper.FormatBasedOnColumnType(cards, column.TextFormat, column, value);
            var color = GetScaleColor(StiValueHelper.TryToDecimal(value), min, max, style.CellBackColor, column.MinimumColor, column.MaximumColor);

            var rect1 = rect;
            rect1.Inflate(-StiScale.I1, -StiScale.I1);
            context.FillRectangle(new StiSolidBrush(color), rect1.ToRectangle());

            var font1 = StiDashboardStyleHelper.GetFont(cards) ?? column.Font;
            var font = new Font(font1.FontFamily, font1.Size * (float)zoom);
            var textSize = context.MeasureString(cellText, new StiFontGeom(font));
            StiCardsCellDrawer.DrawText(context, cellText, font1, foreColor, column.HorAlignment, column.VertAlignment, rect.ToRectangle(), textSize, zoom);
        }

        /// <summary>
        /// Clamps the value into min..max and blends linearly. Values above the midpoint blend
        /// baseColor toward maximumColor; values at or below it blend minimumColor toward
        /// baseColor. All blended colors are forced opaque, and a zero-width half of the range
        /// falls back to LightGray.
        /// </summary>
        private static Color GetScaleColor(decimal value, decimal min, decimal max, Color baseColor, Color minimumColor, Color maximumColor)
        {
            // This is the midpoint of the range. Example: min 0, max 100 gives 50.
            // A value of 75 gives factor 0.5 toward maximumColor, and 25 gives 0.5 between
            // minimumColor and baseColor.
            var center = min + (max - min) / 2;
            // The clamp keeps factor within 0..1, so out-of-range values take the end colors.
            value = Math.Min(value, max);
            value = Math.Max(value, min);

            decimal factor = 0;
            Color color1;
            Color color2;

            // A value exactly at the center takes the lower branch with factor 1, which yields
            // baseColor.
            if (value > center)
            {
                var maxDivisor = max - center;
                if (maxDivisor != 0)
                {
                    factor = (value - center) / maxDivisor;
                    color1 = Color.FromArgb(255, baseColor);
                    color2 = Color.FromArgb(255, maximumColor);
                }
                else
                {
                    // This branch is reached only when max equals center, that is, when min equals
                    // max.
                    color1 = Color.LightGray;
                    color2 = Color.LightGray;
                }
            }
            else
            {
                var minDivisor = center - min;
                if (minDivisor != 0)
                {
                    factor = (value - min) / minDivisor;
                    color1 = Color.FromArgb(255, minimumColor);
                    color2 = Color.FromArgb(255, baseColor);
                }
                else
                {
                    
                    color1 = Color.LightGray;
                    color2 = Color.LightGray;
                }
            }

            // Each channel is interpolated in decimal; for example, R going from 0 to 200 with
            // factor 0.25 gives 50.
            decimal a = (color2.A - color1.A) * factor + color1.A;
            decimal r = (color2.R - color1.R) * factor + color1.R;
            decimal g = (color2.G - color1.G) * factor + color1.G;
            decimal b = (color2.B - color1.B) * factor + color1.B;

            a = Math.Min(a, 255);
            r = Math.Min(r, 255);
            g = Math.Min(g, 255);
            b = Math.Min(b, 255);

            a = Math.Max(a, 0);
            r = Math.Max(r, 0);
            g = Math.Max(g, 0);
            b = Math.Max(b, 0);

            // The byte cast drops the fractional part, so 127.8 becomes 127.
            return Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        }

        /// <summary>
        /// Converts the value to an object array and hands it to the painter for the column's
        /// sparkline type. Line and Area share one painter, and the boolean selects the area fill.
        /// Colors come from the column when AllowCustomColors is set and from the style otherwise.
        /// Any other type throws StiTypeNotRecognizedException.
        /// </summary>
        internal static void SparklinesDraw(StiContext context, RectangleD rect, StiSparklinesCardsColumn column, object value, double zoom, StiCardsElementStyle style)
        {
            // A value that is not enumerable yields null, which is passed on to the painters as
            // is.
            var values = CastToArray(value);

            switch (column.Type)
            {
                case StiSparklinesType.Column:
                    StiColumnSparklinesCellPainter.Draw(
                        context,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        column.AllowCustomColors ? column.NegativeColor : style.CellSparkline);
                    break;

                case StiSparklinesType.Line:
                    StiLineSparklinesCellPainter.Draw(
                        context,
                        rect,
                        values,
                        (float)zoom,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        false,
                        column.ShowFirstLastPoints,
                        column.ShowHighLowPoints);
                    break;

                case StiSparklinesType.Area:
                    StiLineSparklinesCellPainter.Draw(
                        context,
                        rect,
                        values,
                        (float)zoom,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        true,
                        column.ShowFirstLastPoints,
                        column.ShowHighLowPoints);
                    break;

                case StiSparklinesType.WinLoss:
                    StiWinLossSparklinesCellPainter.Draw(
                        context,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellWinLossPositive,
                        column.AllowCustomColors ? column.NegativeColor : style.CellWinLossNegative);
                    break;

                default:
                    throw new StiTypeNotRecognizedException(column.Type);
            }
        }

        /// <summary>
        /// A string is itself IEnumerable, so a string value becomes an array of its boxed
        /// characters.
        /// </summary>
        private static object[] CastToArray(object value)
        {
            if (!(value is IEnumerable))
                return null;

            return ((IEnumerable) value).Cast<object>().ToArray();
        }

        /// <summary>
        /// Draws a circle whose diameter grows with the value's magnitude relative to the largest
        /// magnitude in the range. It also draws the text on the opposite side of the cell. A zero
        /// value draws nothing, and centered columns get no text. The text is drawn before the
        /// circle, so the circle paints over any overlap.
        /// </summary>
        internal static void BubbleDraw(StiContext context, RectangleD rect, StiCardsElement cards, StiCardsElementStyle style, Color foreColor, StiBubbleCardsColumn bubbleColumn, double zoom, decimal value, decimal min, decimal max, bool drawText = true)
        {
            if (value == 0) 
                return;
            
            string cellText = StiTextFormatHelper.FormatBasedOnColumnType(cards, bubbleColumn.TextFormat, bubbleColumn, value);
            
            // As with data bars, the range is widened to include zero before the size divider is
            // taken from it.
            if (min > 0) 
            {
                min = 0;
            }

            if (max < 0) 
                max = 0;

            var textHorAlign = bubbleColumn.HorAlignment;
            
            var bubbleRect = rect;
            bubbleRect.Inflate(-StiScale.I4, -StiScale.I4);
            
            bubbleRect = CalculateBubbleRect(bubbleRect, bubbleColumn, Math.Abs(value), min, max);

            // Text
            if (drawText && textHorAlign != StiHorAlignment.Center)
            {
                // Flipping the alignment puts the text on the side away from the bubble, which
                // sits on the column's own aligned side.
                textHorAlign = bubbleColumn.HorAlignment == StiHorAlignment.Left ? StiHorAlignment.Right : StiHorAlignment.Left;

                var font1 = StiDashboardStyleHelper.GetFont(cards) ?? bubbleColumn.Font;
                var font = new Font(font1.FontFamily, font1.Size * (float)zoom);
                var textSize = context.MeasureString(cellText, new StiFontGeom(font));

                DrawText(context, cellText, font1, foreColor, textHorAlign, bubbleColumn.VertAlignment, rect.ToRectangle(),
                    textSize, zoom);
            }

            if (bubbleRect.Width > 0 && bubbleRect.Height > 0)
            {
                var positivecColor = bubbleColumn.AllowCustomColors ? bubbleColumn.PositiveColor : style.CellDataBarsPositive;
                var negativeColor = bubbleColumn.AllowCustomColors ? bubbleColumn.NegativeColor : style.CellDataBarsNegative;
                var bubbleColor = value < 0 ? negativeColor : positivecColor;
                context.FillEllipse(new StiSolidBrush(bubbleColor), (float)bubbleRect.X, (float)bubbleRect.Y, (float)bubbleRect.Width, (float)bubbleRect.Height);
            }
        }

        /// <summary>
        /// Computes the circle size as (height - 2) * value / max(|min|, |max|). Example: inset
        /// height 30 gives height 28; with value 50 and range -20..100 the divider is 100 and size
        /// 14. Left and Right center the circle inside a height-wide square at that edge, and
        /// Center puts it in the middle. An object without IStiHorAlignment, or an unlisted
        /// alignment, returns rect unchanged.
        /// </summary>
        private static RectangleD CalculateBubbleRect(RectangleD rect, object textObj, decimal value, decimal min, decimal max)
        {
            var textHorAlignObj = textObj as IStiHorAlignment;
            if (textHorAlignObj == null) return rect;

            var height = rect.Height - 2;
            var divider = Math.Max(Math.Abs(min), Math.Abs(max));
            var size = (double)Math.Abs((decimal)height * value / divider);

            switch (textHorAlignObj.HorAlignment)
            {
                case StiHorAlignment.Right:
                    return new RectangleD(rect.Right - height + (height - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);

                case StiHorAlignment.Center:
                    return new RectangleD(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);

                case StiHorAlignment.Left:
                    return new RectangleD(rect.X + (height - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            }

            return rect;
        }

        /// <summary>
        /// Measures the percentage text and reserves a 16*zoom slot for the indicator beside it. It
        /// draws the triangle or bar there, then draws the text in the remaining area. The text
        /// color comes from GetColor.
        /// </summary>
        internal static void IndicatorDraw(StiContext context, RectangleD rect, StiCardsElement cards, StiCardsElementStyle style, StiIndicatorCardsColumn column, double zoom, decimal? value)
        {
            var cellText = GetCellText(cards, column, value);
            var font1 = StiDashboardStyleHelper.GetFont(cards) ?? column.Font;
            var font = StiCardsVisual.GetFontGeom(font1, (float)zoom);
            var textWidth = context.MeasureString(cellText, font).Width;

            var indicatorRect = CalculateIndicatorRect(rect, column, zoom, textWidth, cards.IsExporting);

            // Indicator
            DrawIndicator(context, indicatorRect.ToRectangleF(), value, style, cards.IsExporting);

            // Text
            var textRect = CalculateTextRect(rect, column, zoom, textWidth, cards.IsExporting);
            var foreColor = GetColor(column.ForeColor, value, style);
            var font2 = new Font(font1.FontFamily, font1.Size * (float)zoom);
            var textSize = context.MeasureString(cellText, new StiFontGeom(font2));
            StiCardsCellDrawer.DrawText(context, cellText, font1, foreColor, column.HorAlignment, column.VertAlignment, textRect.ToRectangle(), textSize, zoom);
        }

        /// <summary>
        /// Reserves twice the inflated indicator width on the indicator's side. At zoom 1 the slot
        /// is 16 - 4 = 12 wide, so Left alignment starts the text 24 units in. Center returns the
        /// full cell, because the centered text and indicator are laid out together.
        /// </summary>
        internal static RectangleD CalculateTextRect(RectangleD rect, object column, double zoom, double textWidth, bool isExporting)
        {
            var indicatorRect = CalculateIndicatorRect(rect, column, zoom, textWidth, isExporting);
            var indicatorWidth = indicatorRect.Width * 2;

            switch (GetHorAlignment(column))
            {
                case StiHorAlignment.Left:
                    return new RectangleD(rect.X + indicatorWidth, rect.Y, rect.Width - indicatorWidth, rect.Height);

                case StiHorAlignment.Right:
                    return new RectangleD(rect.X, rect.Y, rect.Width - indicatorWidth, rect.Height);

                case StiHorAlignment.Center:
                    return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
            }

            return rect;
        }

        /// <summary>
        /// A non-transparent column color wins; otherwise the sign picks the style color. A null
        /// value makes both lifted comparisons false and yields the neutral color.
        /// </summary>
        internal static Color GetColor(Color foreColor, decimal? value, IStiCellIndicatorStyle style)
        {
            if (foreColor != Color.Transparent)
                return foreColor;

            if (value > 0)
                return style.CellIndicatorPositive;

            if (value < 0)
                return style.CellIndicatorNegative;

            return style.CellIndicatorNeutral;
        }

        /// <summary>
        /// Places the indicator slot at the cell edge for Left and Right. For Center it sits just
        /// right of a text-plus-indicator block centered in the cell. Example: X 0, width 200,
        /// textWidth 60 and zoom 1 give a block of 76 spanning 62..138, and the slot starts at 200
        /// - 62 - 16 = 122. The 2*zoom inset then leaves 124..136. An object without
        /// IStiHorAlignment counts as Right.
        /// </summary>
        internal static RectangleD CalculateIndicatorRect(RectangleD rect, object column, double zoom, double textWidth, bool isExporting)
        {
            var indicatorWidth = 16 * zoom;

            switch (GetHorAlignment(column))
            {
                case StiHorAlignment.Left:
                    rect = new RectangleD(rect.X, rect.Y, indicatorWidth, rect.Height);
                    break;

                case StiHorAlignment.Right:
                    rect = new RectangleD(rect.Right - indicatorWidth, rect.Y, indicatorWidth, rect.Height);
                    break;

                case StiHorAlignment.Center:
                    var width = textWidth + indicatorWidth;
                    rect = new RectangleD(rect.Right - ((rect.Width - width) / 2) - indicatorWidth, rect.Y, indicatorWidth, rect.Height);
                    break;
            }

            rect.Inflate(-2 * zoom, -2 * zoom);

            return rect;
        }

        /// <summary>
        /// Right is the fallback for any object that does not implement IStiHorAlignment.
        /// </summary>
        private static StiHorAlignment GetHorAlignment(object textObj)
        {
            var textHorAlignObj = textObj as IStiHorAlignment;

            if (textHorAlignObj == null) 
                return StiHorAlignment.Right;

            return textHorAlignObj.HorAlignment;
        }

        /// <summary>
        /// A null value gives an empty string; otherwise the value is formatted as a percentage
        /// with the column's text format.
        /// </summary>
        internal static string GetCellText(StiCardsElement cards, StiIndicatorCardsColumn column, decimal? value)
        {
            if (!value.HasValue) return "";
            return StiTextFormatHelper.FormatAsPercentage(cards?.Report, column.TextFormat, value);
        }

        /// <summary>
        /// Null or zero draws a flat neutral bar, 5 * zoom thick, across the largest square that
        /// fits. Any other value draws a filled triangle pointing up for positive values and down
        /// for negative ones. Zoom here is StiScale.Factor on screen and 1 when exporting, and it
        /// affects only the bar thickness.
        /// </summary>
        private static void DrawIndicator(StiContext context, RectangleF rect, decimal? value, StiCardsElementStyle style, bool isExporting)
        {
            var zoom = 1d;
            if (!isExporting) zoom = StiScale.Factor;

            var width = Math.Min(rect.Width, rect.Height);                  // Max width of indicator

            if (value == null || value == 0)
            {
                context.FillRectangle(
                    new StiSolidBrush(style.CellIndicatorNeutral),
                    new RectangleD(rect.X + ((rect.Width - width) / 2), rect.Y + ((rect.Height - 4) / 2), width, zoom * 5).ToRectangle());
                    
                return;
            }

            // The triangle box is centered in the slot with a height of three quarters of its
            // width.
            var height = width * 3 / 4;
            rect = new RectangleF(rect.X + ((rect.Width - width) / 2), rect.Y + ((rect.Height - height) / 2), width, height);

            var half = rect.Width / 2;
            PointF pnt1;
            PointF pnt2;
            PointF pnt3;

            // Positive values put the apex on top with the base at the bottom; negative values
            // mirror this.
            if (value > 0)
            {
                pnt1 = new PointF(rect.Left + half, rect.Top);
                pnt2 = new PointF(rect.Left, rect.Bottom);
                pnt3 = new PointF(rect.Right, rect.Bottom);
            }
            else
            {
                pnt1 = new PointF(rect.Left + half, rect.Bottom);
                pnt2 = new PointF(rect.Left, rect.Top);
                pnt3 = new PointF(rect.Right, rect.Top);
            }

            Color color = value > 0 ? style.CellIndicatorPositive : style.CellIndicatorNegative;

            // The three segments close the outline back to pnt1 before FillPath fills it.
            List<StiSegmentGeom> segments = new List<StiSegmentGeom>();
            StiLineSegmentGeom line1 = new StiLineSegmentGeom(pnt1, pnt2);
            StiLineSegmentGeom line2 = new StiLineSegmentGeom(pnt2, pnt3);
            StiLineSegmentGeom line3 = new StiLineSegmentGeom(pnt3, pnt1);
            segments.Add(line1);
            segments.Add(line2);
            segments.Add(line3);
            context.FillPath(new StiSolidBrush(color), segments, rect);
        }

        /// <summary>
        /// Converts the cell value to image bytes with StiImageHelper and draws them into the item
        /// rectangle.
        /// </summary>
        internal static void ImageDraw(StiContext context, RectangleD rectItem, object value)
        {
            var bytes = StiImageHelper.GetImageBytesFromObject(value);
            context.DrawImage(bytes, rectItem.ToRectangleF());
        }

        /// <summary>
        /// Positions text like DrawText, but it uses the generic string format with no trimming and
        /// vertically centered lines. It passes rect.Width as the last argument to
        /// DrawRotatedString. The text is not shortened through GetMeasureText.
        /// </summary>
        internal static void DrawWordWrapText(StiContext context, string text, Font font, Color color, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, Rectangle rect, SizeF rectSize, double zoom)
        {
            var stringFormat = context.GetGenericStringFormat();
            stringFormat.Trimming = StringTrimming.None;
            stringFormat.LineAlignment = StringAlignment.Center;

            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;

                case StiHorAlignment.Center:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
            }

            float left = 0;
            // The text box is never wider than the cell; narrower text keeps its measured width.
            float width = rect.Width < rectSize.Width ? rect.Width : rectSize.Width;
            var mode = StiRotationMode.LeftBottom;

            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    // For Left and Right the x coordinate is the cell edge minus half the text
                    // width, paired with a matching rotation mode. Center places the box centered
                    // in the cell.
                    left = rect.X - width / 2;
                    mode = StiRotationMode.LeftCenter;
                    break;

                case StiHorAlignment.Center:
                    left = rect.X + rect.Width / 2 - width / 2;
                    break;

                case StiHorAlignment.Right:
                    left = rect.X + rect.Width - width / 2;
                    mode = StiRotationMode.RightTop;
                    break;
            }

            float top = 0;
            switch (vertAlignment)
            {
                case StiVertAlignment.Top:
                    top = rect.Y;
                    break;

                case StiVertAlignment.Center:
                    // Vertical centering uses the measured text height, not the font size.
                    top = rect.Y + rect.Height / 2 - rectSize.Height / 2;
                    break;

                case StiVertAlignment.Bottom:
                    top = rect.Y + rect.Height - rectSize.Height;
                    break;
            }

            var rect2 = new RectangleF(left, top, width, rectSize.Height);
            var font2 = StiCardsVisual.GetFontGeom(font, (float)zoom);
            context.DrawRotatedString(text, font2, new StiSolidBrush(color), rect2, stringFormat, mode, 0, true, rect.Width);
        }

        /// <summary>
        /// Draws single-line text with the same box placement as DrawWordWrapText. The string
        /// format alignment is Far, and the text is first shortened with an ellipsis so it fits the
        /// cell width.
        /// </summary>
        internal static void DrawText(StiContext context, string text, Font font, Color color, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, Rectangle rect, SizeF rectSize, double zoom)
        {
            var stringFormat = Helpers.StiStringFormatHelper.GetStringFormatGeom(context);
            stringFormat.Alignment = StringAlignment.Far;

            float left = 0;
            float width = rect.Width < rectSize.Width ? rect.Width : rectSize.Width;
            var mode = StiRotationMode.LeftBottom;

            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    left = rect.X - width / 2;
                    mode = StiRotationMode.LeftCenter;
                    break;

                case StiHorAlignment.Center:
                    left = rect.X + rect.Width / 2 - width / 2;
                    break;

                case StiHorAlignment.Right:
                    left = rect.X + rect.Width - width / 2;
                    mode = StiRotationMode.RightTop;
                    break;
            }

            float top = 0;
            switch (vertAlignment)
            {
                case StiVertAlignment.Top:
                    top = rect.Y;
                    break;

                case StiVertAlignment.Center:
                    top = rect.Y + rect.Height / 2 - rectSize.Height / 2;
                    break;

                case StiVertAlignment.Bottom:
                    top = rect.Y + rect.Height - rectSize.Height;
                    break;
            }

            var rect2 = new RectangleF(left, top, width, rectSize.Height);
            var font2 = StiCardsVisual.GetFontGeom(font, (float)zoom);
            
            var text1 = GetMeasureText(context, text, font2, rect.Width);
            
            context.DrawRotatedString(text1, font2, new StiSolidBrush(color), rect2, stringFormat, mode, 0, true);
        }

        /// <summary>
        /// Measures growing prefixes one character at a time until one is wider than maxWidth. A
        /// prefix longer than 4 characters then loses its last 3, and "..." is appended. A prefix
        /// of 2 to 4 characters keeps only its first character plus "...". Example: "Revenue"
        /// overflowing at "Reven" returns "Re...". The longest prefix tried is one character
        /// shorter than the text. Null, empty or fitting text is returned unchanged.
        /// </summary>
        internal static string GetMeasureText(StiContext context, string text, StiFontGeom font, double maxWidth)
        {
            if (!string.IsNullOrEmpty(text))
            {
                for (int i = 0; text.Length > i; i++)
                {
                    var t = text.Substring(0, i);

                    if (maxWidth < context.MeasureString(t, font).Width)
                    {
                        if (t.Length > 4)
                            return t.Substring(0, t.Length - 3) + "...";

                        if (t.Length > 1)
                            return t.Substring(0, 1) + "...";
                    }
                }
            }

            return text;
        }
        #endregion
    }
}
