using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge.Collections;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the bars: the band of the scale filled from its Minimum (or from zero when it lies in the range) to the value, the rest with the empty brush.
    /// </summary>
    public abstract class StiBarBase : StiIndicatorBase
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiBarBase)base.Clone();
            obj.Value = this.Value?.Clone() as StiValueExpression;
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
            obj.EmptyBrush = this.EmptyBrush?.Clone() as StiBrush;
            obj.RangeList = new StiIndicatorRangeInfoCollection();
            foreach (StiIndicatorRangeInfo info in this.RangeList)
                obj.RangeList.Add((StiIndicatorRangeInfo)info.Clone());
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0.1f)]
        public float StartWidth { get; set; } = 0.1f;

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float EndWidth { get; set; } = 0.1f;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(35, 154, 218));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(0f)]
        public float BorderWidth { get; set; }

        [StiSerializable]
        public StiBrush EmptyBrush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(0f)]
        public float Offset { get; set; }

        [StiSerializable]
        [DefaultValue(StiPlacement.Overlay)]
        public StiPlacement Placement { get; set; } = StiPlacement.Overlay;

        /// <summary>
        /// The range list of the bar (kept with it, not drawn).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiIndicatorRangeInfoCollection RangeList { get; set; } = new StiIndicatorRangeInfoCollection();

        #endregion

        /// <summary>
        /// The value the bar starts from: zero when it lies in the range of the scale, else Minimum.
        /// </summary>
        protected float GetStartValue()
        {
            return Scale.Minimum < 0 && Scale.Maximum > 0 ? 0 : Scale.Minimum;
        }
    }
}
