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
    /// The area of the bar series: the arguments go down, the values to the right.
    /// </summary>
    public class StiClusteredBarArea : StiClusteredColumnArea
    {
        public override bool IsHorizontal => true;

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiClusteredBarSeries);
        }
    }
}
