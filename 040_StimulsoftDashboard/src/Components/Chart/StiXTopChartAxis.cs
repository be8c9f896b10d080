/*
 * Models a top X axis that reuses StiXChartAxis but is hidden by default and has no range or
 * start-from-zero setting of its own. Its JSON output drops the base Range entry and rewrites
 * Visible against a false default. Its ShouldSerialize overrides keep StartFromZero out of
 * serialized output, and keep Range out unless a range has been assigned.
 * StiXTopChartAxisConverter rebuilds it through the four-parameter constructor.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(Design.StiXTopChartAxisConverter))]
    public class StiXTopChartAxis : StiXChartAxis
    {
        #region Methods
        public override Newtonsoft.Json.Linq.JObject SaveToJsonObject(Stimulsoft.Base.StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // Visible is removed first, so the entry added next uses this axis's false default
            // rather than what the base wrote.
            jObject.RemoveProperty("Range");
            jObject.RemoveProperty("Visible");
            jObject.AddPropertyBool("Visible", Visible, false);

            return jObject;
        }
        #endregion

        #region Properties
        [DefaultValue(false)]
        public override bool Visible { get; set; }
        /// <summary>
        /// Serialized only when true, because false is this axis's default.
        /// </summary>
        protected override bool ShouldSerializeVisible()
        {
            return Visible;
        }

        [Stimulsoft.Base.Serializing.StiNonSerialized]
        [Browsable(false)]
        public override StiChartAxisRange Range { get; set; }
        /// <summary>
        /// Constructors set Range to null, so this is false unless a range is assigned later.
        /// </summary>
        protected override bool ShouldSerializeRange()
        {
            return Range != null;
        }

        [Stimulsoft.Base.Serializing.StiNonSerialized]
        [Browsable(false)]
        public override Stimulsoft.Base.StiAutoBool StartFromZero { get; set; }
        /// <summary>
        /// Always false, so start-from-zero is never written for the top axis.
        /// </summary>
        protected override bool ShouldSerializeStartFromZero()
        {
            return false;
        }
        #endregion

        #region Constructors
        public StiXTopChartAxis()
        {
            this.Range = null;
        }

        public StiXTopChartAxis(StiChartAxisLabels labels, StiXChartAxisTitle title, bool visible)
            : base(labels, title, visible)
        {
            this.Range = null;
        }

        /// <summary>
        /// Passes null as the range and Auto for start-from-zero to the base. The converter uses
        /// this constructor.
        /// </summary>
        public StiXTopChartAxis(StiChartAxisLabels labels, StiXChartAxisTitle title, bool visible, Stimulsoft.Base.StiAutoBool showEdgeValues)
            : base(labels, null, title, visible, Stimulsoft.Base.StiAutoBool.Auto, showEdgeValues)
        {
        }
        #endregion
    }
}
