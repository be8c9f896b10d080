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
    /// The core of the pie and doughnut series: each positive value is a slice whose angle is its share of the sum,
    /// from the start angle (at the top) clockwise. Several series are rings, the first outside; a doughnut leaves
    /// a hole of the share of its ring that its width does not fill.
    /// </summary>
    public class StiPieSeriesCoreXF : StiSeriesCoreXF
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Chart", Series is StiDoughnutSeries ? "Doughnut" : "Pie");
        #endregion

        #region Methods
        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            var series = (StiPieSeries)Series;
            if (series.AllowApplyBrush) series.Brush = new StiSolidBrush(color);
            if (series.AllowApplyBorderColor) series.BorderColor = style.Core.ChartAreaBrush is StiSolidBrush solid ? solid.Color : Color.White;
        }

        public override object GetSeriesBrush()
        {
            return ((StiPieSeries)Series).Brush;
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var outside = seriesArray.Any(s => StiAxisSeriesCoreXF.GetLabels((StiSeries)s) is StiPieSeriesLabels labels && labels.Visible && labels.Outside);
            var radius = Math.Min(rect.Width, rect.Height) / 2 * (outside ? 0.7f : 0.95f);
            var center = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var ring = radius / seriesArray.Length;

            for (var seriesIndex = 0; seriesIndex < seriesArray.Length; seriesIndex++)
            {
                var series = (StiPieSeries)seriesArray[seriesIndex];
                var outer = radius - seriesIndex * ring;
                if (series.Diameter > 0) outer = Math.Min(outer, series.Diameter / 2);
                var inner = series is StiDoughnutSeries doughnut ? outer - ring * doughnut.Width
                    : seriesIndex == seriesArray.Length - 1 ? 0 : outer - ring;

                var values = series.Values.Select(v => v != null && v.Value > 0 ? v.Value : 0).ToArray();
                var total = values.Sum();
                if (total <= 0) continue;

                var angle = series.StartAngle - 90;
                for (var index = 0; index < values.Length; index++)
                {
                    if (values[index] <= 0) continue;

                    var sweep = (float)(values[index] / total * 360);
                    var path = GetSlicePath(center, inner, outer, angle, sweep);
                    var brush = GetElementBrush(index, values.Length);
                    geom.CreateChildGeoms();
                    geom.ChildGeoms.Add(new StiPieSeriesElementGeom(geom, values[index], index, series, path,
                        series.ProcessSeriesBrushes(index, brush as StiBrush ?? new StiSolidBrush((Color)brush)), new RectangleF(center.X - outer, center.Y - outer, outer * 2, outer * 2)));
                    RenderLabel(context, geom, series, index, values[index], total, center, inner, outer, angle + sweep / 2);
                    angle += sweep;
                }
            }
        }

        private static void RenderLabel(StiContext context, StiAreaGeom geom, StiPieSeries series, int index, double value, double total, PointF center, float inner, float outer, float angle)
        {
            var labels = StiAxisSeriesCoreXF.GetLabels(series);
            if (labels == null || !labels.Visible) return;

            var pieLabels = labels as StiPieSeriesLabels;
            var shown = pieLabels != null && pieLabels.ShowInPercent ? value / total * 100 : value;
            var argument = index < series.Arguments.Length ? series.Arguments[index] : null;
            var text = labels.Core.GetLabelText(series, shown, argument);
            if (pieLabels != null && pieLabels.ShowInPercent && string.IsNullOrEmpty(labels.Format)) text = text.Replace(shown.ToString(), Math.Round(shown, 1) + "%");

            var size = context.MeasureString(text, new StiFontGeom(labels.Font));
            var distance = pieLabels != null && pieLabels.Outside ? outer + 6 + Math.Max(size.Width, size.Height) / 2 : (inner + outer) / 2;
            var radians = angle * Math.PI / 180;
            var point = new PointF(center.X + (float)(Math.Cos(radians) * distance), center.Y + (float)(Math.Sin(radians) * distance));
            geom.ChildGeoms.Add(new StiSeriesLabelsGeom(labels, text, new RectangleF(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height),
                labels.Core.GetLabelColor(series, index)));
        }

        /// <summary>
        /// The outline of a slice (of a ring when inner is more than zero): the arcs as short lines.
        /// </summary>
        public static List<StiSegmentGeom> GetSlicePath(PointF center, float inner, float outer, float startAngle, float sweep)
        {
            var outerPoints = GetArc(center, outer, startAngle, sweep);
            var path = new List<StiSegmentGeom>();
            var innerPoints = inner > 0 ? GetArc(center, inner, startAngle + sweep, -sweep) : new List<PointF> { center };

            var points = outerPoints.Concat(innerPoints).ToList();
            for (var index = 0; index < points.Count; index++)
                path.Add(new StiLineSegmentGeom(points[index], points[(index + 1) % points.Count]));
            return path;
        }

        private static List<PointF> GetArc(PointF center, float radius, float startAngle, float sweep)
        {
            var steps = Math.Max(2, (int)(Math.Abs(sweep) / 3));
            var points = new List<PointF>();
            for (var step = 0; step <= steps; step++)
            {
                var radians = (startAngle + sweep * step / steps) * Math.PI / 180;
                points.Add(new PointF(center.X + (float)(Math.Cos(radians) * radius), center.Y + (float)(Math.Sin(radians) * radius)));
            }
            return points;
        }
        #endregion

        public StiPieSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
