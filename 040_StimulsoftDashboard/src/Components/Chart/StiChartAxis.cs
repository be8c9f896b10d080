/*
 * Provides the shared base for chart axes: label settings, range settings and a visibility flag.
 * It supports JSON round-tripping, cloning and a default check built from those three. Members are
 * virtual so derived axis types can extend each step. Saving omits a null Labels or Range, loading
 * fills the existing sub-objects in place, and the axis counts as default only when both
 * sub-objects are default and the axis is visible.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Drawing;
using System;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public abstract class StiChartAxis : IStiDefault, IStiJsonReportObject, ICloneable
    {
        #region ICloneable
        public virtual object Clone()
        {
            // Starts from a shallow copy, then clones Labels and Range separately. The
            // null-conditional calls keep a null sub-object null in the copy.
            var chartAxis = this.MemberwiseClone() as StiChartAxis;
            chartAxis.Labels = this.Labels?.Clone() as StiChartAxisLabels;
            chartAxis.Range = this.Range?.Clone() as StiChartAxisRange;

            return chartAxis;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            if (this.Labels != null)
                jObject.AddPropertyJObject("Labels", this.Labels.SaveToJsonObject(mode));

            if (this.Range != null)
                jObject.AddPropertyJObject("Range", this.Range.SaveToJsonObject(mode));

            jObject.AddPropertyBool("Visible", this.Visible, true);

            return jObject;
        }
        /// <summary>
        /// Unlike saving, loading writes into the current Labels and Range instances, so they must
        /// exist when those keys are present. Other keys are ignored.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Labels":
                        this.Labels.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Range":
                        this.Range.LoadFromJsonObject((JObject)property.Value);
                        break;
                    case "Visible":
                        this.Visible = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                }
            }
        }
        #endregion

        #region Shoulds
        /// <summary>
        /// A null Range is treated as non-default and is therefore always serialized.
        /// </summary>
        protected virtual bool ShouldSerializeRange()
        {
            return this.Range == null || !this.Range.IsDefault;
        }

        protected virtual bool ShouldSerializeLabels()
        {
            return this.Labels == null || !this.Labels.IsDefault;
        }

        /// <summary>
        /// Only false is worth serializing, since true is the default. IsDefault reuses this check.
        /// </summary>
        protected virtual bool ShouldSerializeVisible()
        {
            return this.Visible == false;
        }
        #endregion

        #region IStiDefault
        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeLabels() &&
            !ShouldSerializeRange() &&
            !ShouldSerializeVisible();
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiUniversalConverter))]
        [StiOrder((int)Order.Range)]
        public virtual StiChartAxisRange Range { get; set; } = new StiChartAxisRange();

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiOrder((int)Order.Labels)]
        public virtual StiChartAxisLabels Labels { get; set; } = new StiChartAxisLabels();

        [StiSerializable]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiOrder((int)Order.Visible)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets visibility of axis.")]
        public virtual bool Visible { get; set; } = true;
        #endregion

        #region Order
        /// <summary>
        /// These values drive the StiOrder attributes on this class, giving Labels, Range and
        /// Visible ascending positions in the designer.
        /// </summary>
        public enum Order
        {
            Labels = 1,
            Range = 2,
            ShowEdgeValues = 3,
            StartFromZero = 4,
            Title = 5,
            Visible = 6
        }
        #endregion

        public StiChartAxis()
        {
        }

        /// <summary>
        /// Property initializers run before any constructor body, so a value not passed here keeps
        /// its default: a new StiChartAxisRange and Visible set to true.
        /// </summary>
        public StiChartAxis(StiChartAxisLabels labels)
        {
            // These properties are virtual, so an override in a derived axis runs here before the
            // derived constructor body does.
            this.Labels = labels;
        }

        public StiChartAxis(StiChartAxisLabels labels, bool visible)
        {
            this.Labels = labels;
            this.Visible = visible;
        }

        public StiChartAxis(StiChartAxisLabels labels, StiChartAxisRange range, bool visible)
        {
            this.Labels = labels;
            this.Range = range;
            this.Visible = visible;
        }
    }
}
