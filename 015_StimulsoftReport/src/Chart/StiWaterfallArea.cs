using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of the waterfall chart: columns along the arguments, the values going up, with the axes, grid lines
    /// and interlacing of the column area (no top or right axis in the editors). The engine has no waterfall series
    /// (a clustered column series with a connector line and a total, IStiWaterfallSeries): a new series of the area
    /// is a clustered column series, drawn as on the column area.
    /// </summary>
    public class StiWaterfallArea : StiAxisArea
    {
        public override Type GetDefaultSeriesType()
        {
            return typeof(StiClusteredColumnSeries);
        }
    }
}
