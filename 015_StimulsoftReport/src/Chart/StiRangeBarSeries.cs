using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The range bar series: a column from each value to its end value.
    /// </summary>
    public class StiRangeBarSeries : StiClusteredColumnSeries, IStiRangeSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiRangeBarSeries)base.Clone();
            obj.ListOfValuesEnd = this.ListOfValuesEnd?.Clone() as StiListOfValuesEndExpression;
            obj.ValueEnd = this.ValueEnd?.Clone() as StiValueExpression;
            obj.ValuesEnd = (double?[])this.ValuesEnd?.Clone();
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double?[] ValuesEnd { get; set; } = new double?[0];

        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumnEnd { get; set; } = string.Empty;

        [StiSerializable]
        public StiListOfValuesEndExpression ListOfValuesEnd { get; set; } = new StiListOfValuesEndExpression();

        [StiSerializable]
        public StiValueExpression ValueEnd { get; set; } = new StiValueExpression();

        #endregion
    }
}
