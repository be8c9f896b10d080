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
    /// The line series: a line through its values.
    /// </summary>
    public class StiLineSeries : StiBaseLineSeries, IStiLineSeries
    {
    }
}
