/*
 * Groups the Office 2022 themes White, LightGray, DarkGray and Black. Each shares the abstract
 * Theme base, which starts Style at Blue, and reports its own StiThemeIdent.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiOffice2022Themes
    {
        public abstract class Theme : StiTheme
        {
            /// <summary>
            /// Style has a setter, so the Blue value set by the constructor is only a starting
            /// default.
            /// </summary>
            public override StiThemeStyle Style { get; set; }

            public Theme()
            {
                Style = StiThemeStyle.Blue;
            }
        }

        public class White : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2022White;
        }
        public class LightGray : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2022LightGray;
        }
        public class DarkGray : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2022DarkGray;
        }
        public class Black : Theme
        {
            public override StiThemeIdent Ident => StiThemeIdent.Office2022Black;
        }
    }
}
