/*
 * Written to JSON as names; RichData and Text take 3 and 4, so values run 1 to 6.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Licenses
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLicenseResultFormat
    {
        Object = 1,
        Base64 = 2,
        RichData,
        Text,

        // Members the server's callers name.
        Full = 5,
        Standard = 6,
    }
}
