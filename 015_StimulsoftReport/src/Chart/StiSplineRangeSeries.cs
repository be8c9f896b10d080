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
    /// The range series with smooth curves.
    /// </summary>
    public class StiSplineRangeSeries : StiRangeSeries, IStiSplineRangeSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.55f)]
        public float Tension { get; set; } = 0.55f;

        #endregion
    }
}
