/*
 * Draws a table cell with a small indicator shape beside optional percentage text. Positive values
 * get an upward triangle, negative values a downward one, and null or zero a flat bar. The first
 * Draw handles a conditional icon and builds the text, then the second Draw measures that text.
 * The measured width places the indicator through CalculateIndicatorRect, and CalculateTextRect
 * reuses that same placement so the text sits beside it. Colours come from the style and pass
 * through the conditional fore-colour rules.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components;

using Graphics = System.Drawing.Graphics;
using Font = System.Drawing.Font;
using StringFormat = System.Drawing.StringFormat;
using SolidBrush = System.Drawing.SolidBrush;

#endregion

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
	internal class StiIndicatorCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiIndicatorColumn column, double zoom, decimal? value, StiTableElementStyle style, bool drawText = true)
        {
            // A matching icon condition with an alignment is painted first, and the remaining
            // content rectangle is shrunk before layout.
            var iconCondition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);
            if (iconCondition != null && iconCondition.IconAlignment != StiIconAlignment.None)
            {
                StiConditionIconPainter.DrawIcon(g, iconCondition, rect, zoom);
                rect = StiConditionIconPainter.AdjustCellContentRectWithIcon(rect, iconCondition);
            }
            
            var str = GetCellText(table, column, value);
            Draw(g, rect, table, rowValues, columnKeys, column, zoom, value, style, str, drawText);
        }

        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiIndicatorColumn column, double zoom, decimal? value, StiTableElementStyle style, string str, bool drawText = true)
        {
            var baseFont = table.GetDataFont(); // base font
            // The text width is measured even when drawText is false, because centred layouts
            // position the indicator from it.
            var textWidth = MeasureText(g, zoom, str, baseFont);

            var indicatorRect = CalculateIndicatorRect(rect, column, zoom, textWidth, table.IsExporting);
            DrawIndicator(g, table, rowValues, columnKeys, column, indicatorRect.ToRectangleF(), value, style);

            if (drawText)
            {
                var textRect = CalculateTextRect(rect, column, zoom, textWidth, table.IsExporting);
                var foreColor = GetColor(column.ForeColor, value, style);
                foreColor = StiTableElementConditionHelper.ProcessForeColor(foreColor, column.Key, table, rowValues, columnKeys);
                var fontStyle = StiTableElementConditionHelper.ProcessFontStyle(baseFont, column.Key, table, rowValues, columnKeys);

                using (var font = new Font(baseFont, fontStyle))
                    DrawText(g, textRect, column, zoom, str, font, foreColor);
            }
        }

        private static void DrawIndicator(Graphics g, StiTableElement table, object[] rowValues, string[] columnKeys, StiIndicatorColumn column, RectangleF rect, decimal? value, StiTableElementStyle style)
        {
            // The screen scale factor applies only when not exporting, which matches the zoom
            // handling in CalculateIndicatorRect.
            double scaleFactor = 1;
            if (!table.IsExporting)
                scaleFactor = StiScale.Factor;

            // The previous smoothing mode is saved and restored at the end, so antialiasing does
            // not leak into later drawing.
            var antialias = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            var size = Math.Min(rect.Width, rect.Height);

            // Null and zero draw a neutral horizontal bar as wide as the indicator's smaller side
            // and 5 * scaleFactor tall, near the vertical middle.
            if (value == null || value == 0)
            {
                StiDrawing.FillRectangle(g, style.CellIndicatorNeutral, new RectangleD(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - 4) / 2, size, 5 * scaleFactor).ToRectangleF());
            }
            else
            {
                // The triangle is a square-sized box squashed to 75% height and centred in the
                // indicator area. Its apex sits top-centre for positives and bottom-centre for
                // negatives.
                var height = size * 0.75f;
                rect = new RectangleF(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - height) / 2, size, height);
                var offset = rect.Width / 2f;

                PointF p1, p2, p3;
                if (value > 0)
                {
                    p1 = new PointF(rect.Left + offset, rect.Top);
                    p2 = new PointF(rect.Left, rect.Bottom);
                    p3 = new PointF(rect.Right, rect.Bottom);
                }
                else
                {
                    p1 = new PointF(rect.Left + offset, rect.Bottom);
                    p2 = new PointF(rect.Left, rect.Top);
                    p3 = new PointF(rect.Right, rect.Top);
                }

                var color = value > 0 ? style.CellIndicatorPositive : style.CellIndicatorNegative;
                color = StiTableElementConditionHelper.ProcessForeColor(color, column.Key, table, rowValues, columnKeys);

                using (var brush = new SolidBrush(color))
                    g.FillPolygon(brush, new[] { p1, p2, p3 });
            }

            g.SmoothingMode = antialias;
        }

        /// <summary>
        /// Blank text draws nothing. The text is vertically centred, kept on one line without
        /// trimming, and aligned from the column's horizontal alignment.
        /// </summary>
        internal static void DrawText(Graphics g, RectangleD rect, object textObj, double zoom, string text, Font baseFont, Color color)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;

            rect.Width -= 2;//NOTE: Fixes spacing issue between indicator and text
            using (var format = new StringFormat(StringFormat.GenericTypographic))
            {
                // A GDI font is derived for the zoom from the base font and disposed in finally,
                // even if drawing throws.
                var font = StiElementConsts.Table.Font.GetGdiFont(zoom, null, baseFont);
                try
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = ToAlignment(textObj);
                    format.Trimming = StringTrimming.None;
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    StiTextDrawing.DrawString(g, text, font, color, rect, format);
                }
                finally
                {
                    if (font != null)
                        font.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns 0 for blank text, so a centred indicator is then laid out as if it stood alone.
        /// </summary>
        internal static double MeasureText(Graphics g, double zoom, string text, Font baseFont)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0;

            var font = StiElementConsts.Table.Font.GetGdiFont(zoom, null, baseFont);
            try
            {
                var sizef = StiTextDrawing.MeasureString(g, text, font);
                return sizef.Width;
            }
            finally
            {
                if (font != null)
                    font.Dispose();
            }
        }

        /// <summary>
        /// Example at zoom 1 with scale factor 1: width is 16, and the -4 inset on each side leaves
        /// an 8 wide shape. For Center with a 200 wide cell and text 40 wide, textFullWidth is 56,
        /// so the slot starts at Right - 72 - 16.
        /// </summary>
        internal static RectangleD CalculateIndicatorRect(RectangleD rect, object column, double zoom, double textWidth, bool isExporting)
        {
            if (!isExporting)
                zoom *= StiScale.Factor;

            var width = 16 * zoom; //NOTE: use standard 16 indicator width + factor support

            // A column without alignment counts as Right here, per GetHorAlignment.
            switch (GetHorAlignment(column))
            {
                case StiHorAlignment.Left:
                    rect = new RectangleD(rect.X, rect.Y, width, rect.Height);
                    break;
                case StiHorAlignment.Right:
                    rect = new RectangleD(rect.Right - width, rect.Y, width, rect.Height);
                    break;
                case StiHorAlignment.Center:
                    var textFullWidth = textWidth + width;
                    rect = new RectangleD(rect.Right - (rect.Width - textFullWidth) / 2 - width, rect.Y, width, rect.Height);
                    break;
            }

            rect.Inflate(-4 * zoom, -4 * zoom);

            return rect;
        }

        /// <summary>
        /// Null values produce an empty string, which MeasureText and DrawText then treat as no
        /// text.
        /// </summary>
        internal static string GetCellText(StiTableElement table, StiIndicatorColumn column, decimal? value)
        {
            return value == null ? "" : StiTextFormatHelper.FormatAsPercentage(table?.Report, column.TextFormat, value);
        }

        internal static RectangleD CalculateTextRect(RectangleD rect, object column, double zoom, double textWidth, bool isExporting)
        {
            var indicatorRect = CalculateIndicatorRect(rect, column, zoom, textWidth, isExporting);
            // The text is offset by twice the inset indicator width, 16 at zoom 1, on the side
            // where the indicator sits. Centred text keeps the full rectangle.
            var offset = indicatorRect.Width * 2;

            switch (GetHorAlignment(column))
            {
                case StiHorAlignment.Left:
                    return new RectangleD(rect.X + offset, rect.Y, rect.Width - offset, rect.Height);
                case StiHorAlignment.Right:
                    return new RectangleD(rect.X, rect.Y, rect.Width - offset, rect.Height);
                case StiHorAlignment.Center:
                    return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
                default:
                    return rect;
            }
        }

        /// <summary>
        /// A non-transparent fore colour wins. Otherwise the sign decides, and a null value fails
        /// both comparisons, so it gets the neutral colour.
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
        /// Accepts either a StringAlignment directly or an object with a horizontal alignment.
        /// Anything else is centred, unlike GetHorAlignment, which defaults to Right.
        /// </summary>
        private static StringAlignment ToAlignment(object textObj)
        {
            if (textObj is StringAlignment)
                return (StringAlignment)textObj;

            var obj = textObj as IStiHorAlignment;

            if (obj == null)
                return StringAlignment.Center;

            return ToAlignment(obj.HorAlignment);
        }

        internal static StringAlignment ToAlignment(StiHorAlignment value)
        {
            switch (value)
            {
                case StiHorAlignment.Left:
                    return StringAlignment.Near;

                case StiHorAlignment.Center:
                    return StringAlignment.Center;

                case StiHorAlignment.Right:
                    return StringAlignment.Far;

                default:
                    return StringAlignment.Center;
            }
        }

        private static StiHorAlignment GetHorAlignment(object textObj)
        {
            var obj = textObj as IStiHorAlignment;

            if (obj == null)
                return StiHorAlignment.Right;

            return obj.HorAlignment;
        }
        #endregion
    }
}
