using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge.Collections;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The state indicator of a scale (round or straight): its value and the filters (ranges of values) that the gauge editor
    /// adds, lists and moves under it. Kept with the gauge; the engine does not draw it yet.
    /// </summary>
    public class StiStateIndicator : StiIndicatorBase
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiStateIndicator)base.Clone();
            obj.Value = this.Value?.Clone() as StiValueExpression;
            obj.Filters = new StiStateIndicatorFiltersCollection();
            foreach (StiStateIndicatorFilter filter in this.Filters)
                obj.Filters.Add((StiStateIndicatorFilter)filter.Clone());
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List)]
        public StiStateIndicatorFiltersCollection Filters { get; set; } = new StiStateIndicatorFiltersCollection();
        #endregion

        /// <summary>
        /// Nothing is drawn: the drawing of the state indicators is not written.
        /// </summary>
        public override void DrawElement(StiGaugeContextPainter context)
        {
        }
    }
}
