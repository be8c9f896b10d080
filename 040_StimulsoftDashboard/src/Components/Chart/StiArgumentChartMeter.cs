/*
 * Defines the chart dimension meter that plays the argument role. It reports a localized
 * "Argument" display name and a fixed ident, and passes its constructor arguments straight to
 * StiDimensionMeter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiArgumentChartMeter : StiDimensionMeter, IStiArgumentMeter
    {
        #region Properties

        /// <summary>
        /// Hidden from property grids and skipped by JSON serialization; the text is looked up in
        /// the PropertyMain localization category on every read.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Argument");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ArgumentChartMeter;

        #endregion

        #region Constructors

        public StiArgumentChartMeter()
        {
        }

        public StiArgumentChartMeter(string expression, string label)
            :base(expression, label)
        {
        }

        public StiArgumentChartMeter(string key, string expression, string label)
            :base(key, expression, label)
        {
        }

        #endregion
    }
}
