/*
 * Defines the range selector's series meter, a dimension meter that changes only the identity it
 * reports and its localized name, "Series". The three constructors pass their arguments unchanged
 * to the dimension meter base.
 */
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Components.RangeSelector
{
    public class StiSeriesRangeSelectorMeter : StiDimensionMeter, IStiSeriesMeter
    {
        #region IStiBindingMeter
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Series");
        #endregion

        #region IStiMeter.Properties

        /// <summary>
        /// The read-only initializer makes each instance report SeriesRangeSelectorMeter whichever
        /// constructor ran.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SeriesRangeSelectorMeter;
        #endregion

        #region Methods
        public StiSeriesRangeSelectorMeter()
        {
        }

        public StiSeriesRangeSelectorMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiSeriesRangeSelectorMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
