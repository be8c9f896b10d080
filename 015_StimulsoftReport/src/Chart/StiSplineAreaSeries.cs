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
    /// The spline area series: the room under its curve filled.
    /// </summary>
    public class StiSplineAreaSeries : StiAreaSeries, IStiSplineAreaSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.55f)]
        public float Tension { get; set; } = 0.55f;

        #endregion
    }
}
