using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the ranges of a range list: a band from StartValue to EndValue, StartWidth wide at its start and EndWidth at its end (shares of the scale's size).
    /// </summary>
    public abstract class StiRangeBase : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiRangeBase)MemberwiseClone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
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
        public StiScaleRangeList RangeList { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float StartValue { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float EndValue { get; set; }

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float StartWidth { get; set; } = 0.1f;

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float EndWidth { get; set; } = 0.1f;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(143, 189, 65));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(0f)]
        public float BorderWidth { get; set; }

        #endregion
        public virtual string LocalizedName => GetType().Name.Substring(3);
    }
}
