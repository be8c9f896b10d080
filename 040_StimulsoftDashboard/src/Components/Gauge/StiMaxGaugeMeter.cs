using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Gauge maximum field. It adds only its display name and identifier to the measure meter base.
    /// </summary>
    [JsonObject]
    public class StiMaxGaugeMeter : StiMeasureMeter, IStiMaxGaugeMeter
    {
        #region StiMeter
        /// <summary>
        /// A fixed, unlocalised name, left out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => "Max";

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.MaxGaugeMeter;
        #endregion

        /// <summary>
        /// Creates a new instance of the StiMaxGaugeMeter class.
        /// </summary>
        public StiMaxGaugeMeter()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiMaxGaugeMeter class.
        /// </summary>
        public StiMaxGaugeMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiMaxGaugeMeter class.
        /// </summary>
        public StiMaxGaugeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
    }
}
