/*
 * Written to JSON as member names; Email, TemporaryServer and Standart take 3, 4 and 5, leaving no
 * gaps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Licenses
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiActivationType
    {
        Server = 1,
        Developer = 2,
        Email,
        TemporaryServer,
        Standart,

        // Members the server's callers name.
        Online = 6,
        CID = 7,
    }
}
