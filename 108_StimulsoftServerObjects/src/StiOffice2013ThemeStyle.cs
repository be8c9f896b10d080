using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Office theme style.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    public enum StiOffice2013ThemeStyle
    {
        /// <summary>
        /// Numbering starts at 1, so default(StiOffice2013ThemeStyle) is 0 and matches no named
        /// theme.
        /// </summary>
        Blue = 1,
        Violet = 2,
        Carmine = 3,
        Teal = 4,
        Green = 5,
        Orange = 6,
        /// <summary>
        /// JSON stores the member name, so renaming a member breaks reading of saved settings.
        /// </summary>
        Purple = 7,

        // Members the server's callers name.
        Browny = 8,
        DarkGreen = 9,
        DarkOrange = 10,
    }
}
