/*
 * Accent colors, which Json.NET writes by name. DefaultValue names Blue, yet an unset value is
 * still Auto, because Auto is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace Stimulsoft.Base.Theme
{
    [JsonConverter(typeof(StringEnumConverter))]
    [DefaultValue(StiThemeAccentColor.Blue)]
    public enum StiThemeAccentColor
    {
        Auto,
        Custom,
        Blue,
        Violet,
        Carmine,
        Teal,
        Green,
        Orange
    }
}
