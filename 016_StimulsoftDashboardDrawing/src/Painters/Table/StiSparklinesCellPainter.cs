/*
 * Draws a table cell's value as a small chart. An optional condition icon is drawn first and
 * narrows the cell. The value is then turned into an object array, and a GDI-backed StiContext is
 * passed to the painter that matches the column's sparkline type. That context is rendered into
 * the remaining rectangle only after the painter has run. Custom column colors replace the table
 * style's colors only when the column allows them.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Dashboard.Components.Table;
using System.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using System;
using System.Collections;
using System.Linq;
using StiDashboard = Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiSparklinesCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiSparklinesColumn column, object value, float zoom, StiDashboard.StiTableElementStyle style)
        {
            var condition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);

            // An icon is drawn only when a condition matched and its alignment is not None; the
            // rectangle is narrowed afterwards so the chart does not overlap the icon.
            if (condition != null && condition.IconAlignment != StiIconAlignment.None)
            {
                StiConditionIconPainter.DrawIcon(g, condition, rect, zoom);
                rect = StiConditionIconPainter.AdjustCellContentRectWithIcon(rect, condition);
            }

            var values = CastToArray(value);

            var painter = new StiGdiContextPainter(g);
            var context = new StiContext(painter, true, false, false, zoom);

            switch (column.Type)
            {
                // Column charts get separate positive and negative colors; without custom colors
                // both fall back to the single style sparkline color.
                case StiSparklinesType.Column:
                    StiColumnSparklinesCellPainter.Draw(context, rect, values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        column.AllowCustomColors ? column.NegativeColor : style.CellSparkline);
                    break;
                case StiSparklinesType.Line:
                    StiLineSparklinesCellPainter.Draw(context, rect, values, zoom,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        false, column.ShowFirstLastPoints, column.ShowHighLowPoints);
                    break;
                // Area uses the same painter as Line, passing true where Line passes false.
                case StiSparklinesType.Area:
                    StiLineSparklinesCellPainter.Draw(context, rect, values, zoom,
                        column.AllowCustomColors ? column.PositiveColor : style.CellSparkline,
                        true,
                        column.ShowFirstLastPoints, column.ShowHighLowPoints);
                    break;
                case StiSparklinesType.WinLoss:
                    StiWinLossSparklinesCellPainter.Draw(context, rect, values,
                        column.AllowCustomColors ? column.PositiveColor : style.CellWinLossPositive,
                        column.AllowCustomColors ? column.NegativeColor : style.CellWinLossNegative);
                    break;
                // An unrecognized type throws before anything is rendered into the context.
                default:
                    throw new StiTypeNotRecognizedException(column.Type);
            }
            context.Render(rect.ToRectangleF());
        }

        internal static object[] CastToArray(object value)
        {
            // Any non-enumerable value, null included, yields null rather than an empty array; a
            // string value is enumerable, so it becomes an array of its characters.
            if (!(value is IEnumerable))
            {
                return null;
            }

            return ((IEnumerable)value).Cast<object>().ToArray();
        }
        #endregion
    }
}
