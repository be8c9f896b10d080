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
    /// Base of the axes of an area: its line, its ticks and labels at the steps of its range, its title.
    /// </summary>
    public abstract class StiAxis : IStiAxis
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiAxis)MemberwiseClone();
            obj.Labels = this.Labels?.Clone() as IStiAxisLabels;
            obj.Ticks = this.Ticks?.Clone() as IStiAxisTicks;
            obj.Title = this.Title?.Clone() as IStiAxisTitle;
            obj.Range = this.Range?.Clone() as IStiAxisRange;
            obj.Interaction = this.Interaction?.Clone() as IStiAxisInteraction;
            obj.Info = new StiAxisInfoXF();
            return obj;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Stimulsoft.Report.Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Stimulsoft.Report.Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisLabels Labels { get; set; } = new StiAxisLabels();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisTicks Ticks { get; set; } = new StiAxisTicks();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisTitle Title { get; set; } = new StiAxisTitle();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisRange Range { get; set; } = new StiAxisRange();

        /// <summary>Gets or sets how the axis responds in the viewer (its scroll bar, range scrolling).</summary>
        [StiSerializable]
        public IStiAxisInteraction Interaction { get; set; } = new StiAxisInteraction();

        /// <summary>Gets or sets whether the axis' scale is logarithmic.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool LogarithmicScale { get; set; }

        [StiSerializable]
        public Color LineColor { get; set; } = Color.FromArgb(140, 140, 140);

        [StiSerializable]
        [DefaultValue(1f)]
        public float LineWidth { get; set; } = 1f;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Always written: the top and right axes of an area start hidden, the others shown.
        /// </summary>
        [StiSerializable]
        public virtual bool Visible { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool StartFromZero { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiArrowStyle.None)]
        public StiArrowStyle ArrowStyle { get; set; } = StiArrowStyle.None;

        [Browsable(false)]
        public IStiAxisArea Area { get; set; }

        [Browsable(false)]
        public StiAxisInfoXF Info { get; set; } = new StiAxisInfoXF();

        #endregion
    }
}
