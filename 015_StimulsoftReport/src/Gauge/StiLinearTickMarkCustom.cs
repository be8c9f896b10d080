using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Gauge.Collections;
using Stimulsoft.Report.Gauge.Primitives;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a straight scale: tick marks at its own values (those of its list, else its one value).
    /// </summary>
    public class StiLinearTickMarkCustom : StiTickMarkBase, IStiTickCustom
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        [StiSerializable]
        [DefaultValue(0f)]
        public float ValueObj { get; set; }

        [StiSerializable(StiSerializationVisibility.List)]
        public StiCustomValuesCollection Values { get; set; } = new StiCustomValuesCollection();

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            var values = Values.Count > 0 ? Values.Cast<StiCustomValueBase>().Select(v => v.Value) : new[] { ValueObj };
            return values.Select(v => new KeyValuePair<float, string>(v, null)).ToList();
        }

        public override object Clone()
        {
            var tick = (StiLinearTickMarkCustom)base.Clone();
            tick.Values = new StiCustomValuesCollection();
            foreach (StiCustomValueBase value in Values)
                tick.Values.Add((StiCustomValueBase)value.Clone());
            return tick;
        }
    }
}
