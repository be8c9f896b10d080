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
    /// The stacked bar series.
    /// </summary>
    public class StiStackedBarSeries : StiStackedColumnSeries, IStiStackedBarSeries
    {
        public override Type GetDefaultAreaType()
        {
            return typeof(StiStackedBarArea);
        }
    }
}
