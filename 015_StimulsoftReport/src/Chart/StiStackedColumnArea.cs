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
    /// The area of the stacked columns.
    /// </summary>
    public class StiStackedColumnArea : StiClusteredColumnArea
    {
        public override Type GetDefaultSeriesType()
        {
            return typeof(StiStackedColumnSeries);
        }
    }
}
