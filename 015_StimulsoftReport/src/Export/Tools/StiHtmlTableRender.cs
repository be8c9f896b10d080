#region Using directives
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the pages of the Table mode of the HTML export as tables whose rows and columns are
    /// the lines of the matrix of the page, each component a cell spanning the rows and columns it
    /// covers; and writes the style sheet of the styles that the cells use.
    /// </summary>
    public class StiHtmlTableRender
    {
        #region Fields
        private readonly StiHtmlExportService export;
        #endregion

        #region Methods
        /// <summary>
        /// Writes the style sheet: the classes of the styles of the export; unless onlyStyles, in a
        /// style element with the rules of the pages and, with useBookmarks, of the bookmarks panel
        /// (beside the report, or alone with exportBookmarksOnly).
        /// </summary>
        public void RenderStylesTable(bool onlyStyles, bool useBookmarks, bool exportBookmarksOnly)
        {
            var writer = export.HtmlWriter;
            if (!onlyStyles)
            {
                writer.WriteLine("<style type=\"text/css\">");
                writer.WriteLine(".stiPage { font-family: Arial; font-size: 10pt; }");
                writer.WriteLine(".stiPage table { border-collapse: collapse; table-layout: fixed; }");
                writer.WriteLine(".stiPage td { padding: 0; overflow: hidden; }");
                if (useBookmarks)
                {
                    writer.WriteLine(exportBookmarksOnly
                        ? ".stiBookmarks { font-family: Arial; font-size: 10pt; }"
                        : $".stiBookmarks {{ position: fixed; left: 0; top: 0; bottom: 0; width: {StiHtmlExportService.Px(export.Settings?.BookmarksTreeWidth ?? 150)}; overflow: auto; font-family: Arial; font-size: 10pt; border-right: 1px solid #C0C0C0; }}");
                }
            }

            foreach (var style in export.Styles.OfType<StiCellStyle>())
                writer.WriteLine($".{style.Name} {{ {style.Css} }}");

            if (!onlyStyles)
                writer.WriteLine("</style>");
        }

        /// <summary>
        /// Writes the components of a page (in the order of painting) as a table of the area of the
        /// width and height (hundredths of an inch inside the margins).
        /// </summary>
        public void RenderTable(List<StiComponent> components, double width, double height, List<KeyValuePair<string, string>> bookmarks)
        {
            var zoom = export.Settings.Zoom > 0 ? export.Settings.Zoom : 1;
            var step = export.Settings.ExportQuality == StiHtmlExportQuality.Low ? 4 : 1;
            var matrix = new StiMatrix(components, width, height, step);
            var writer = export.HtmlWriter;

            writer.WriteLine($"<table cellspacing=\"0\" cellpadding=\"0\" style=\"width:{StiHtmlExportService.Px(matrix.CoordX.Last() * zoom)};\">");
            writer.Write("<colgroup>");
            for (var x = 1; x < matrix.CoordX.Count; x++)
                writer.Write($"<col style=\"width:{StiHtmlExportService.Px((matrix.CoordX[x] - matrix.CoordX[x - 1]) * zoom)}\" />");
            writer.WriteLine("</colgroup>");

            var rows = matrix.Cells.GetLength(0);
            var columns = matrix.Cells.GetLength(1);
            for (var y = 0; y < rows; y++)
            {
                var rowHeight = y + 1 < matrix.CoordY.Count ? matrix.CoordY[y + 1] - matrix.CoordY[y] : 0;
                writer.Write($"<tr style=\"height:{StiHtmlExportService.Px(rowHeight * zoom)}\">");
                for (var x = 0; x < columns; x++)
                {
                    var cell = matrix.Cells[y, x];
                    if (cell == null)
                    {
                        // A place that no cell covers is an empty cell; a covered one is left to
                        // the cell that spans it.
                        if (matrix.CellsMap[y, x] == null) writer.Write("<td></td>");
                        continue;
                    }

                    var span = (cell.Width > 0 ? $" colspan=\"{cell.Width + 1}\"" : "") + (cell.Height > 0 ? $" rowspan=\"{cell.Height + 1}\"" : "");
                    writer.Write($"<td{span}{export.GetStyleAttribute(export.GetCss(cell.Component, cell.Sides, false), null)}>");
                    var cellWidth = matrix.CoordX[cell.Left + cell.Width + 1] - matrix.CoordX[cell.Left];
                    var cellHeight = matrix.CoordY[cell.Top + cell.Height + 1] - matrix.CoordY[cell.Top];
                    export.RenderContent(cell.Component, cellWidth, cellHeight, bookmarks);
                    writer.Write("</td>");
                }
                writer.WriteLine("</tr>");
            }
            writer.WriteLine("</table>");
        }
        #endregion

        public StiHtmlTableRender(StiHtmlExportService export)
        {
            this.export = export;
        }
    }
}
