using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of the box and whisker chart, with the axes, grid lines and interlacing of the column area. The engine
    /// has no box and whisker series (the quartiles of each argument's values): a new series of the area is a
    /// clustered column series, drawn as on the column area.
    /// </summary>
    public class StiBoxAndWhiskerArea : StiAxisArea
    {
        public override Type GetDefaultSeriesType()
        {
            return typeof(StiClusteredColumnSeries);
        }
    }
}
