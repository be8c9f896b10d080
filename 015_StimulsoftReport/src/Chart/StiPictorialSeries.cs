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
    /// The pictorial series: its values as columns of its icon's color.
    /// </summary>
    public class StiPictorialSeries : StiClusteredColumnSeries, IStiPictorialSeries
    {
    }
}
