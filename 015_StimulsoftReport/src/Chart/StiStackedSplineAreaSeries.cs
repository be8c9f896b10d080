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
    /// The stacked spline area series.
    /// </summary>
    public class StiStackedSplineAreaSeries : StiStackedAreaSeries, IStiStackedSplineAreaSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.55f)]
        public float Tension { get; set; } = 0.55f;

        #endregion
    }
}
