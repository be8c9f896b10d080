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
    /// The stacked column series: the columns of the series of an argument on one another.
    /// </summary>
    public class StiStackedColumnSeries : StiClusteredColumnSeries, IStiStackedColumnSeries
    {
        public override Type GetDefaultAreaType()
        {
            return typeof(StiStackedColumnArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiStackedColumnSeriesCoreXF(series);
        }
    }
}
