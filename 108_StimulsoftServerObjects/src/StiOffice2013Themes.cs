/*
 * Groups the Office 2013 themes. Each one derives from the abstract Theme, which sets Style to
 * Blue on construction, so the four differ only in the StiThemeIdent they report.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiOffice2013Themes
    {
        public abstract class Theme : StiTheme
        {
            /// <summary>
            /// Style is settable, so callers may replace the Blue default after construction.
            /// </summary>
            public override StiThemeStyle Style { get; set; }

            public Theme()
            {
                Style = StiThemeStyle.Blue;
            }
        }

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
    }
}
