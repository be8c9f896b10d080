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
    /// The full stacked bar series.
    /// </summary>
    public class StiFullStackedBarSeries : StiFullStackedColumnSeries, IStiStackedBarSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiFullStackedBarSeries)base.Clone();
            return obj;
        }
        #endregion

        public override Type GetDefaultAreaType()
        {
            return typeof(StiStackedBarArea);
        }
    }
}
