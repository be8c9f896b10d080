/*
 * Draws one data-bars table cell in WPF: a tinted background track, a bar whose length is the
 * value's share of a range that always includes zero, an optional formatted value text, and a
 * marker when the value fell outside the range. The first Draw overload only formats the decimal
 * as text and hands everything to the second, which does the work. The second overload splits the
 * cell between text and bar with CalculateTextRect and CalculateDataBarsRect, resolves colours
 * from the column first and the table style second, then paints in order: text, track, bar,
 * overflow marker, and white text clipped to the bar.
 */
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using DrawingPoint = System.Windows.Point;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    internal class StiDataBarsCellWpfPainter
    {
        #region Methods

        internal static void Draw(
            System.Windows.Media.DrawingContext dc,
            RectangleD rect,
            StiTableElement table,
            string[] columnKeys,
            object[] rowValues,
            StiTableColumn column,
            double zoom,
            decimal value,
            decimal min,
            decimal max,
            bool isInterlaced,
            bool isSelected,
            bool drawText = true,
            StiDataBarsDirection direction = StiDataBarsDirection.LeftToRight,
            StiDataBarsBrushType brushType = StiDataBarsBrushType.Solid)
        {
            // The text is produced from the column's type-based format before delegating, so
            // callers of this overload never supply display text themselves.
            var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);

            Draw(
                dc,
                rect,
                value,
                min,
                max,
                zoom,
                text,
                table,
                columnKeys,
                rowValues,
                column,
                isInterlaced,
                isSelected,
                drawText,
                direction,
                brushType);
        }

        internal static void Draw(
            System.Windows.Media.DrawingContext dc,
            RectangleD rect,
            decimal? value,
            decimal min,
            decimal max,
            double zoom,
            string text,
            StiTableElement table,
            string[] columnKeys,
            object[] rowValues,
            StiTableColumn column,
            bool isInterlaced,
            bool isSelected,
            bool drawText = true,
            StiDataBarsDirection direction = StiDataBarsDirection.LeftToRight,
            StiDataBarsBrushType brushType = StiDataBarsBrushType.Solid)
        {
            // A null value draws nothing at all: no text, no track and no bar.
            if (value == null)
                return;

            StiDataBarsColumn dataBarsColumn = column as StiDataBarsColumn;

            // Non-blank Minimum or Maximum strings on the column are evaluated as report
            // expressions and replace the range the caller passed in.
            if (!string.IsNullOrWhiteSpace(dataBarsColumn.Minimum))
                min = StiValueHelper.TryToDecimal(StiReportParser.Parse(dataBarsColumn.Minimum, table.Report, true));
            if (!string.IsNullOrWhiteSpace(dataBarsColumn.Maximum))
                max = StiValueHelper.TryToDecimal(StiReportParser.Parse(dataBarsColumn.Maximum, table.Report, true));

            // Forcing min ≤ 0 ≤ max keeps the zero axis inside the bar area; for example, min 10
            // and max 100 become 0 and 100, so bars always grow from the left edge in that case.
            min = Math.Min(min, 0);
            max = Math.Max(max, 0);

            bool isOverlapped = false;

            // Out-of-range values are clamped so the bar never leaves its track, and isOverlapped
            // records the clamp so a marker can be drawn later.
            if (value > max)
            {
                isOverlapped = true;
                value = max;
            }
            if (value < min)
            {
                isOverlapped = true;
                value = min;
            }

            var textAlignment = column.HorAlignment;

            RectangleD newRect = rect;
            // The cell is inset by 2 on each side before it is split; CalculateTextRect insets the
            // text part by a further 2.
            newRect.Inflate(-2, -2);
            var textRect = CalculateTextRect(newRect, column);
            newRect = CalculateDataBarsRect(newRect, column);

            var style = StiDashboardStyleHelper.GetTableStyle(table);
            var color1 = GetColorPositive(style, dataBarsColumn);
            var color2 = GetNegativeColor(style, dataBarsColumn);
            var overlappedColor = GetOverlappedColor(style, dataBarsColumn);
            var fillColor = GetFillColor(style, dataBarsColumn);
            var foreColor = GetForeColor(table, column, style, isInterlaced, isSelected);

            // The text is drawn before the track and bar, so both are painted over it; with right
            // alignment it is drawn again in white later, clipped to the bar.
            if (drawText)
            {
                StiTextCellWpfPainter.Draw(dc, textRect, zoom, StringAlignment.Far, text, table.GetColumnFont(), foreColor, false);
            }

            StiWpfDrawing.DrawRectangle(dc, fillColor.ToWpfBrush(), null, newRect.ToRect());
            
            // The range spans max plus the magnitude of min. With min -50, max 100, value 25 and a
            // 150-wide track, total is 150, left (the zero axis offset) is 50 and width is 25.
            var total = (double)max + Math.Abs((double)min);

            double left = newRect.Width * Math.Abs((double)min) / total;
            double width = newRect.Width * Math.Abs((double)value.Value) / total;
            double width1 = newRect.Width * (double)value.Value / total;

            var rotate = 0f;

            // Left to right, a positive bar starts at the zero axis and a negative one ends there.
            // In the example, 25 gives X + 50 with width 25, and -20 gives X + 30 with width 20.
            if (direction == StiDataBarsDirection.LeftToRight)
            {
                newRect.X = newRect.X + ((value < 0) ? left - width : left);
                newRect.Width = width;
            }
            else
            {
                // Right to left mirrors the layout from the right edge: 25 gives X = Right - 75,
                // and -20 gives Right - 50. The 180 degree rotation flips the gradient to match.
                rotate = 180f;
                newRect.X = (value < 0) ? newRect.Right - left : newRect.Right - left - width;
                newRect.Width = width;
            }

            // Negative bars turn the gradient another 180 degrees, so the solid colour stays at
            // the zero axis and the lighter colour runs outward in both directions.
            if (value < 0) rotate += 180;

            if ((newRect.Width > 0) && (newRect.Height > 0))
            {
                if (brushType == StiDataBarsBrushType.Gradient)
                {
                    var newRect2 = (direction == StiDataBarsDirection.LeftToRight)
                        ? ((value > 0) ? new RectangleD(rect.Left + left, rect.Top, width1, rect.Height) : new RectangleD(rect.Left, rect.Top, left, rect.Height))
                        : ((value < 0) ? new RectangleD(rect.Left + width1, rect.Top, left, rect.Height) : new RectangleD(rect.Left, rect.Top, width1, rect.Height));

                    // Widths between 0 and 1 are raised to 1, so very small non-zero values still
                    // show a visible sliver.
                    if ((newRect.Width > 0) && (newRect.Width < 1))
                        newRect.Width = 1;

                    if ((newRect2.Width > 0) && (newRect2.Width < 1))
                        newRect2.Width = 1;

                    if ((newRect2.Width > 0) && (newRect.Width > 0))
                    {
                        var color = (Color)((value < 0) ? color2 : color1);
                        var color3 = StiColorUtils.Light(color, 200);

                        newRect2.X -= newRect2.Width * 0.1;
                        newRect2.Width += newRect2.Width * 0.2;

                        // The gradient runs from the resolved colour to a lightened copy of it, at
                        // the rotation angle chosen above.
                        LinearGradientBrush b1 = new LinearGradientBrush(color.ToWpfColor(), color3.ToWpfColor(), rotate);
                        StiWpfDrawing.DrawRectangle(dc, b1, null, newRect.ToRect());
                    }
                }
                else
                {
                    // Only the solid path passes the bar colour through the table's conditional
                    // formatting, using this row's values and column keys.
                    var color = (value < 0) ? color2 : color1;
                    color = StiTableElementConditionHelper.ProcessForeColor(color, column.Key, table, rowValues, columnKeys);
                    
                    StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null, newRect.ToRect());
                }

                if (isOverlapped)
                {
                    // The overflow marker is a strip 6 units wide, scaled by zoom, at the bar's
                    // right edge in screen terms. In the right-to-left case this is the bar's far
                    // end, in the left-to-right case its outer end.
                    var overlappedRect = new RectangleD(newRect.Right - 6 * zoom, newRect.Y, 6 * zoom, newRect.Height);
                    StiWpfDrawing.DrawRectangle(dc, overlappedColor.ToWpfBrush(), null, overlappedRect.ToRect());
                }

                // Begin DataBars Clip
                dc.PushClip(new RectangleGeometry(newRect.ToRect()));
                // With right alignment, the text is redrawn in white inside the bar's clip, so
                // only the characters over the bar turn white for contrast.
                if (textAlignment == StiHorAlignment.Right)
                {
                    StiTextCellWpfPainter.Draw(dc, textRect, zoom, StringAlignment.Far, text, table.Font, Color.White, false);
                }
                // End DataBars Clip
                dc.Pop();
            }
        }

        /// <summary>
        /// A Transparent column colour means "not set", and the table style's colour is used
        /// instead; the next three getters follow the same rule.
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
            return (dataBarColumn.NegativeColor == Color.Transparent) ? style.CellDataBarsNegative : dataBarColumn.NegativeColor;
        }

        private static Color GetFillColor(StiTableElementStyle style, StiDataBarsColumn dataBarColumn)
        {
            // The default track colour is the style's positive colour at alpha 40 of 255, a faint
            // tint of the bar colour.
            return dataBarColumn.FillColor == Color.Transparent ? Color.FromArgb(40, style.CellDataBarsPositive) : dataBarColumn.FillColor;
        }

        /// <summary>
        /// The colour is resolved in priority order: the column's own colour, then the table's
        /// data-cell colour resolved through the app colour parser, then the style's alternating,
        /// selected or normal cell colour. The constant font colour is used when no style is
        /// present.
        /// </summary>
        internal static Color GetForeColor(StiTableElement table, StiTableColumn column, StiTableElementStyle style, bool isInterlaced, bool isSelected)
        {
            if (column.ForeColor != Color.Transparent)
                return column.ForeColor;

            else if (StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor) != Color.Transparent)
                return StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor);

            else if (isInterlaced)
                return style.AlternatingCellForeColor;

            else if (isSelected)
                return style == null ? StiElementConsts.Table.Font.Color : style.SelectedCellForeColor;

            else
                return style == null ? StiElementConsts.Table.Font.Color : style.CellForeColor;
        }

        /// <summary>
        /// Center puts the bar in the right half and Width puts it in the left half. Objects
        /// without horizontal alignment, and every other alignment, use the whole rectangle.
        /// </summary>
        private static RectangleD CalculateDataBarsRect(RectangleD rect, object textObj)
        {
            IStiHorAlignment iA = textObj as IStiHorAlignment;
            if (iA == null)
            {
                return rect;
            }

            switch (iA.HorAlignment)
            {
                case StiHorAlignment.Center:
                    return new RectangleD(rect.Right - rect.Width / 2, rect.Y, rect.Width / 2, rect.Height);

                case StiHorAlignment.Width:
                    return new RectangleD(rect.X, rect.Y, rect.Width / 2, rect.Height);

                default:
                    return rect;
            }
        }

        /// <summary>
        /// This is the counterpart of CalculateDataBarsRect: Center puts the text in the left half
        /// and Width in the right half, so text and bar never overlap. Other alignments share the
        /// whole cell with the bar.
        /// </summary>
        internal static RectangleD CalculateTextRect(RectangleD rect, object textObj)
        {
            IStiHorAlignment iA = textObj as IStiHorAlignment;
            if (iA != null)
            {
                switch (iA.HorAlignment)
                {
                    case StiHorAlignment.Center:
                        rect = new RectangleD(rect.X, rect.Y, rect.Width / 2, rect.Height);
                        break;

                    case StiHorAlignment.Width:
                        rect = new RectangleD(rect.Right - rect.Width / 2, rect.Y, rect.Width / 2, rect.Height);
                        break;
                }
            }

            rect.Inflate(-2, -2);
            return rect;
        }
        #endregion
    }
}
