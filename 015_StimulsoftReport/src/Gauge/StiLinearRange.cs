using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A range of a straight scale.
    /// </summary>
    public class StiLinearRange : StiRangeBase
    {
    }
}
