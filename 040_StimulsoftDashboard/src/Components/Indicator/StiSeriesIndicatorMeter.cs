/*
 * Declares the indicator's series meter, a dimension meter whose designer name is the localized
 * "Series" label and whose identifier is SeriesIndicatorMeter.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    public class StiSeriesIndicatorMeter : StiDimensionMeter, IStiSeriesMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Series");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.SeriesIndicatorMeter;
        #endregion

        #region StiSeriesIndicatorMeter
        /// <summary>
        /// All three constructors forward unchanged to the dimension meter base. Both overridden
        /// properties are hidden from the property grid, and LocalizedName is also excluded from
        /// Json.NET output.
        /// </summary>
        public StiSeriesIndicatorMeter()
        {
        }

        public StiSeriesIndicatorMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiSeriesIndicatorMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
