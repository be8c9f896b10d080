/*
 * Values that the Office 2013 theme classes return from Ident, written to JSON by name and
 * numbered 1 through 4.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiThemeIdent
    {
        Office2013White = 1,
        Office2013LightGray,
        Office2013DarkGray,
        Office2013VeryDarkGray
    }
}
