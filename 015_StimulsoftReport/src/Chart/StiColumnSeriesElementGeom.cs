using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws one column (or bar) of a column series: its brush and border.
    /// </summary>
    public class StiColumnSeriesElementGeom : StiSeriesElementGeom
    {
        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            if (rect.Width <= 0 || rect.Height <= 0 || Invisible) return;

            var series = (StiClusteredColumnSeries)Series;
            context.FillRectangle(SeriesBrush, rect.X, rect.Y, rect.Width, rect.Height, GetInteractionData(), Index);
            if (series.BorderColor.A != 0 && series.BorderThickness > 0)
                context.DrawRectangle(new StiPenGeom(series.BorderColor, series.BorderThickness), rect);
        }

        public StiColumnSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush brush)
            : base(areaGeom, value, index, series, clientRectangle, brush)
        {
        }
    }
}
