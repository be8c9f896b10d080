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
    /// The area of the stacked columns.
    /// </summary>
    public class StiStackedColumnArea : StiClusteredColumnArea
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiStackedColumnArea)base.Clone();
            return obj;
        }
        #endregion

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiStackedColumnSeries);
        }
    }
}
