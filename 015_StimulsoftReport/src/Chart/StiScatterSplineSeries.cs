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
    /// The scatter series with its points joined by a smooth curve.
    /// </summary>
    public class StiScatterSplineSeries : StiScatterLineSeries, IStiScatterSplineSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.55f)]
        public float Tension { get; set; } = 0.55f;

        #endregion
    }
}
