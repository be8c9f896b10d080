using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The full stacked line series: the sums in percent.
    /// </summary>
    public class StiFullStackedLineSeries : StiStackedLineSeries
    {
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiFullStackedLineSeriesCoreXF(series);
        }
    }
}
