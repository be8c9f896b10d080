using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Converters;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Serialized as the member name text, so renaming breaks stored JSON.
    /// </summary>
    [JsonConverter(typeof(Stimulsoft.Base.Json.Converters.StringEnumConverter))]
    public enum StiPlanFeatureIdent
    {
        /// <summary>
        /// Starts at 1, so a default zero matches no feature.
        /// </summary>
        Cycles = 1
    }
}
