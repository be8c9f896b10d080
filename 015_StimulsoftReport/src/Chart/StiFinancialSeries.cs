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
    /// Base of the financial series: for each argument its open, close, high and low values.
    /// </summary>
    public abstract class StiFinancialSeries : StiSeries, IStiFinancialSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiFinancialSeries)base.Clone();
            obj.ValuesOpen = (double?[])this.ValuesOpen?.Clone();
            obj.ValuesClose = (double?[])this.ValuesClose?.Clone();
            obj.ValuesHigh = (double?[])this.ValuesHigh?.Clone();
            obj.ValuesLow = (double?[])this.ValuesLow?.Clone();
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double?[] ValuesOpen { get; set; } = new double?[0];

        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double?[] ValuesClose { get; set; } = new double?[0];

        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double?[] ValuesHigh { get; set; } = new double?[0];

        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double?[] ValuesLow { get; set; } = new double?[0];

        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumnOpen { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumnClose { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumnHigh { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumnLow { get; set; } = string.Empty;

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiClusteredColumnArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiFinancialSeriesCoreXF(series);
        }
    }
}
