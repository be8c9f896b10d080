using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components.Text
{
    /// <summary>
    /// Describes the web content meter.
    /// </summary>
    public class DorlaRelContentMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties
        /// <summary>
        /// Gets a localized name of this meter.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Components", "DorlaRelContent");

        /// <summary>
        /// Gets identifier of this dimension.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.WebContentMeter;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor, used where a meter is created before its expression and label
        /// are set.
        /// </summary>
        public DorlaRelContentMeter()
        {
        }

        /// <summary>
        /// Expression and label are passed unchanged to the dimension base.
        /// </summary>
        public DorlaRelContentMeter(string expression, string label) : base(expression, label)
        {
        }

        /// <summary>
        /// The key overload lets a caller supply the meter's key instead of leaving it to the base.
        /// </summary>
        public DorlaRelContentMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
