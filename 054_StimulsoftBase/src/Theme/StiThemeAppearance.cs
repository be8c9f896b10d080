/*
 * Theme appearances, which Json.NET writes by name; DefaultValue names Light, yet an unset value
 * is Auto, which is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace Stimulsoft.Base.Theme
{
    [JsonConverter(typeof(StringEnumConverter))]
    [DefaultValue(StiThemeAppearance.Light)]
    public enum StiThemeAppearance
    {
        Auto,
        Light,
        LightGray,
        Dark
    }
}
