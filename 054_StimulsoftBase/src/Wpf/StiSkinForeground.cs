/*
 * Skin foreground colors, which Json.NET writes by name; besides plain colors, the set includes
 * User, None and a named light style.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Stimulsoft.Base.Wpf
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSkinForeground
    {
        Blue,
        Violet,
        Carmine,
        Teal,
        Green,
        Orange,
        Purple,
        Light,
        User,
        None,
        Office2013Light
    }
}
