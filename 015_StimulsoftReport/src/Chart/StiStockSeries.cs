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
    /// The stock series: a line from the low to the high value with ticks at the open (left) and close (right) values.
    /// </summary>
    public class StiStockSeries : StiFinancialSeries, IStiStockSeries
    {
        #region Properties
        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        [DefaultValue(1f)]
        public float LineWidth { get; set; } = 1f;

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowApplyColorNegative { get; set; }

        [StiSerializable]
        public Color LineColorNegative { get; set; } = Color.Firebrick;

        #endregion
    }
}
