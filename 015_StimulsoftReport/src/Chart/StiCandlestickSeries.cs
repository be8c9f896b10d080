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
    /// The candlestick series: a body from the open to the close value (hollow when it rises) on a line from the low to the high value.
    /// </summary>
    public class StiCandlestickSeries : StiFinancialSeries, IStiCandlestickSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiCandlestickSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BrushNegative = this.BrushNegative?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Black;

        [StiSerializable]
        public Color BorderColorNegative { get; set; } = Color.Firebrick;

        [StiSerializable]
        [DefaultValue(1f)]
        public float BorderWidth { get; set; } = 1f;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public StiBrush BrushNegative { get; set; } = new StiSolidBrush(Color.Firebrick);

        #endregion
    }
}
