/*
 * Three kinds of search target, serialized to JSON by name rather than by number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFindType
    {
        Text = 1,
        Bookmark = 2,
        Hyperlink = 3
    }
}
