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
    /// The gantt series: a bar from each start value to its end value, the arguments down the area.
    /// </summary>
    public class StiGanttSeries : StiRangeBarSeries
    {
        public override Type GetDefaultAreaType()
        {
            return typeof(StiClusteredBarArea);
        }
    }
}
