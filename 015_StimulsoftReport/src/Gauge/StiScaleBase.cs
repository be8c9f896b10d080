using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Gauge.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the scales of a gauge: the range of values from Minimum to Maximum, drawn as a band from StartWidth to EndWidth, with its elements.
    /// </summary>
    public abstract class StiScaleBase : StiElementBase, ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiScaleBase)MemberwiseClone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
            obj.Items = new StiGaugeElementCollection { Scale = obj };
            foreach (StiGaugeElement item in this.Items) obj.Items.Add((StiGaugeElement)item.Clone());
            return obj;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiGauge Gauge { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float Minimum { get; set; }

        [StiSerializable]
        [DefaultValue(100f)]
        public float Maximum { get; set; } = 100f;

        [StiSerializable]
        [DefaultValue(10f)]
        public float MajorInterval { get; set; } = 10f;

        [StiSerializable]
        [DefaultValue(2f)]
        public float MinorInterval { get; set; } = 2f;

        [StiSerializable]
        [DefaultValue(false)]
        public bool IsReversed { get; set; }

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float StartWidth { get; set; } = 0.1f;

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float EndWidth { get; set; } = 0.1f;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(234, 234, 234));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiSolidBrush(Color.FromArgb(140, 140, 140));

        [StiSerializable]
        [DefaultValue(1f)]
        public float BorderWidth { get; set; } = 1f;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        #endregion

        private StiGaugeElementCollection items;
        [StiSerializable(StiSerializationVisibility.List)]
        public StiGaugeElementCollection Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value ?? new StiGaugeElementCollection();
                items.Scale = this;
                foreach (StiGaugeElement item in items)
                    item.Scale = this;
            }
        }

        /// <summary>
        /// Whether the range of the scale is nothing (Maximum not above Minimum).
        /// </summary>
        protected float Range => Maximum > Minimum ? Maximum - Minimum : 1f;

        /// <summary>
        /// The share of the range (0 at Minimum, 1 at Maximum; the other way when reversed) of a value, kept in the range.
        /// </summary>
        public float GetShare(float value)
        {
            var share = Math.Max(0f, Math.Min(1f, (value - Minimum) / Range));
            return IsReversed ? 1 - share : share;
        }

        /// <summary>
        /// The values at each step of the interval from Minimum to Maximum.
        /// </summary>
        public List<float> GetValues(float interval)
        {
            var values = new List<float>();
            if (interval <= 0) return values;
            var count = (int)Math.Floor((Maximum - Minimum) / interval + 1e-4);
            for (var index = 0; index <= count; index++)
                values.Add(Minimum + index * interval);
            return values;
        }

        /// <summary>
        /// Records the drawing of the scale's band, then of its elements.
        /// </summary>
        public void DrawElement(StiGaugeContextPainter context)
        {
            DrawScale(context);
            foreach (StiGaugeElement item in Items)
                item.DrawElement(context);
        }

        protected abstract void DrawScale(StiGaugeContextPainter context);

        protected StiScaleBase()
        {
            this.Items = new StiGaugeElementCollection();
        }
    }
}
