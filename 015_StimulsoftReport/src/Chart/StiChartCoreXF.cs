using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of the chart: it gives the parts of the chart the colors of its style and lays the chart out
    /// (the title, the legend, the table, and the area with its series in the rest) as a tree of cell geoms.
    /// </summary>
    public class StiChartCoreXF
    {
        #region Properties
        public StiChart Chart { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Gives the area, legend, title, labels and series (each its color in turn) the colors of the style.
        /// </summary>
        public void ApplyStyle(IStiChartStyle style)
        {
            if (style == null) return;

            (Chart.Area as StiArea)?.ApplyStyle(style);
            Chart.Legend?.ApplyStyle(style);
            (Chart.SeriesLabels as StiSeriesLabels)?.Core.ApplyStyle(style);
            if (Chart.Table != null && Chart.Table.AllowApplyStyle)
            {
                Chart.Table.TextColor = style.Core.AxisLabelsColor;
                Chart.Table.GridLineColor = style.Core.AxisLineColor;
            }
            if (Chart.Title != null && Chart.Title.AllowApplyStyle)
                Chart.Title.Brush = new StiSolidBrush(style.Core.TitleColor);

            foreach (StiSeries series in Chart.Series)
            {
                if (!series.AllowApplyStyle) continue;
                series.Core.ApplyStyle(style, style.Core.GetColorBySeries(series, series.Core.SeriesColors));
                (series.SeriesLabels as StiSeriesLabels)?.Core.ApplyStyle(style);
            }
        }

        /// <summary>
        /// Lays the chart out in rect (inside the spacing of the chart with useMargins): the title at its dock, the
        /// legend at its place, the area in the rest.
        /// </summary>
        public StiCellGeom Render(StiContext context, RectangleF rect, bool useMargins)
        {
            if (Chart.AllowApplyStyle) ApplyStyle(Chart.Style);

            var chartGeom = new StiChartGeom(rect);
            chartGeom.CreateChildGeoms();

            if (useMargins)
                rect.Inflate(-Chart.HorSpacing, -Chart.VertSpacing);
            if (rect.Width <= 0 || rect.Height <= 0 || Chart.Area == null)
                return chartGeom;

            var title = Chart.Title;
            if (title != null && title.Visible && !string.IsNullOrEmpty(title.Text))
            {
                var size = context.MeasureString(title.Text, new StiFontGeom(title.Font));
                var titleRect = title.Dock == StiChartTitleDock.Bottom
                    ? new RectangleF(rect.X, rect.Bottom - size.Height, rect.Width, size.Height)
                    : new RectangleF(rect.X, rect.Y, rect.Width, size.Height);
                chartGeom.ChildGeoms.Add(new StiChartTitleGeom(title, titleRect));

                rect.Height -= size.Height + title.Spacing;
                if (title.Dock != StiChartTitleDock.Bottom) rect.Y += size.Height + title.Spacing;
            }

            var legend = Chart.Legend;
            StiLegendGeom legendGeom = null;
            if (legend != null && legend.Visible && Chart.Series.Count > 0)
            {
                legendGeom = new StiLegendGeom(legend, RectangleF.Empty, context);
                if (legendGeom.Items.Count > 0)
                    rect = legendGeom.Place(rect);
                else
                    legendGeom = null;
            }

            // The table of the values under the area (of an area with axes).
            StiChartTableGeom tableGeom = null;
            if (Chart.Table != null && Chart.Table.Visible && Chart.Area is StiAxisArea && Chart.Series.Count > 0)
            {
                tableGeom = new StiChartTableGeom(Chart.Table, context);
                rect = tableGeom.Place(rect);
            }

            var areaGeom = Chart.Area.Core.Render(context, rect);
            if (areaGeom != null) chartGeom.ChildGeoms.Add(areaGeom);
            if (tableGeom != null) chartGeom.ChildGeoms.Add(tableGeom);
            if (legendGeom != null) chartGeom.ChildGeoms.Add(legendGeom);

            return chartGeom;
        }
        #endregion

        public StiChartCoreXF(StiChart chart)
        {
            this.Chart = chart;
        }
    }
}
