using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Gauge minimum field. It adds only its display name and identifier to the measure meter base.
    /// </summary>
    [JsonObject]
    public class StiMinGaugeMeter : StiMeasureMeter, IStiMinGaugeMeter
    {
        #region StiMeter
        /// <summary>
        /// A fixed, unlocalised name, left out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => "Min";

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.MinGaugeMeter;
        #endregion

        /// <summary>
        /// Creates a new instance of the StiMinGaugeMeter class.
        /// </summary>
        public StiMinGaugeMeter()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiMinGaugeMeter class.
        /// </summary>
        public StiMinGaugeMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiMinGaugeMeter class.
        /// </summary>
        public StiMinGaugeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
    }
}
