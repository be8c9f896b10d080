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
    /// The radar line series: its points joined around the middle.
    /// </summary>
    public class StiRadarLineSeries : StiRadarSeries, IStiRadarLineSeries
    {
        #region Properties
        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Lighting { get; set; } = true;

        [StiSerializable]
        [DefaultValue(2f)]
        public float LineWidth { get; set; } = 2f;

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiRadarLineArea);
        }
    }
}
