using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Gauge series field. It is a dimension and not a measure, unlike the other gauge meters.
    /// </summary>
    [JsonObject]
    public class StiSeriesGaugeMeter : StiDimensionMeter, IStiSeriesMeter
    {
        #region StiMeter
        /// <summary>
        /// The name is localised on each read and left out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Series");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.SeriesGaugeMeter;
        #endregion

        /// <summary>
        /// Creates a new instance of the StiSeriesGaugeMeter class.
        /// </summary>
        public StiSeriesGaugeMeter()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiSeriesGaugeMeter class.
        /// </summary>
        public StiSeriesGaugeMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiSeriesGaugeMeter class.
        /// </summary>
        public StiSeriesGaugeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
    }
}
