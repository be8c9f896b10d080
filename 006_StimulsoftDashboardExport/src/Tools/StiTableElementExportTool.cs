using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Exports a table element as text components: its title, a header row with the labels of its
    /// columns and a row for each row of its data, the values formatted by the columns' text formats.
    /// A row is twice as high as its font, less where the rows must share the height of the element;
    /// the rows that do not fit are left out.
    /// </summary>
    public class StiTableElementExportTool : StiElementExportTool
    {

        #region Methods
        protected override void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var table = element as StiTableElement;
            if (table == null || !table.IsDefined) return;
            if (RenderEmptyDataMessage(element, destination, rect, settings)) return;

            var columns = table.Columns;
            var dataTable = GetDataTable(element);
            var rows = dataTable?.Rows ?? new System.Collections.Generic.List<object[]>();

            var top = rect.Top;
            var title = table.Title;
            if (title != null && title.Visible && !string.IsNullOrWhiteSpace(title.Text))
            {
                var titleHeight = System.Math.Min(GetRowHeight(destination, title.Font), rect.Height / 4);
                AddText(destination, element.Name + "_Title", title.Text, new RectangleD(rect.Left, top, rect.Width, titleHeight),
                    title.Font, StiDashboardStyleHelper.GetForeColor(element, title.ForeColor), Color.Transparent, title.HorAlignment, false);
                top += titleHeight;
            }

            var rowHeight = System.Math.Min(GetRowHeight(destination, table.GetDataFont()), (rect.Bottom - top) / (rows.Count + 1));
            if (rowHeight <= 0) return;

            var columnWidth = rect.Width / columns.Count;
            var meters = dataTable?.Meters;

            for (var index = 0; index < columns.Count; index++)
            {
                var column = columns[index];
                var left = rect.Left + columnWidth * index;

                AddText(destination, $"{element.Name}_Header{index}", string.IsNullOrEmpty(column.Label) ? column.Expression : column.Label,
                    new RectangleD(left, top, columnWidth, rowHeight), table.GetColumnFont(),
                    StiDashboardStyleHelper.GetForeColor(element, table.HeaderForeColor), Color.Transparent, column.HorAlignment, true);

                var meterIndex = meters == null ? -1 : meters.IndexOf(column);
                for (var rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                {
                    var rowTop = top + rowHeight * (rowIndex + 1);
                    if (rowTop + rowHeight > rect.Bottom + 0.01) break;

                    var value = meterIndex == -1 ? null : rows[rowIndex][meterIndex];
                    var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column.TextFormat, column, value);

                    AddText(destination, $"{element.Name}_Cell{rowIndex}_{index}", text,
                        new RectangleD(left, rowTop, columnWidth, rowHeight), table.GetDataFont(),
                        StiDashboardStyleHelper.GetForeColor(element, table.ForeColor), Color.Transparent, column.HorAlignment, false);
                }
            }
        }

        /// <summary>
        /// Twice the height of the font, in the units of the page.
        /// </summary>
        private static double GetRowHeight(StiPanel destination, Font font)
        {
            var hundredthsOfInch = (font?.SizeInPoints ?? 8f) / 72d * 100d * 2d;
            return destination.Page.Unit.ConvertFromHInches(hundredthsOfInch);
        }

        private static void AddText(StiPanel destination, string name, string text, RectangleD rect, Font font, Color foreColor,
            Color backColor, StiHorAlignment horAlignment, bool bottomBorder)
        {
            var component = new StiText(rect)
            {
                Name = name,
                Text = text,
                Font = font,
                TextBrush = new StiSolidBrush(foreColor),
                Brush = new StiSolidBrush(backColor),
                HorAlignment = ToTextHorAlignment(horAlignment),
                VertAlignment = StiVertAlignment.Center,
                Page = destination.Page
            };

            if (bottomBorder)
                component.Border = new StiBorder(StiBorderSides.Bottom, Color.Gray, 1, StiPenStyle.Solid);

            destination.Components.Add(component);
        }

        private static StiTextHorAlignment ToTextHorAlignment(StiHorAlignment alignment)
        {
            switch (alignment)
            {
                case StiHorAlignment.Center:
                    return StiTextHorAlignment.Center;

                case StiHorAlignment.Right:
                    return StiTextHorAlignment.Right;

                default:
                    return StiTextHorAlignment.Left;
            }
        }
        #endregion
    }
}
