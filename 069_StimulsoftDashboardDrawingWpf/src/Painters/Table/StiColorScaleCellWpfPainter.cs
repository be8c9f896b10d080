/*
 * Paints a table cell whose background shows its value on a red to background to green color
 * scale, with the formatted value drawn over it. Draw fills the cell with the color from
 * GetScaleColor, then hands text drawing to StiTextCellWpfPainter, so the order gives the text on
 * top.
 */
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    internal class StiColorScaleCellWpfPainter
    {
        internal static void Draw(
            DrawingContext dc,
            RectangleD rect,
            StiTableElement table,
            object[] rowValues,
            string[] columnKeys,
            StiTableColumn column,
            double zoom,
            decimal value,
            decimal min,
            decimal max,
            StiTableElementStyle style)
        {
            var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);
            var color = GetScaleColor(StiValueHelper.TryToDecimal(value), min, max, style);
            var paintRect = rect.ToRect();

            StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null, paintRect);

            StiTextCellWpfPainter.Draw(dc, rect, table, rowValues, columnKeys, column, value, zoom, text, style);
        }

        /// <summary>
        /// Blends linearly around the midpoint of [min, max]. At min the color is pure red; at the
        /// midpoint it is the style's cell back color; at max it is pure green. For min 0 and max
        /// 100, a value of 75 gives x = 0.5, halfway between back color and green. If the active
        /// half has zero width, for example when min equals max, the result is LightGray.
        /// </summary>
        internal static System.Drawing.Color GetScaleColor(decimal value, decimal min, decimal max, StiTableElementStyle style)
        {
            decimal midValue = min + (max - min) / 2;

            // The value is clamped into [min, max] first, so out-of-range values get the end
            // colors.
            value = Math.Min(value, max);
            value = Math.Max(value, min);

            decimal x = 0;
            System.Drawing.Color firstColor, secondColor;

            var backColor = style.CellBackColor;
            if (value > midValue)
            {
                decimal delta = max - midValue;
                if (delta != 0)
                {
                    x = (value - midValue) / delta;

                    // FromArgb(255, ...) forces the back color to be opaque, so the blended alpha
                    // is always 255.
                    firstColor = System.Drawing.Color.FromArgb(255, backColor);
                    secondColor = System.Drawing.Color.FromArgb(255, System.Drawing.Color.Green);
                }
                else
                {
                    firstColor = System.Drawing.Color.LightGray;
                    secondColor = System.Drawing.Color.LightGray;
                }
            }
            else
            {
                decimal delta = midValue - min;
                if (delta != 0)
                {
                    x = (value - min) / delta;

                    firstColor = System.Drawing.Color.FromArgb(255, System.Drawing.Color.Red);
                    secondColor = System.Drawing.Color.FromArgb(255, backColor);
                }
                else
                {
                    firstColor = System.Drawing.Color.LightGray;
                    secondColor = System.Drawing.Color.LightGray;
                }
            }

            decimal a = (secondColor.A - firstColor.A) * x + firstColor.A;
            decimal r = (secondColor.R - firstColor.R) * x + firstColor.R;
            decimal g = (secondColor.G - firstColor.G) * x + firstColor.G;
            decimal b = (secondColor.B - firstColor.B) * x + firstColor.B;

            // Each channel is clamped to 0–255 before the byte cast, so a rounding overshoot
            // cannot wrap around.
            a = Math.Min(a, 255);
            r = Math.Min(r, 255);
            g = Math.Min(g, 255);
            b = Math.Min(b, 255);
            a = Math.Max(a, 0);
            r = Math.Max(r, 0);
            g = Math.Max(g, 0);
            b = Math.Max(b, 0);

            return System.Drawing.Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        }
    }
}
