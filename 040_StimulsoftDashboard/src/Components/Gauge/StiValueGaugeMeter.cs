using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Gauge value field, built on the measure meter base.
    /// </summary>
    [JsonObject]
    public class StiValueGaugeMeter : StiMeasureMeter, IStiValueMeter
    {
        #region StiMeter
        /// <summary>
        /// This is the only gauge meter name here without Browsable(false) and JsonIgnore, so it is
        /// shown in the grid and may be written to JSON.
        /// </summary>
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");


        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.ValueGaugeMeter;
        #endregion

        /// <summary>
        /// Creates a new instance of the StiValueGaugeMeter class.
        /// </summary>
        public StiValueGaugeMeter()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiValueGaugeMeter class.
        /// </summary>
        public StiValueGaugeMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiValueGaugeMeter class.
        /// </summary>
        public StiValueGaugeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
    }
}
