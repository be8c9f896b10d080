/*
 * Draws a sparkline inside a table cell. The cell value is turned into an object array, then the
 * column's sparkline type picks the column, line/area or win-loss painter. Colors come from the
 * column when it allows custom colors, otherwise from the table style.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Styles;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    internal class StiSparklinesCellWpfPainter
    {
        #region Methods
        internal static void Draw(DrawingContext dc, RectangleD rect, StiSparklinesColumn column, object value, StiTableElementStyle style)
        {
            // The result is null for a non-enumerable value, and that null is passed on to the
            // painter. A string is enumerable, so "abc" becomes three char items.
            var values = CastToArray(value);

            switch (column.Type)
            {
                case StiSparklinesType.Column:
                    StiColumnSparklinesCellWpfPainter.Draw(
                        dc,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        column.AllowCustomColors ? column.NegativeColor : style.CellSparkline);

                    break;

                case StiSparklinesType.Line:
                    // Line and Area share this painter and differ only in the fifth argument,
                    // false here and true for Area.
                    StiLineSparklinesCellWpfPainter.Draw(
                        dc,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        false,
                        column.ShowFirstLastPoints,
                        column.ShowHighLowPoints);

                    break;

                case StiSparklinesType.Area:
                    StiLineSparklinesCellWpfPainter.Draw(
                        dc,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        true,
                        column.ShowFirstLastPoints,
                        column.ShowHighLowPoints);

                    break;

                case StiSparklinesType.WinLoss:
                    // Win-loss is the only type whose style fallback has separate positive and
                    // negative colors.
                    StiWinLossSparklinesCellWpfPainter.Draw(
                        dc,
                        rect,
                        values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellWinLossPositive,
                        column.AllowCustomColors ? column.NegativeColor : style.CellWinLossNegative);

                    break;

                default:
                    // Any sparkline type not handled above throws instead of leaving the cell
                    // blank.
                    throw new StiTypeNotRecognizedException(column.Type);
            }
        }

        private static object[] CastToArray(object value)
        {
            if (!(value is System.Collections.IEnumerable en))
                return null;

            // Cast<object> boxes value-type elements, so numeric sequences arrive as boxed
            // objects.
            return en.Cast<object>().ToArray();
        }
        #endregion
    }
}
