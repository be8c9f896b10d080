using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Gauge.Collections;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the range lists: bands along the scale at the ranges of values of the list, beside the band of the scale as Placement says, Offset further.
    /// </summary>
    public abstract class StiScaleRangeList : StiGaugeElement
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiScaleRangeList)base.Clone();
            obj.Ranges = new StiRangeCollection { RangeList = obj };
            foreach (StiRangeBase range in this.Ranges) obj.Ranges.Add((StiRangeBase)range.Clone());
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        public float Offset { get; set; }

        [StiSerializable]
        [DefaultValue(StiPlacement.Outside)]
        public StiPlacement Placement { get; set; } = StiPlacement.Outside;

        #endregion

        private StiRangeCollection ranges;
        [StiSerializable(StiSerializationVisibility.List)]
        public StiRangeCollection Ranges
        {
            get
            {
                return ranges;
            }
            set
            {
                ranges = value ?? new StiRangeCollection();
                ranges.RangeList = this;
                foreach (StiRangeBase range in ranges)
                    range.RangeList = this;
            }
        }

        protected StiScaleRangeList()
        {
            this.Ranges = new StiRangeCollection();
        }
    }
}
