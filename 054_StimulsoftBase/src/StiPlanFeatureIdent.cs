/*
 * Declares a plan feature enum that Json.NET writes as member names, not numbers.
 */
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum StiPlanFeatureIdent
    {
        /// <summary>
        /// Starting at 1 means the default value, zero, matches no named member.
        /// </summary>
        Cycles = 1
    }
}
