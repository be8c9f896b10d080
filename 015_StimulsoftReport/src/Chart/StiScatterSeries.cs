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
    /// The scatter series: a marker at each point, its argument a number along the axis.
    /// </summary>
    public class StiScatterSeries : StiBaseLineSeries, IStiScatterSeries
    {
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiScatterSeriesCoreXF(series);
        }
    }
}
