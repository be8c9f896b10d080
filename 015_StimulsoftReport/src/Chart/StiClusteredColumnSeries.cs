using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The column series: a column from zero to each value, the columns of several series side by side.
    /// </summary>
    public class StiClusteredColumnSeries : StiSeries, IStiClusteredColumnSeries, IStiAllowApplyBrush, IStiAllowApplyBorderColor
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiClusteredColumnSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BrushNegative = this.BrushNegative?.Clone() as StiBrush;
            obj.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0.9f)]
        public float Width { get; set; } = 0.9f;

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Gray;

        [StiSerializable]
        [DefaultValue(1)]
        public int BorderThickness { get; set; } = 1;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Gainsboro);

        [StiSerializable]
        public StiBrush BrushNegative { get; set; } = new StiSolidBrush(Color.Firebrick);

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowApplyBrushNegative { get; set; }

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

        [StiSerializable]
        public StiCornerRadius CornerRadius { get; set; } = new StiCornerRadius();

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiClusteredColumnArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiClusteredColumnSeriesCoreXF(series);
        }
    }
}
