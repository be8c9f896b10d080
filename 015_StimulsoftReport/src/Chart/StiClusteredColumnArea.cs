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
    /// The area of the column, line, area, range, scatter and financial series: the values go up.
    /// </summary>
    public class StiClusteredColumnArea : StiAxisArea, IStiClusteredColumnArea
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool SideBySide { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool RoundValues { get; set; }

        #endregion

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiClusteredColumnSeries);
        }
    }
}
