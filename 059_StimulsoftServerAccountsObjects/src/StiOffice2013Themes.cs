/*
 * Four concrete Office 2013 theme classes share the abstract Theme base, which derives from
 * StiTheme. Each concrete class only maps itself to one StiThemeIdent value through Ident. The
 * base holds the colour Style shared by all four, and its constructor defaults Style to Teal. The
 * style enum is written to JSON by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Accounts.Objects
{
    public static class StiOffice2013Themes
    {
        public class White : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2013White;
        }


        public class LightGray : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2013LightGray;
        }


        public class DarkGray : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2013DarkGray;
        }


        public class VeryDarkGray : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2013VeryDarkGray;
        }


        /// <summary>
        /// Is abstract, so only the four nested subclasses can be created here, and each inherits
        /// Style.
        /// </summary>
        public abstract class Theme : StiTheme
        {
            public StiOffice2013ThemeStyle Style { get; set; }
            
            /// <summary>
            /// The constructor runs before any object initializer or setter, so a value set
            /// afterwards replaces the Teal default.
            /// </summary>
            public Theme()
            {
                Style = StiOffice2013ThemeStyle.Teal;
            }
        }
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiOffice2013ThemeStyle
    {
        /// <summary>
        /// Numbered from 1, which makes Teal 4; 0 has no member.
        /// </summary>
        Blue = 1,
        Violet,
        Carmine,
        Teal,
        Green,
        Orange,
        Purple
    }
}
