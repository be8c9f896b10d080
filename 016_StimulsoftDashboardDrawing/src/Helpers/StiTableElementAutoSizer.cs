/*
 * Resizes a table element's width from the measured width of its column headers, snapped to the
 * grid.
 */
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    public class StiTableElementAutoSizer : IStiTableElementAutoSizer
    {
        public void AutoMeasureToTable(IStiTableElement tableElement)
        {
            StiTableElement table = tableElement as StiTableElement;
            // The result is set as the width even when it is smaller, so the table can shrink to
            // fit its headers.
            double width = StiTableElementGdiPainter.MeasureHeaders(table).Width;

            // Headers of 180 in a table 200 wide exceed 140, so the width becomes 140.
            if (width > table.Width * 0.7f)
            {
                width = (float)table.Width * 0.7f;
            }
            table.Width = StiAlignValue.AlignToMaxGrid(width, Grid.SizeInPoints(table), Grid.IsAlign(table));
        }

        public void AutoMeasureToColumn(IStiTableElement tableElement)
        {
            StiTableElement table = tableElement as StiTableElement;
            double width = StiTableElementGdiPainter.MeasureHeaders(table).Width;

            // The table only grows, and only when the measured headers are wider than it and its
            // new right edge stays inside the page.
            if (width > table.Width && width + table.Left < table.Page.Width)
            {
                var candidateRect = new Base.Drawing.RectangleD(
                    table.Left,
                    table.Top,
                    StiAlignValue.AlignToMaxGrid(width, Grid.SizeInPoints(table), Grid.IsAlign(table)),
                    table.Height);

                // The wider rectangle is applied only if it does not overlap other components on
                // the page.
                if (!StiComponentIntersectionHelper.IsIntersect(candidateRect, table.Page, table))
                {
                    table.ClientRectangle = candidateRect;
                }
            }
        }
    }
}
