using System.Collections.Generic;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the closed line of a radar line series, filled for a radar area series.
    /// </summary>
    public class StiRadarSeriesGeom : StiCellGeom
    {
        public StiRadarLineSeries Series { get; }

        public List<StiSegmentGeom> Path { get; }

        public override void Draw(StiContext context)
        {
            context.PushSmoothingModeToAntiAlias();
            if (Series is StiRadarAreaSeries area)
                context.FillPath(area.Brush, Path, ClientRectangle, this);
            if (Series.LineStyle != StiPenStyle.None)
                context.DrawPath(new StiPenGeom(Series.LineColor, Series.LineWidth) { PenStyle = Series.LineStyle }, Path, ClientRectangle);
            context.PopSmoothingMode();
        }

        public StiRadarSeriesGeom(StiAreaGeom areaGeom, StiRadarLineSeries series, List<StiSegmentGeom> path) : base(areaGeom.ClientRectangle)
        {
            this.Series = series;
            this.Path = path;
        }
    }
}
