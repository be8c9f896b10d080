/*
 * Models a right-hand Y axis that reuses StiYChartAxis but is hidden by default, has no range of
 * its own, and starts with right-axis labels. Its JSON output drops the base Range entry and
 * rewrites Visible against a false default. StiYRightChartAxisConverter is named as its grid
 * converter.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(Design.StiYRightChartAxisConverter))]
    public class StiYRightChartAxis : StiYChartAxis
    {
        #region Methods
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.RemoveProperty("Range");
            // Visible is removed before being re-added, so the stored default is false rather than
            // the base axis's.
            jObject.RemoveProperty("Visible");
            jObject.AddPropertyBool("Visible", Visible, false);

            return jObject;
        }
        #endregion

        #region Properties
        [DefaultValue(false)]
        public override bool Visible { get; set; }
        protected override bool ShouldSerializeVisible()
        {
            // Written only when true, since false is this axis's default.
            return Visible;
        }

        [Stimulsoft.Base.Serializing.StiNonSerialized]
        [Browsable(false)]
        public override StiChartAxisRange Range { get; set; }
        protected override bool ShouldSerializeRange()
        {
            // True only when a range has been assigned. Both parameterized constructors leave it
            // null.
            return Range != null;
        }

        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializationVisibility.Class)]
        [Stimulsoft.Base.Localization.StiOrder(1)]
        public override StiChartAxisLabels Labels { get; set; } = new StiChartYRightAxisLabels();
        protected override bool ShouldSerializeLabels()
        {
            // A null Labels also counts as a change from the default.
            return Labels == null || !Labels.IsDefault;
        }
        #endregion

        #region Constructors
        public StiYRightChartAxis()
        {
        }

        /// <summary>
        /// StartFromZero keeps StiYChartAxis's default of true, and Range is cleared after the base
        /// call.
        /// </summary>
        public StiYRightChartAxis(StiChartAxisLabels labels, StiYChartAxisTitle title, bool visible)
            : base(labels, title, visible)
        {
            this.Range = null;
        }

        /// <summary>
        /// Passes null as the range and forwards startFromZero to StiYChartAxis.
        /// </summary>
        public StiYRightChartAxis(StiChartAxisLabels labels, StiYChartAxisTitle title, bool visible, bool startFromZero)
            : base(labels, null, title, visible, startFromZero)
        {
        }
        #endregion
    }
}
