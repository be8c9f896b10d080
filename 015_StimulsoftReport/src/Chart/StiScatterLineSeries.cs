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
    /// The scatter series with its points joined by lines.
    /// </summary>
    public class StiScatterLineSeries : StiScatterSeries, IStiScatterLineSeries
    {
    }
}
