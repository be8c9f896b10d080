/*
 * Defines the range selector's value meter, a dimension meter that changes only the identity it
 * reports and its localized name, "Value". The three constructors pass their arguments unchanged
 * to the dimension meter base.
 */
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Components.RangeSelector
{
    public class StiValueRangeSelectorMeter : StiDimensionMeter, IStiValueMeter
    {
        #region IStiBindingMeter
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");
        #endregion

        #region IStiMeter.Properties

        /// <summary>
        /// The read-only initializer makes each instance report ValueRangeSelectorMeter whichever
        /// constructor ran.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueRangeSelectorMeter;
        #endregion

        #region Methods
        public StiValueRangeSelectorMeter()
        {
        }

        public StiValueRangeSelectorMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiValueRangeSelectorMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
