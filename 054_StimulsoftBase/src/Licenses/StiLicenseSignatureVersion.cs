/*
 * Written to JSON as names; Auto is 0, so it is the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Licenses
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLicenseSignatureVersion
    {
        Auto = 0,
        V1 = 1,
        V2 = 2
    }
}
