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
    /// Base of the elements of a scale of a gauge (ticks, labels, needles, bars, markers, ranges): each draws itself at the values of its scale.
    /// </summary>
    public abstract class StiGaugeElement : StiElementBase, ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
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
        public StiScaleBase Scale { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        /// <summary>
        /// The kind of scale the element is made for.
        /// </summary>
        [Browsable(false)]
        public virtual StiGaugeElemenType ElementType => StiGaugeElemenType.All;

        #endregion

        /// <summary>
        /// Records the drawing of the element in the context painter.
        /// </summary>
        public abstract void DrawElement(StiGaugeContextPainter context);

        /// <summary>
        /// The name of the element kind shown to the user.
        /// </summary>
        public virtual string LocalizedName => GetType().Name.Substring(3);
    }
}
