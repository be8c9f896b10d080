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
    /// The doughnut series: the slices of a pie around a hole; several series make rings.
    /// </summary>
    public class StiDoughnutSeries : StiPieSeries, IStiDoughnutSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0.5f)]
        public float Width { get; set; } = 0.5f;

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiDoughnutArea);
        }
    }
}
