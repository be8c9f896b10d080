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
    /// A condition of the values of a series: a value that meets it is drawn in its color.
    /// </summary>
    public class StiChartCondition : StiChartFilter, IStiChartCondition
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiChartCondition)base.Clone();
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color Color { get; set; } = Color.Red;

        #endregion
    }
}
