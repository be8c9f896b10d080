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
    /// The full stacked column series: the stacks in percent of their sum.
    /// </summary>
    public class StiFullStackedColumnSeries : StiStackedColumnSeries
    {
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiFullStackedColumnSeriesCoreXF(series);
        }
    }
}
