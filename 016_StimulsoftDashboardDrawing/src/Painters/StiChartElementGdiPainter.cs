/*
 * Paints chart elements. The checkbox title also gets view-state and sort buttons. The empty-data
 * view draws a reduced chart: PaintEmptyData clones the chart, keeps only its first value with an
 * empty expression, builds and renders it against cached data, and can restyle it as a blank
 * placeholder. It then draws it under the report's culture. GetTitleText returns the selected user
 * view state's name when view titles are shown.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

using System;
using System.Linq;
using FontStyle = System.Drawing.FontStyle;

namespace Stimulsoft.Dashboard.Drawing.Painters
{ 
    public class StiChartElementGdiPainter : StiAtomElementGdiPainter
    {
        public override void PaintCheckBoxTitle(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            base.PaintCheckBoxTitle(g, rect, element);
            StiViewStatesElementGdiPainter.PaintViewStatesButtons(g, rect, element);
            StiSortElementGdiPainter.PaintSortButton(g, rect, element);
        }

        public override void PaintEmptyData(System.Drawing.Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            var chart = ((StiChartElement)element).Clone() as StiChartElement;

            StiDataTable dataTable = null;
            // Queryable charts need cached data to render; if the cache returns null, nothing is
            // drawn.
            if (element.IsQuerable)
            {
                dataTable = StiElementDataCache.GetOrCreateWithProgress(element);
                if (dataTable == null) return;
            }

            // A chart with no values has nothing to render.
            if (chart.Values.Count < 1) return;

            // Example: with 3 values, RemoveRange(1, 2) leaves only the first.
            if (chart.Values != null && chart.Values.Count > 1)
                chart.Values.RemoveRange(1, chart.Values.Count - 1);

            // The remaining value's expression is cleared before rendering.
            chart.Values[0].Expression = "";

            var report = StiChartElementBuilder.Create(chart).Render(chart, dataTable);

            // When ShowBlanks is set, the title shows the localized "Blank" text and both the
            // report and area brushes become empty.
            if (element is IStiShowBlanks showBlanks && showBlanks.ShowBlanks)
            {
                report.Title.Text = StiLocalization.Get("Dashboard", "Blank");
                report.Title.Visible = true;
                report.Title.Font = new System.Drawing.Font("Aria", 13, FontStyle.Regular);
                report.Brush = new StiEmptyBrush();
                report.Area.Brush = new StiEmptyBrush();
            }

            // The culture is switched for drawing and restored in finally, even if DrawChart
            // throws.
            var culture = StiCultureHelper.Set(report.Report);
            try
            {
                var painter = new StiChartGdiPainter();
                painter.DrawChart(report, g, rect.ToRectangleF(), true, false, zoom);
            }
            finally
            {
                StiCultureHelper.Restore(culture);
            }
        }

        public override string GetTitleText(IStiElement element)
        {
            var chart = element as StiChartElement;
            if (chart.ShowViewTitle)
            {
                // If no view state matches the selected key, the chart's own title text is
                // returned.
                var viewState = chart.UserViewStates.FirstOrDefault(v => v.Key == chart.SelectedViewStateKey);
                if (viewState != null) return viewState.Name;
            }

            return chart.Title.Text;
        }
    }
}
