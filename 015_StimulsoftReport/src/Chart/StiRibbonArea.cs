using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The area of the ribbon chart: columns along the arguments with the axes, grid lines and interlacing of the
    /// column area. The engine has no ribbon series (columns joined by ribbons): a new series of the area is a
    /// clustered column series, drawn as on the column area.
    /// </summary>
    public class StiRibbonArea : StiAxisArea
    {
        public override Type GetDefaultSeriesType()
        {
            return typeof(StiClusteredColumnSeries);
        }
    }
}
