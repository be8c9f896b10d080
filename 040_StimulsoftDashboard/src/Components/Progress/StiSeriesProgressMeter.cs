/*
 * Defines the series meter of a progress element as a dimension meter. It adds only a localized
 * display name and a fixed identifier; the constructors pass key, expression and label unchanged
 * to StiDimensionMeter.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components.Progress
{
    public class StiSeriesProgressMeter : StiDimensionMeter, IStiSeriesMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Series");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SeriesProgressMeter;
        #endregion

        #region Constructors
        public StiSeriesProgressMeter() : base()
        {
        }

        public StiSeriesProgressMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiSeriesProgressMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
