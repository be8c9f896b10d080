using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Gauge target field. Unlike the other gauge meters, it has no JsonObject attribute.
    /// </summary>
    public class StiTargetGaugeMeter : StiMeasureMeter, IStiTargetMeter
    {
        #region StiMeter
        /// <summary>
        /// The name is localised on each read and left out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Target");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.TargetGaugeMeter;
        #endregion

        /// <summary>
        /// Creates a new instance of the StiTargetGaugeMeter class.
        /// </summary>
        public StiTargetGaugeMeter()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiTargetGaugeMeter class.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="label">The label.</param>
        public StiTargetGaugeMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiTargetGaugeMeter class.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="label">The label.</param>
        public StiTargetGaugeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
    }
}
