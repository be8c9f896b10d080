/*
 * Two-member enum, written to JSON by name and numbered from 1, so 0 has no member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperCompanyLegacy
    {
        En = 1,
        Ru
    }
}
