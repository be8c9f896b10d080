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
    /// A value of a custom tick mark of a round scale.
    /// </summary>
    public class StiRadialTickMarkCustomValue : StiCustomValueBase
    {
        public StiRadialTickMarkCustomValue()
        {
        }

        public StiRadialTickMarkCustomValue(float value)
        {
            this.Value = value;
        }
    }
}
