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
    /// The area of the stacked bars.
    /// </summary>
    public class StiStackedBarArea : StiClusteredBarArea
    {
        public override Type GetDefaultSeriesType()
        {
            return typeof(StiStackedBarSeries);
        }
    }
}
