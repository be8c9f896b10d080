/*
 * Draws a placeholder chart for an element with empty data. A clone of the chart element is
 * reduced to a single value with an empty expression. It is then rendered with the element's data
 * through the chart element builder and drawn by the report chart painter into the element
 * rectangle.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using System.Linq;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiChartElementWpfPainter : StiAtomElementWpfPainter
    {
        #region Methods.override
        public override void PaintEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            var chartElement = (element as StiChartElement).Clone() as StiChartElement;
            StiDataTable dataTable = null;

            if (element.IsQuerable)
            {
                // A queryable element whose data comes back null draws nothing. Non-queryable
                // elements render with a null table.
                dataTable = StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.ForcedAwait);
                if (dataTable == null) return;
            }

            // With no values there is nothing to render. With several, only the first is kept, and
            // its expression is cleared so no real field drives the placeholder.
            if (chartElement.Values.Count < 1) return;

            if (chartElement.Values != null && chartElement.Values.Count > 1)
            {
                chartElement.Values.RemoveRange(1, chartElement.Values.Count - 1);
            }

            chartElement.Values[0].Expression = "";

            var builder = StiChartElementBuilder.Create(chartElement);
            var chart = builder.Render(chartElement, dataTable);

            // When blanks are shown, the chart gets a visible localized "Blank" title in a
            // 13-point font. Chart and area brushes are set to empty so no fill is drawn behind
            // it.
            if (element is IStiShowBlanks && (element as IStiShowBlanks).ShowBlanks)
            {
                chart.Title.Text = StiLocalization.Get("Dashboard", "Blank");
                chart.Title.Visible = true;
                chart.Title.Font = new System.Drawing.Font("Aria", 13, System.Drawing.FontStyle.Regular);
                chart.Brush = new StiEmptyBrush();
                chart.Area.Brush = new StiEmptyBrush();
            }

            var painter = new StiChartWpfPainter();
            painter.DrawChart(chart, dc, rect.ToRectangleF(), true);
        }
        #endregion
    }
}
