using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the column and bar series: a column for each value, from the base (zero, the sum of the series
    /// below it when stacked, or its end value for ranges) to the value; up for columns, to the right in the areas
    /// of bars. The columns of the series of a group stand side by side in the room of their argument, or on one
    /// another when stacked (in percent of their sum when full stacked).
    /// </summary>
    public class StiClusteredColumnSeriesCoreXF : StiAxisSeriesCoreXF
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Chart", "ClusteredColumn");

        protected virtual bool IsStacked => false;

        protected virtual bool IsFullStacked => false;
        #endregion

        #region Methods
        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            var series = (StiClusteredColumnSeries)Series;
            if (series.AllowApplyBrush) series.Brush = new StiSolidBrush(color);
            if (series.AllowApplyBorderColor) series.BorderColor = StiColorUtils.Dark(color, 50);
        }

        public override object GetSeriesBrush()
        {
            return ((StiClusteredColumnSeries)Series).Brush;
        }

        public override void GetValueRange(IStiSeries[] seriesArray, ref double min, ref double max)
        {
            if (!IsStacked)
            {
                base.GetValueRange(seriesArray, ref min, ref max);
                return;
            }

            var positive = new Dictionary<int, double>();
            var negative = new Dictionary<int, double>();
            Sum(seriesArray, positive, negative);
            min = Math.Min(min, 0);
            max = Math.Max(max, 0);
            foreach (var sum in positive.Values) max = Math.Max(max, IsFullStacked ? 100 : sum);
            foreach (var sum in negative.Values) min = Math.Min(min, IsFullStacked ? -100 : sum);
        }

        private static void Sum(IStiSeries[] seriesArray, Dictionary<int, double> positive, Dictionary<int, double> negative)
        {
            foreach (StiSeries series in seriesArray)
            {
                for (var index = 0; index < series.Values.Length; index++)
                {
                    var value = series.Values[index];
                    if (value == null) continue;

                    var sums = value.Value >= 0 ? positive : negative;
                    double sum;
                    sums.TryGetValue(index, out sum);
                    sums[index] = sum + value.Value;
                }
            }
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            var slot = core.ArgumentSize;
            var count = seriesArray.Length;

            var totalsPositive = new Dictionary<int, double>();
            var totalsNegative = new Dictionary<int, double>();
            if (IsFullStacked) Sum(seriesArray, totalsPositive, totalsNegative);

            var stackPositive = new Dictionary<int, double>();
            var stackNegative = new Dictionary<int, double>();
            var minimum = core.ValueInfo.Minimum;
            var maximum = core.ValueInfo.Maximum;

            for (var seriesIndex = 0; seriesIndex < count; seriesIndex++)
            {
                var series = (StiClusteredColumnSeries)seriesArray[seriesIndex];
                var width = slot * series.Width;
                var columnWidth = IsStacked ? width : width / count;
                var ends = (series as IStiRangeSeries)?.ValuesEnd;

                for (var index = 0; index < series.Values.Length; index++)
                {
                    var nullable = series.Values[index];
                    if (nullable == null || nullable.Value == 0 && !series.ShowZeros && ends == null) continue;
                    var value = nullable.Value;

                    var argumentIndex = core.GetArgumentIndex(series, index);
                    var start = core.GetArgumentCoord(argumentIndex) - width / 2 + (IsStacked ? 0 : seriesIndex * columnWidth);

                    double from, to;
                    if (ends != null)
                    {
                        from = value;
                        to = index < ends.Length && ends[index] != null ? ends[index].Value : value;
                    }
                    else if (IsStacked)
                    {
                        var stack = value >= 0 ? stackPositive : stackNegative;
                        double sum;
                        stack.TryGetValue(index, out sum);
                        stack[index] = sum + value;
                        from = sum;
                        to = sum + value;
                        if (IsFullStacked)
                        {
                            double total;
                            (value >= 0 ? totalsPositive : totalsNegative).TryGetValue(index, out total);
                            total = Math.Abs(total);
                            from = total == 0 ? 0 : from / total * 100;
                            to = total == 0 ? 0 : to / total * 100;
                        }
                    }
                    else
                    {
                        from = Math.Max(minimum, Math.Min(maximum, 0));
                        to = value;
                    }

                    var a = core.GetValueCoord(Math.Max(minimum, Math.Min(maximum, from)));
                    var b = core.GetValueCoord(Math.Max(minimum, Math.Min(maximum, to)));
                    var columnRect = core.IsHorizontal
                        ? new RectangleF(Math.Min(a, b), start, Math.Abs(a - b), columnWidth)
                        : new RectangleF(start, Math.Min(a, b), columnWidth, Math.Abs(a - b));

                    var brush = value < 0 && series.AllowApplyBrushNegative ? series.BrushNegative : series.Core.GetElementBrush(index, series.Values.Length);
                    var elementBrush = series.ProcessSeriesBrushes(index, brush as StiBrush ?? new StiSolidBrush((Color)brush));
                    geom.ChildGeoms.Add(new StiColumnSeriesElementGeom(geom, value, index, series, columnRect, elementBrush));
                    RenderLabel(context, geom, series, index, value, columnRect);
                }
            }
        }
        #endregion

        public StiClusteredColumnSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
