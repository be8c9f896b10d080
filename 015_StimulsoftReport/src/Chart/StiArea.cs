using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the areas of a chart, where its series are drawn; its core lays it out.
    /// </summary>
    public abstract class StiArea : Stimulsoft.Base.Services.StiService, IStiArea
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiArea)MemberwiseClone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.Core = obj.CreateCore();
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
        [Browsable(false)]
        public IStiChart Chart { get; set; }

        [Browsable(false)]
        public StiAreaCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool ColorEach { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowShadow { get; set; } = true;

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.FromArgb(171, 172, 173);

        [StiSerializable]
        [DefaultValue(1f)]
        public float BorderThickness { get; set; } = 1f;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        #endregion

        /// <summary>
        /// Makes the core that lays out this kind of area.
        /// </summary>
        protected abstract StiAreaCoreXF CreateCore();

        /// <summary>
        /// The series type that a new series of this area takes.
        /// </summary>
        public abstract Type GetDefaultSeriesType();

        /// <summary>
        /// The series types that this area draws: the series of the engine whose area is of this area's type
        /// (the series editors offer only them).
        /// </summary>
        public virtual Type[] GetSeriesTypes()
        {
            return typeof(StiSeries).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(StiSeries)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Where(t => ((StiSeries)Activator.CreateInstance(t)).GetDefaultAreaType() == GetType())
                .ToArray();
        }

        /// <summary>
        /// The series labels type that the chart takes with this area.
        /// </summary>
        public virtual Type GetDefaultSeriesLabelsType()
        {
            return typeof(StiCenterAxisLabels);
        }

        /// <summary>
        /// The labels of the area's kind fit it (those of the family of its default labels: axis, pie or funnel
        /// labels), and the labels that show nothing.
        /// </summary>
        public virtual bool CheckInLabelsTypes(Type type)
        {
            if (type == null) return false;
            if (typeof(StiNoneLabels).IsAssignableFrom(type)) return true;

            var family = GetDefaultSeriesLabelsType();
            while (family.BaseType != null && family.BaseType != typeof(StiSeriesLabels))
                family = family.BaseType;

            return family.IsAssignableFrom(type);
        }

        /// <summary>
        /// Gives the area the colors of the chart style.
        /// </summary>
        public virtual void ApplyStyle(IStiChartStyle style)
        {
            if (style == null || !AllowApplyStyle) return;
            Brush = style.Core.ChartAreaBrush;
            BorderColor = style.Core.ChartAreaBorderColor;
        }

        public StiArea()
        {
            this.Core = CreateCore();
        }
    }
}
