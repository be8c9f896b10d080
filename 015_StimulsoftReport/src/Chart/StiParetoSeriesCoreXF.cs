using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the pareto series: its columns, and over them the line of their running share of the sum, the
    /// whole sum at the top of the value axis.
    /// </summary>
    public class StiParetoSeriesCoreXF : StiClusteredColumnSeriesCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", "Pareto");

        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            base.ApplyStyle(style, color);
            var series = (StiParetoSeries)Series;
            if (series.AllowApplyLineColor) series.LineColor = style.Core.GetColors(2)[1];
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            base.RenderSeries(context, rect, geom, seriesArray);

            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            foreach (StiParetoSeries series in seriesArray)
            {
                var total = series.Values.Sum(v => v ?? 0);
                if (total <= 0) continue;

                var running = 0d;
                var points = new List<PointF>();
                for (var index = 0; index < series.Values.Length; index++)
                {
                    running += series.Values[index] ?? 0;
                    var value = core.ValueInfo.Minimum + running / total * core.ValueInfo.Range;
                    var argument = core.GetArgumentCoord(core.GetArgumentIndex(series, index));
                    var coord = core.GetValueCoord(value);
                    points.Add(core.IsHorizontal ? new PointF(coord, argument) : new PointF(argument, coord));
                }
                var path = new List<StiSegmentGeom>();
                for (var index = 0; index < points.Count - 1; index++)
                    path.Add(new StiLineSegmentGeom(points[index], points[index + 1]));
                if (path.Count > 0)
                    geom.ChildGeoms.Add(new StiParetoLineGeom(series, path, rect));
            }
        }

        public StiParetoSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
