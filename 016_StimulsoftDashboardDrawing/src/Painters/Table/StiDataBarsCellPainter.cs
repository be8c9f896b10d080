/*
 * Draws a table cell as a horizontal data bar with its value text, scaling the bar between a
 * minimum and a maximum that always include zero. The first Draw handles a conditional icon,
 * formats the value, and hands off to the second Draw. The second Draw resolves the range, clamps
 * the value, splits the cell into text and bar areas by column alignment, and picks colours from
 * the column or else the table style. It then paints the text, the track fill, the solid or
 * gradient bar, an end marker when the value was clamped, and, for centred columns, a copy of the
 * text clipped to the bar.
 */
#region Using directives

using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.Table;

using Graphics = System.Drawing.Graphics;
using Font = System.Drawing.Font;
using LinearGradientBrush = System.Drawing.Drawing2D.LinearGradientBrush;

#endregion

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiDataBarsCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, double zoom, decimal value, decimal min,
            decimal max, bool isInterlaced, bool isSelected, bool drawText = true, StiDataBarsDirection direction = StiDataBarsDirection.Center, StiDataBarsBrushType brushType = StiDataBarsBrushType.Default)
        {
            // When a matching icon condition has an alignment, the icon is painted first and the
            // remaining content rectangle shrinks so the text and bar do not cover it.
            var iconCondition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);
            if (iconCondition != null && iconCondition.IconAlignment != StiIconAlignment.None)
            {
                StiConditionIconPainter.DrawIcon(g, iconCondition, rect, zoom);
                rect = StiConditionIconPainter.AdjustCellContentRectWithIcon(rect, iconCondition);
            }

            // The text is formatted from the raw value before any clamping, so a clamped bar still
            // shows the true number.
            var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);
            Draw(g, rect, value, min, max, zoom, text, table, rowValues, columnKeys, column, isInterlaced, isSelected, drawText, direction, brushType);
        }

        internal static void Draw(Graphics g, RectangleD rect, decimal? value, decimal min, decimal max, double zoom, string text,
            StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, bool isInterlaced, bool isSelected, bool drawText = true, StiDataBarsDirection direction = StiDataBarsDirection.Center, StiDataBarsBrushType brushType = StiDataBarsBrushType.Default)
        {
            // A null value draws nothing at all, not even the track.
            if (value == null)
                return;

            var dataBarColumn = column as StiDataBarsColumn;

            // Non-blank Minimum or Maximum expressions are parsed against the report and override
            // the min and max passed in by the caller.
            if (!string.IsNullOrWhiteSpace(dataBarColumn.Minimum))
            {
                var minValue = StiReportParser.Parse(dataBarColumn.Minimum, table.Report, true, null, true, false);
                min = StiValueHelper.TryToDecimal(minValue);
            }

            if (!string.IsNullOrWhiteSpace(dataBarColumn.Maximum))
            {
                var maxValue = StiReportParser.Parse(dataBarColumn.Maximum, table.Report, true, null, true, false);
                max = StiValueHelper.TryToDecimal(maxValue);
            }

            // Forcing min to zero or below and max to zero or above keeps zero on the scale, so
            // every bar grows from a zero baseline.
            min = Math.Min(min, 0);
            max = Math.Max(max, 0);

            // Set when the value was clamped to either end of the range; it later triggers the
            // overlap marker drawn at the bar's end.
            bool mathMin = false;
            if (value > max)
            {
                mathMin = true;
                value = max;
            }
            if (value < min)
            {
                mathMin = true;
                value = min;
            }

            var horAlignment = column.HorAlignment;

            var barsRect = rect;
            // The 2 * zoom inset leaves a margin around both the text and the bar areas.
            barsRect.Inflate(-2 * zoom, -2 * zoom);
            var textRect = CalculateTextRect(barsRect, column);
            barsRect = CalculateDataBarsRect(barsRect, column);

            var style = StiDashboardStyleHelper.GetTableStyle(table);

            var colorPositive = GetColorPositive(style, dataBarColumn);
            var colorNegative = GetNegativeColor(style, dataBarColumn);
            var overlappedColor = GetOverlappedColor(style, dataBarColumn);
            var fillColor = GetFillColor(style, dataBarColumn);

            var foreColor = GetForeColor(table, column, style, isInterlaced, isSelected);
            foreColor = StiTableElementConditionHelper.ProcessForeColor(foreColor, column.Key, table, rowValues, columnKeys);

            // The text is drawn before the track and bar are filled over it, and centred columns
            // redraw it on top further down.
            if (drawText)
            {
                var baseFont = table.GetDataFont();
                var fontStyle = StiTableElementConditionHelper.ProcessFontStyle(baseFont, column.Key, table, rowValues, columnKeys);
                using (var font = new Font(baseFont, fontStyle))
                    StiTextCellPainter.Draw(g, textRect, zoom, StringAlignment.Far, text, font, foreColor, false);
            }

            StiDrawing.FillRectangle(g, fillColor, barsRect);

            // Example: min -50, max 150, bar area 200 wide gives sum 200 and left 50, the zero
            // baseline. Value 75 gives width 75; value -20 gives width 20 and w -20.
            var sum = (double)max + Math.Abs((double)min);
            var left = barsRect.Width * Math.Abs((double)min) / sum;
            var width = barsRect.Width * Math.Abs((double)value) / sum;
            var w = barsRect.Width * (double)value / sum;

            var gradAngle = 0f;

            // Center grows bars from the baseline, positives to the right. Value 75 starts at X +
            // 50, and -20 starts at X + 30. The other direction measures from the right edge, so
            // 75 starts at Right - 125 and -20 at Right - 50.
            if (direction == StiDataBarsDirection.Center)
            {
                barsRect.X += value < 0 ? left - width : left;
                barsRect.Width = width;
            }
            else
            {
                gradAngle = 180f;
                barsRect.X = value < 0 ? barsRect.Right - left : barsRect.Right - left - width;
                barsRect.Width = width;
            }

            // Negative bars turn the gradient by another half turn, so it runs 180 degrees for
            // Center and 360 otherwise.
            if (value < 0)
            {
                gradAngle += 180f;
            }

            if (barsRect.Width > 0 && barsRect.Height > 0)
            {
                if (brushType == StiDataBarsBrushType.Gradient)
                {
                    // The gradient extent comes from the un-inset cell rectangle and the signed
                    // width w, not from the bar itself.
                    RectangleD barsRect2;
                    if (direction == StiDataBarsDirection.Center)
                        barsRect2 = value > 0 ? new RectangleD(rect.Left + left, rect.Top, w, rect.Height) : new RectangleD(rect.Left, rect.Top, left, rect.Height);
                    else
                        barsRect2 = value < 0 ? new RectangleD(rect.Left + w, rect.Top, left, rect.Height) : new RectangleD(rect.Left, rect.Top, w, rect.Height);

                    // Widths between 0 and 1 are raised to 1, so very small values still get a
                    // visible bar and a usable gradient.
                    if (barsRect.Width > 0 && barsRect.Width < 1)
                        barsRect.Width = 1;

                    if (barsRect2.Width > 0 && barsRect2.Width < 1)
                        barsRect2.Width = 1;

                    if (barsRect2.Width > 0 && barsRect.Width > 0)
                    {
                        // The gradient runs from the sign colour to a lighter tint of the same
                        // colour.
                        var from = value < 0 ? colorNegative : colorPositive;
                        var to = StiColorUtils.Light(from, 200);

                        // Widening the gradient area by 10% on each side, for example 100 wide to
                        // X - 10 and 120 wide, keeps the end colours just outside the painted bar.
                        barsRect2.X -= barsRect2.Width * 0.1;
                        barsRect2.Width += barsRect2.Width * 0.2;

                        using (var brush = new LinearGradientBrush(barsRect2.ToRectangleF(), from, to, gradAngle))
                            StiDrawing.FillRectangle(g, brush, barsRect);
                    }
                }
                else
                {
                    var color = value < 0 ? colorNegative : colorPositive;
                    // Only solid bars pass their colour through the conditional fore-colour rules;
                    // gradient bars keep the plain sign colours.
                    color = StiTableElementConditionHelper.ProcessForeColor(color, column.Key, table, rowValues, columnKeys);
                    StiDrawing.FillRectangle(g, color, barsRect);
                }

                if (mathMin)
                {
                    // The marker is a 6 * zoom strip at the bar's right end for non-negative
                    // values and at its left end for negatives.
                    var overlapRect = value >= 0 ? new RectangleD(barsRect.Right - 6 * zoom, barsRect.Y, 6 * zoom, barsRect.Height) : new RectangleD(barsRect.X, barsRect.Y, 6 * zoom, barsRect.Height);
                    StiDrawing.FillRectangle(g, overlappedColor, overlapRect);
                }

                // The graphics state is saved so the clip below is undone once the overlay text
                // has been drawn.
                var state = g.Save();
                g.SetClip(barsRect.ToRectangleF());

                // For centred columns the text overlaps the bar, so it is drawn again clipped to
                // the bar in the column fore colour, or white if that is transparent. It then
                // contrasts with the bar only where the bar lies behind it.
                if (horAlignment == StiHorAlignment.Center)
                {
                    var dbColumn = (StiDataBarsColumn)column;
                    var color = dbColumn.ForeColor != Color.Transparent ? dbColumn.ForeColor : Color.White;
                    StiTextCellPainter.Draw(g, textRect, zoom, StringAlignment.Far, text, table.GetDataFont(), color, false);
                }
                g.Restore(state);
            }
        }

        /// <summary>
        /// Each colour getter treats Color.Transparent on the column as "not set" and then falls
        /// back to the matching table style colour.
        /// </summary>
        private static Color GetOverlappedColor(StiTableElementStyle style, StiDataBarsColumn dataBarColumn)
        {
            return dataBarColumn.OverlappedColor == Color.Transparent ? style.CellDataBarsOverlapped : dataBarColumn.OverlappedColor; 
        }

        private static Color GetColorPositive(StiTableElementStyle style, StiDataBarsColumn dataBarColumn)
        {
            return dataBarColumn.PositiveColor == Color.Transparent ? style.CellDataBarsPositive : dataBarColumn.PositiveColor;
        }

        private static Color GetNegativeColor(StiTableElementStyle style, StiDataBarsColumn dataBarColumn)
        {
            return dataBarColumn.NegativeColor == Color.Transparent ? style.CellDataBarsNegative : dataBarColumn.NegativeColor;
        }

        private static Color GetFillColor(StiTableElementStyle style, StiDataBarsColumn dataBarColumn)
        {
            // The default track fill is the style's positive bar colour at alpha 40, a faint tint
            // of the bar.
            return dataBarColumn.FillColor == Color.Transparent ? Color.FromArgb(40, style.CellDataBarsPositive) : dataBarColumn.FillColor;
        }

        /// <summary>
        /// Precedence is column fore colour, then the table's data-cell fore colour, then the
        /// alternating-row colour, then the selected-cell colour, then the normal cell colour. A
        /// null style falls back to the table font colour constant.
        /// </summary>
        internal static Color GetForeColor(StiTableElement table, StiTableColumn column, StiTableElementStyle style, bool isInterlaced, bool isSelected)
        {
            if (column.ForeColor != Color.Transparent)
                return column.ForeColor;

            var tableColor = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor, true);
            if (tableColor != Color.Transparent)
                return tableColor;

            if (isInterlaced)
                return style.AlternatingCellForeColor;

            if (isSelected)
                return style == null ? StiElementConsts.Table.Font.Color : style.SelectedCellForeColor;

            return style == null ? StiElementConsts.Table.Font.Color : style.CellForeColor;
        }

        /// <summary>
        /// Left-aligned columns put the bar in the right half and right-aligned columns put it in
        /// the left half, opposite the text. Any other alignment, or an object without alignment,
        /// uses the whole rectangle.
        /// </summary>
        internal static RectangleD CalculateDataBarsRect(RectangleD rect, object textObj)
        {
            var obj = textObj as IStiHorAlignment;
            if (obj == null)
                return rect;

            switch (obj.HorAlignment)
            {
                case StiHorAlignment.Left:
                    return new RectangleD(rect.Right - rect.Width / 2.0, rect.Y, rect.Width / 2.0, rect.Height);

                case StiHorAlignment.Right:
                    return new RectangleD(rect.X, rect.Y, rect.Width / 2.0, rect.Height);

                default:
                    return rect;
            }
        }

        /// <summary>
        /// Mirrors CalculateDataBarsRect: a 100 wide rectangle gives text the left 50 for Left
        /// alignment and the right 50 for Right, and the full width otherwise. It then insets 2
        /// units on each side regardless of zoom.
        /// </summary>
        internal static RectangleD CalculateTextRect(RectangleD rect, object textObj)
        {
            var obj = textObj as IStiHorAlignment;
            if (obj != null)
            {
                switch (obj.HorAlignment)
                {
                    case StiHorAlignment.Left:
                        rect = new RectangleD(rect.X, rect.Y, rect.Width / 2.0, rect.Height);
                        break;

                    case StiHorAlignment.Right:
                        rect = new RectangleD(rect.Right - rect.Width / 2.0, rect.Y, rect.Width / 2.0, rect.Height);
                        break;
                }
            }
            rect.Inflate(-2, -2);
            return rect;
        }
        #endregion
    }
}
