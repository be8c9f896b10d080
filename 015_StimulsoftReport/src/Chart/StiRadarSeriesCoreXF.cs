using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the radar series: its points on the spokes of their arguments, joined around the middle (lines
    /// and areas), the room inside filled (areas), a marker at each point.
    /// </summary>
    public class StiRadarSeriesCoreXF : StiSeriesCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", Series.GetType().Name.Replace("Sti", string.Empty).Replace("Series", string.Empty));

        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            if (Series is StiRadarLineSeries line) line.LineColor = color;
            if (Series is StiRadarAreaSeries area) area.Brush = new StiSolidBrush(Color.FromArgb(120, color));
            if (((StiRadarSeries)Series).Marker is StiMarker marker)
            {
                marker.Brush = new StiSolidBrush(color);
                marker.BorderColor = StiColorUtils.Dark(color, 50);
            }
        }

        public override object GetSeriesBrush()
        {
            return (Series as StiRadarAreaSeries)?.Brush ?? (object)(Series as StiRadarLineSeries)?.LineColor ?? ((StiRadarSeries)Series).Marker?.Brush;
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var core = (StiRadarAreaCoreXF)geom.Area.Core;
            foreach (StiRadarSeries series in seriesArray)
            {
                var points = new List<PointF>();
                for (var index = 0; index < series.Values.Length; index++)
                {
                    if (series.Values[index] == null) continue;
                    points.Add(core.GetPoint(core.GetArgumentIndex(series, index), series.Values[index].Value));
                }
                if (points.Count == 0) continue;

                var path = new List<StiSegmentGeom>();
                for (var index = 0; index < points.Count; index++)
                    path.Add(new StiLineSegmentGeom(points[index], points[(index + 1) % points.Count]));

                if (series is StiRadarLineSeries line)
                    geom.ChildGeoms.Add(new StiRadarSeriesGeom(geom, line, path));

                if (series.Marker != null && series.Marker.Visible)
                {
                    for (var index = 0; index < points.Count; index++)
                    {
                        var size = series.Marker.Size;
                        var markerRect = new RectangleF(points[index].X - size / 2, points[index].Y - size / 2, size, size);
                        geom.ChildGeoms.Add(new StiRadarMarkerGeom(geom, series.Values[index] ?? 0, index, series, markerRect, series.Marker.Brush));
                    }
                }
            }
        }

        public StiRadarSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
