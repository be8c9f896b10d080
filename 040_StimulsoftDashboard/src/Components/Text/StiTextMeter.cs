using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components.Text
{
    /// <summary>
    /// Describes the text meter.
    /// </summary>
    public class StiTextMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties
        /// <summary>
        /// Gets a localized name of this meter.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Text");

        /// <summary>
        /// Gets identifier of this dimension.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.TextMeter;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor, used where a meter is created before its expression and label
        /// are set.
        /// </summary>
        public StiTextMeter()
        {
        }

        /// <summary>
        /// Expression and label are passed unchanged to the dimension base.
        /// </summary>
        public StiTextMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// The key overload lets a caller supply the meter's key instead of leaving it to the base.
        /// </summary>
        public StiTextMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
