/*
 * Skin background shades from White to Black, which Json.NET writes by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Wpf
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSkinBackground
    {
        White,
        LightGray,
        DarkGray,
        Black
    }
}
