using System;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the scatter and bubble series: their arguments are numbers placed along the axis; a bubble is as
    /// big as its weight (the greatest weight a quarter of the plot's height).
    /// </summary>
    public class StiScatterSeriesCoreXF : StiLineSeriesCoreXF
    {
        public override bool IsNumericArguments => true;

        protected override PointF? GetPoint(StiAxisAreaCoreXF core, StiSeries series, int index, double value)
        {
            var argument = StiSeries.ToValue(index < series.Arguments.Length ? series.Arguments[index] : index + 1);
            if (argument == null) return null;
            return new PointF(core.GetNumericArgumentCoord(argument.Value), core.GetValueCoord(value));
        }

        protected override float GetMarkerSize(StiBaseLineSeries series, int index)
        {
            if (!(series is StiBubbleSeries bubble) || bubble.Weights.Length == 0)
                return base.GetMarkerSize(series, index);

            var max = bubble.Weights.Max(w => Math.Abs(w));
            var weight = index < bubble.Weights.Length ? Math.Abs(bubble.Weights[index]) : 0;
            var core = (StiAxisAreaCoreXF)series.Chart.Area.Core;
            return max == 0 ? 0 : (float)(weight / max) * core.PlotRect.Height / 4 * bubble.BubbleScale;
        }

        public StiScatterSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
