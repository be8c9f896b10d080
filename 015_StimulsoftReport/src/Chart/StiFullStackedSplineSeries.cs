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
    /// The full stacked spline series.
    /// </summary>
    public class StiFullStackedSplineSeries : StiFullStackedLineSeries, IStiStackedSplineSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.55f)]
        public float Tension { get; set; } = 0.55f;

        #endregion
    }
}
