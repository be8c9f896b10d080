using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the funnel series: the values from the greatest down, one slice each, as wide as its value
    /// (the greatest the whole width), narrowing to the next; weighted slices are as high as their values.
    /// </summary>
    public class StiFunnelSeriesCoreXF : StiSeriesCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", "Funnel");

        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            var series = (StiFunnelSeries)Series;
            if (series.AllowApplyBrush) series.Brush = new StiSolidBrush(color);
            if (series.AllowApplyBorderColor) series.BorderColor = Color.White;
        }

        public override object GetSeriesBrush()
        {
            return ((StiFunnelSeries)Series).Brush;
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var series = (StiFunnelSeries)seriesArray[0];
            var items = series.Values.Select((v, i) => new { Value = v ?? 0, Index = i }).Where(v => v.Value > 0).OrderByDescending(v => v.Value).ToList();
            if (items.Count == 0) return;

            var max = items[0].Value;
            var total = items.Sum(v => v.Value);
            var weighted = series is StiFunnelWeightedSlicesSeries;
            var y = rect.Y;
            geom.CreateChildGeoms();
            for (var position = 0; position < items.Count; position++)
            {
                var item = items[position];
                var height = weighted ? (float)(item.Value / total) * rect.Height : rect.Height / items.Count;
                var top = (float)(item.Value / max) * rect.Width;
                var bottom = position + 1 < items.Count ? (float)(items[position + 1].Value / max) * rect.Width : top / 2;
                var cx = rect.X + rect.Width / 2;
                var points = new[]
                {
                    new PointF(cx - top / 2, y), new PointF(cx + top / 2, y),
                    new PointF(cx + bottom / 2, y + height), new PointF(cx - bottom / 2, y + height)
                };
                var path = new List<StiSegmentGeom>();
                for (var index = 0; index < points.Length; index++)
                    path.Add(new StiLineSegmentGeom(points[index], points[(index + 1) % points.Length]));

                var brush = GetElementBrush(item.Index, series.Values.Length);
                var sliceRect = new RectangleF(cx - top / 2, y, top, height);
                geom.ChildGeoms.Add(new StiPieSeriesElementGeom(geom, item.Value, item.Index, series, path, brush as StiBrush ?? new StiSolidBrush((Color)brush), sliceRect));

                var labels = StiAxisSeriesCoreXF.GetLabels(series);
                if (labels != null && labels.Visible)
                {
                    var argument = item.Index < series.Arguments.Length ? series.Arguments[item.Index] : null;
                    var text = labels.Core.GetLabelText(series, item.Value, argument);
                    var size = context.MeasureString(text, new StiFontGeom(labels.Font));
                    var x = labels is StiOutsideLeftFunnelLabels ? rect.X : labels is StiOutsideRightFunnelLabels ? rect.Right - size.Width : cx - size.Width / 2;
                    geom.ChildGeoms.Add(new StiSeriesLabelsGeom(labels, text, new RectangleF(x, y + (height - size.Height) / 2, size.Width, size.Height),
                        labels.Core.GetLabelColor(series, item.Index)));
                }
                y += height;
            }
        }

        public StiFunnelSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
