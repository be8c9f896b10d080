using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The funnel series: its values from the greatest down, each a slice of a funnel as wide as its value.
    /// </summary>
    public class StiFunnelSeries : StiSeries, IStiFunnelSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiFunnelSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Gray;

        [StiSerializable]
        [DefaultValue(1)]
        public int BorderThickness { get; set; } = 1;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Gainsboro);

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyBrush { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyBorderColor { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowZeros { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? Icon { get; set; }

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiFunnelArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiFunnelSeriesCoreXF(series);
        }
    }
}
