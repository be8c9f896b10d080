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
    /// The pie series: a slice for each value, its angle its share of the sum.
    /// </summary>
    public class StiPieSeries : StiSeries, IStiPieSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiPieSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        public float StartAngle { get; set; }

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
        [DefaultValue(true)]
        public bool Lighting { get; set; } = true;

        [StiSerializable]
        [DefaultValue(0f)]
        public float Diameter { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float Distance { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowZeros { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? Icon { get; set; }

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiPieArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiPieSeriesCoreXF(series);
        }
    }
}
