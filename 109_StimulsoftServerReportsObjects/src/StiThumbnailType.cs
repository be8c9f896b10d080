/*
 * Names two thumbnail sizes, serialized to JSON by name and numbered from 1.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiThumbnailType
    {
        Big = 1,
        Small = 2
    }
}
