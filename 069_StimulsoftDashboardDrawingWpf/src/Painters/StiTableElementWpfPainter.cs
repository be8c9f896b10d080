using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    /// <summary>
    /// Draws a table element on a WPF DrawingContext (the table names this painter by its StiWpfPainter attribute), as
    /// its GDI painter does: a header row with the labels of its columns, under a line, and a row for each row of its
    /// data, the values formatted by the columns' text formats. A row is twice as high as the data font; the rows that
    /// do not fit in the element are not drawn.
    /// </summary>
    public class StiTableElementWpfPainter : StiElementWpfPainter
    {
        #region Methods
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var table = element as StiTableElement;
            if (table == null) return;

            var dataTable = StiElementDataCache.TryToGetOrCreate(element);
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(dc, rect, element);
                return;
            }

            var zoom = table.Page != null ? table.Page.Zoom : 1d;
            var rowHeight = table.GetDataFont().SizeInPoints / 72d * 100d * 2d * zoom;
            var columnWidth = rect.Width / table.Columns.Count;
            var headerColor = StiDashboardStyleHelper.GetForeColor(element, table.HeaderForeColor).ToWpfColor();
            var dataColor = StiDashboardStyleHelper.GetForeColor(element, table.ForeColor).ToWpfColor();

            for (var index = 0; index < table.Columns.Count; index++)
            {
                var column = table.Columns[index];
                var left = rect.Left + columnWidth * index;

                DrawText(dc, string.IsNullOrEmpty(column.Label) ? column.Expression : column.Label, table.GetColumnFont(), headerColor,
                    new RectangleD(left, rect.Top, columnWidth, rowHeight), column.HorAlignment);

                var meterIndex = dataTable.Meters.IndexOf(column);
                for (var rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
                {
                    var top = rect.Top + rowHeight * (rowIndex + 1);
                    if (top + rowHeight > rect.Bottom) break;

                    var value = meterIndex == -1 ? null : dataTable.Rows[rowIndex][meterIndex];
                    var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column.TextFormat, column, value);

                    DrawText(dc, text, table.GetDataFont(), dataColor, new RectangleD(left, top, columnWidth, rowHeight), column.HorAlignment);
                }
            }

            dc.DrawLine(new Pen(Brushes.Gray, 1), new Point(rect.Left, rect.Top + rowHeight), new Point(rect.Right, rect.Top + rowHeight));
        }
        /// <summary>
        /// Draws one cell's value of a table, formatted by its column's text format, in the style's cell fore color.
        /// </summary>
        public static void DrawCell(DrawingContext dc, RectangleD rect, StiTableElement element, object[] objs, int rowIndex, string[] keys,
            StiTableColumn column, double scale, StiTableElementStyle style, object value, decimal minValue = 0, decimal maxValue = 100,
            object process = null, bool selected = false)
        {
            var text = StiTextFormatHelper.FormatBasedOnColumnType(element, column.TextFormat, column, value);
            var color = selected ? style.SelectedCellForeColor : style.CellForeColor;
            DrawText(dc, text, element.GetDataFont(), color.ToWpfColor(), rect, column.HorAlignment);
        }
        #endregion
    }
}
