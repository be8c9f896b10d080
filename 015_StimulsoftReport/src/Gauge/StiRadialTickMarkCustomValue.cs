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
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiRadialTickMarkCustomValue)base.Clone();
            return obj;
        }
        #endregion

        public StiRadialTickMarkCustomValue()
        {
        }

        public StiRadialTickMarkCustomValue(float value)
        {
            this.Value = value;
        }
    }
}
