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
    /// The core of the line and area series: a point for each value at its argument, joined by straight lines, a
    /// smooth curve (spline) or steps; an area series fills the room down to the base (to the line below when
    /// stacked, to its end values for ranges); a marker stands at each point.
    /// </summary>
    public class StiLineSeriesCoreXF : StiAxisSeriesCoreXF
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Chart", Series.GetType().Name.Replace("Sti", string.Empty).Replace("Series", string.Empty));

        protected virtual bool IsStacked => false;

        protected virtual bool IsFullStacked => false;
        #endregion

        #region Methods
        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            var series = (StiBaseLineSeries)Series;
            series.LineColor = color;
            if (series.Marker is StiMarker marker)
            {
                marker.Brush = new StiSolidBrush(StiColorUtils.Light(color, 50));
                marker.BorderColor = color;
            }
            var brush = series.GetType().GetProperty("Brush");
            if (brush != null) brush.SetValue(series, new StiSolidBrush(Color.FromArgb(200, color)), null);
        }

        public override object GetSeriesBrush()
        {
            var series = (StiBaseLineSeries)Series;
            return series.GetType().GetProperty("Brush")?.GetValue(series, null) ?? series.LineColor;
        }

        public override void GetValueRange(IStiSeries[] seriesArray, ref double min, ref double max)
        {
            if (!IsStacked)
            {
                base.GetValueRange(seriesArray, ref min, ref max);
                return;
            }
            var sums = GetStacks(seriesArray);
            foreach (var stack in sums)
                foreach (var value in stack)
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
        }

        /// <summary>
        /// The sums of the series of the group up to each of them, at each value (in percent of the whole sum when
        /// full stacked).
        /// </summary>
        private List<double[]> GetStacks(IStiSeries[] seriesArray)
        {
            var count = seriesArray.Max(s => ((StiSeries)s).Values.Length);
            var running = new double[count];
            var totals = new double[count];
            foreach (StiSeries series in seriesArray)
                for (var index = 0; index < series.Values.Length; index++)
                    totals[index] += Math.Abs(series.Values[index] ?? 0);

            var stacks = new List<double[]>();
            foreach (StiSeries series in seriesArray)
            {
                var stack = new double[count];
                for (var index = 0; index < count; index++)
                {
                    var value = index < series.Values.Length ? series.Values[index] ?? 0 : 0;
                    if (IsFullStacked) value = totals[index] == 0 ? 0 : value / totals[index] * 100;
                    running[index] += value;
                    stack[index] = running[index];
                }
                stacks.Add(stack);
            }
            return stacks;
        }

        protected virtual PointF? GetPoint(StiAxisAreaCoreXF core, StiSeries series, int index, double value)
        {
            var argument = core.GetArgumentCoord(core.GetArgumentIndex(series, index));
            var coord = core.GetValueCoord(value);
            return core.IsHorizontal ? new PointF(coord, argument) : new PointF(argument, coord);
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            var stacks = IsStacked ? GetStacks(seriesArray) : null;

            for (var seriesIndex = 0; seriesIndex < seriesArray.Length; seriesIndex++)
            {
                var series = (StiBaseLineSeries)seriesArray[seriesIndex];
                var points = new List<PointF>();
                var basePoints = new List<PointF>();
                var pointIndexes = new List<int>();

                for (var index = 0; index < series.Values.Length; index++)
                {
                    var nullable = series.Values[index];
                    if (nullable == null && !IsStacked)
                    {
                        if (series.ShowNullsAs != StiShowEmptyCellsAs.Zero) continue;
                        nullable = 0;
                    }
                    var value = IsStacked ? stacks[seriesIndex][index] : nullable.Value;
                    var point = GetPoint(core, series, index, value);
                    if (point == null) continue;

                    points.Add(point.Value);
                    pointIndexes.Add(index);

                    double baseValue;
                    if (IsStacked)
                        baseValue = seriesIndex > 0 ? stacks[seriesIndex - 1][index] : 0;
                    else if (series is StiRangeSeries range)
                        baseValue = index < range.ValuesEnd.Length && range.ValuesEnd[index] != null ? range.ValuesEnd[index].Value : value;
                    else
                        baseValue = Math.Max(core.ValueInfo.Minimum, Math.Min(core.ValueInfo.Maximum, 0));
                    basePoints.Add(GetPoint(core, series, index, baseValue) ?? point.Value);
                }
                if (points.Count == 0) continue;

                var tension = (float?)series.GetType().GetProperty("Tension")?.GetValue(series, null);
                var stepped = series is StiSteppedLineSeries;
                var fill = series.GetType().GetProperty("Brush")?.GetValue(series, null) as StiBrush;
                if (series is StiScatterSeries && !(series is StiScatterLineSeries)) fill = null;

                geom.ChildGeoms.Add(new StiLineSeriesGeom(geom, series, points, basePoints, tension, stepped, fill,
                    !(series is StiScatterSeries) || series is StiScatterLineSeries));

                for (var position = 0; position < points.Count; position++)
                {
                    var index = pointIndexes[position];
                    var value = series.Values[index] ?? 0;
                    var size = GetMarkerSize(series, index);
                    var markerRect = new RectangleF(points[position].X - size / 2, points[position].Y - size / 2, size, size);
                    if (series.Marker != null && series.Marker.Visible || series is StiScatterSeries)
                        geom.ChildGeoms.Add(new StiMarkerGeom(geom, value, index, series, markerRect,
                            series.ProcessSeriesBrushes(index, series.Marker?.Brush ?? new StiSolidBrush(series.LineColor))));
                    RenderLabel(context, geom, series, index, value, markerRect);
                }
            }
        }

        protected virtual float GetMarkerSize(StiBaseLineSeries series, int index)
        {
            return series.Marker?.Size ?? 7f;
        }
        #endregion

        public StiLineSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
