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
    /// The funnel series whose slices are as high as their values.
    /// </summary>
    public class StiFunnelWeightedSlicesSeries : StiFunnelSeries
    {
    }
}
