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
    /// The pareto series: its columns from the greatest down and the line of their running share of the sum.
    /// </summary>
    public class StiParetoSeries : StiClusteredColumnSeries, IStiParetoSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiParetoSeries)base.Clone();
            obj.Marker = this.Marker?.Clone() as IStiMarker;
            obj.LineMarker = this.LineMarker?.Clone() as IStiLineMarker;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiMarker Marker { get; set; } = new StiMarker();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiLineMarker LineMarker { get; set; } = new StiLineMarker();

        [StiSerializable]
        [DefaultValue(true)]
        public bool Lighting { get; set; } = true;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;

        [StiSerializable]
        [DefaultValue(2f)]
        public float LineWidth { get; set; } = 2f;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyLineColor { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowNulls { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiShowEmptyCellsAs.Gap)]
        public StiShowEmptyCellsAs ShowNullsAs { get; set; } = StiShowEmptyCellsAs.Gap;

        [StiSerializable]
        [DefaultValue(StiShowEmptyCellsAs.Zero)]
        public StiShowEmptyCellsAs ShowZerosAs { get; set; } = StiShowEmptyCellsAs.Zero;

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowApplyColorNegative { get; set; }

        [StiSerializable]
        public Color LineColorNegative { get; set; } = Color.Firebrick;

        #endregion
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiParetoSeriesCoreXF(series);
        }
    }
}
