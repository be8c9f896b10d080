using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the running share line of a pareto series.
    /// </summary>
    public class StiParetoLineGeom : StiCellGeom
    {
        public StiParetoSeries Series { get; }

        public List<StiSegmentGeom> Path { get; }

        public override void Draw(StiContext context)
        {
            context.PushSmoothingModeToAntiAlias();
            context.DrawPath(new StiPenGeom(Series.LineColor, Series.LineWidth) { PenStyle = Series.LineStyle }, Path, ClientRectangle);
            context.PopSmoothingMode();
        }

        public StiParetoLineGeom(StiParetoSeries series, List<StiSegmentGeom> path, RectangleF clientRectangle) : base(clientRectangle)
        {
            this.Series = series;
            this.Path = path;
        }
    }
}
