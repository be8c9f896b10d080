using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws one cell of a heatmap series.
    /// </summary>
    public class StiHeatmapSeriesElementGeom : StiSeriesElementGeom
    {
        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            var series = (StiHeatmapSeries)Series;
            context.FillRectangle(SeriesBrush, rect.X, rect.Y, rect.Width, rect.Height, GetInteractionData(), Index);
            if (series.BorderThickness > 0)
                context.DrawRectangle(new StiPenGeom(series.BorderColor, series.BorderThickness), rect);
        }

        public StiHeatmapSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush brush)
            : base(areaGeom, value, index, series, clientRectangle, brush)
        {
        }
    }
}
