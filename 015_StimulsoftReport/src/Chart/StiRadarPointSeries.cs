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
    /// The radar point series: a marker at each point.
    /// </summary>
    public class StiRadarPointSeries : StiRadarSeries
    {
        public override Type GetDefaultAreaType()
        {
            return typeof(StiRadarPointArea);
        }
    }
}
