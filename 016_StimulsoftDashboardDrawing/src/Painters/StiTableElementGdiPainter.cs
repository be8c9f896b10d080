using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// Draws a table element: a header row with the labels of its columns, under a line, and a row for
    /// each row of its data, the values formatted by the columns' text formats. A row is twice as high
    /// as the data font; the rows that do not fit in the element are not drawn.
    /// </summary>
    public class StiTableElementGdiPainter : StiElementGdiPainter
    {
        #region Methods.Colors
        /// <summary>
        /// The back color of a data cell: the data back color the table sets, else the element's back color over the
        /// style's cell color (every row alike).
        /// </summary>
        public static Color GetBackgroundColor(IStiElement element, StiTableCells cells, StiTableElementStyle style, bool isOddRow)
        {
            if (cells != null && cells.Data.BackColor.A > 0)
                return cells.Data.BackColor;

            return StiDashboardStyleHelper.GetBackColor(element, style.CellBackColor);
        }

        /// <summary>
        /// The fore color of a data cell: the data fore color the table sets, else the style's (its alternating one on
        /// every second row).
        /// </summary>
        public static Color GetForegroundColor(StiTableCells cells, StiTableElementStyle style, bool isOddRow)
        {
            if (cells != null && cells.Data.ForeColor.A > 0)
                return cells.Data.ForeColor;

            return isOddRow ? style.AlternatingCellForeColor : style.CellForeColor;
        }

        /// <summary>
        /// The back color of a selected cell whose table sets its data back color: that color made darker.
        /// </summary>
        public static Color GetSelectedBackColor(Color backColor)
        {
            return StiColorUtils.Dark(backColor, 40);
        }
        #endregion

        #region Methods
        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            var table = element as StiTableElement;
            if (table == null) return;

            var dataTable = StiElementDataCache.TryToGetOrCreate(element);
            if (IsNoResult(element, dataTable))
            {
                PaintNoResult(g, rect, element);
                return;
            }

            var zoom = table.Page != null ? table.Page.Zoom : 1d;
            var rowHeight = table.GetDataFont().SizeInPoints / 72d * 100d * 2d * zoom;
            var columnWidth = rect.Width / table.Columns.Count;
            var headerColor = StiDashboardStyleHelper.GetForeColor(element, table.HeaderForeColor);
            var dataColor = StiDashboardStyleHelper.GetForeColor(element, table.ForeColor);

            for (var index = 0; index < table.Columns.Count; index++)
            {
                var column = table.Columns[index];
                var left = rect.Left + columnWidth * index;

                DrawText(g, string.IsNullOrEmpty(column.Label) ? column.Expression : column.Label, table.GetColumnFont(), headerColor,
                    new RectangleD(left, rect.Top, columnWidth, rowHeight), column.HorAlignment);

                var meterIndex = dataTable.Meters.IndexOf(column);
                for (var rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
                {
                    var top = rect.Top + rowHeight * (rowIndex + 1);
                    if (top + rowHeight > rect.Bottom) break;

                    var value = meterIndex == -1 ? null : dataTable.Rows[rowIndex][meterIndex];
                    var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column.TextFormat, column, value);

                    DrawText(g, text, table.GetDataFont(), dataColor, new RectangleD(left, top, columnWidth, rowHeight), column.HorAlignment);
                }
            }

            using (var pen = new Pen(Color.Gray))
                g.DrawLine(pen, (float)rect.Left, (float)(rect.Top + rowHeight), (float)rect.Right, (float)(rect.Top + rowHeight));
        }

        /// <summary>
        /// The size of the header row of the table at its width: the widths of the columns' header texts in the column
        /// font, each with a margin of a few points on both sides, and the height of the row.
        /// </summary>
        public static SizeD MeasureHeaders(StiTableElement table)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                var font = table.GetColumnFont();
                double width = 0;
                foreach (var column in table.Columns)
                {
                    var text = string.IsNullOrEmpty(column.Label) ? column.Expression : column.Label;
                    width += g.MeasureString(text ?? string.Empty, font).Width + 8;
                }
                return new SizeD(width, font.SizeInPoints / 72d * 100d * 2d);
            }
        }
        #endregion
    }
}
