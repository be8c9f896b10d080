using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Gauge.Collections;
using Stimulsoft.Report.Gauge.Primitives;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a round scale: labels at its own values with their texts (those of its list, else its one value with TextObj).
    /// </summary>
    public class StiRadialTickLabelCustom : StiTickLabelBase, IStiTickCustom
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        [StiSerializable]
        [DefaultValue(0f)]
        public float ValueObj { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string TextObj { get; set; }

        [StiSerializable(StiSerializationVisibility.List)]
        public StiCustomValuesCollection Values { get; set; } = new StiCustomValuesCollection();

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            if (Values.Count == 0)
                return new List<KeyValuePair<float, string>> { new KeyValuePair<float, string>(ValueObj, TextObj ?? Format(ValueObj, TextFormat)) };

            return Values.Cast<StiCustomValueBase>()
                .Select(v => new KeyValuePair<float, string>(v.Value, (v as StiRadialTickLabelCustomValue)?.Text ?? Format(v.Value, TextFormat))).ToList();
        }

        public override object Clone()
        {
            var label = (StiRadialTickLabelCustom)base.Clone();
            label.Values = new StiCustomValuesCollection();
            foreach (StiCustomValueBase value in Values)
                label.Values.Add((StiCustomValueBase)value.Clone());
            return label;
        }
    }
}
