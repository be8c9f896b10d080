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
    /// Base of the stacked line and area series: each drawn on the sum of the series before it.
    /// </summary>
    public abstract class StiStackedBaseLineSeries : StiBaseLineSeries, IStiStackedBaseLineSeries
    {
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiStackedLineSeriesCoreXF(series);
        }
    }
}
