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
    /// The bubble series: a circle at each point as big as its weight.
    /// </summary>
    public class StiBubbleSeries : StiScatterSeries, IStiBubbleSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiBubbleSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.Weights = (double[])this.Weights?.Clone();
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double[] Weights { get; set; } = new double[0];

        [StiSerializable]
        [DefaultValue("")]
        public string WeightDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Gray;

        [StiSerializable]
        [DefaultValue(1)]
        public int BorderThickness { get; set; } = 1;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Gainsboro);

        [StiSerializable]
        [DefaultValue(1f)]
        public float BubbleScale { get; set; } = 1f;

        #endregion
    }
}
