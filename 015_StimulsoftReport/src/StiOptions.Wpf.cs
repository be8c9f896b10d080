namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The options of the WPF viewers and designers: the theme, printing and the viewer's images.
        /// </summary>
        public static class Wpf
        {
            #region Themes
            /// <summary>
            /// The names of the themes. A theme other than the default is the resource dictionary
            /// Themes/&lt;name&gt;.xaml of the theme assembly Stimulsoft.Report.Wpf.&lt;name&gt;.
            /// </summary>
            public static class Themes
            {
                public static string DefaultTheme => "Office2010WhiteTheme";

                public static string Office2003BlueTheme => "Office2003BlueTheme";

                public static string Office2007BlueTheme => "Office2007BlueTheme";

                public static string Office2007BlackTheme => "Office2007BlackTheme";

                public static string Office2007SilverTheme => "Office2007SilverTheme";

                public static string Office2010BlueTheme => "Office2010BlueTheme";

                public static string BlackTheme => "BlackTheme";

                public static string Office2013Theme => "Office2013Theme";
            }

            /// <summary>
            /// The name of a theme and the location of its resource dictionary (empty for the default
            /// theme, whose colours are those of the base dictionary).
            /// </summary>
            public class StiThemeInfo
            {
                public string Name { get; }

                public string Path { get; }

                /// <summary>
                /// The dictionary the designer's hints take their styles from: the theme's own (for the default
                /// theme the default dictionary of Report.Wpf).
                /// </summary>
                public string CloudToolTipPath => string.IsNullOrEmpty(Path) ? "/Stimulsoft.Report.Wpf;component/Themes/Default.xaml" : Path;

                public StiThemeInfo(string name, string path)
                {
                    this.Name = name;
                    this.Path = path;
                }
            }

            /// <summary>
            /// Gets or sets whether the controls load the theme dictionaries.
            /// </summary>
            public static bool LoadTheme { get; set; } = true;

            /// <summary>
            /// Gets or sets the name of the current theme (one of Themes).
            /// </summary>
            public static string CurrentTheme { get; set; } = Themes.DefaultTheme;

            /// <summary>
            /// Gets or sets whether the user has chosen the style of the interface.
            /// </summary>
            public static bool IsGuiTypeSelected { get; set; }

            /// <summary>
            /// Returns the theme info of the current theme: the default theme has no path, another theme
            /// is found in the theme assembly of its name.
            /// </summary>
            public static StiThemeInfo GetThemeInfoForCurrentTheme()
            {
                var name = string.IsNullOrEmpty(CurrentTheme) ? Themes.DefaultTheme : CurrentTheme;
                if (name == Themes.DefaultTheme)
                    return new StiThemeInfo(name, string.Empty);

                return new StiThemeInfo(name, string.Format("/Stimulsoft.Report.Wpf.{0};component/Themes/{0}.xaml", name));
            }
            #endregion

            #region Viewer and printing
            /// <summary>
            /// Gets or sets whether the WPF viewer shows no animations.
            /// </summary>
            public static bool DisableAllAnimationsInViewer { get; set; }

            /// <summary>
            /// Gets or sets whether printing shows its progress.
            /// </summary>
            public static bool AllowPrintingProgress { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the WPF print provider prints each page as a visual of its own.
            /// </summary>
            public static bool UseNewWpfPrintingMethod { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the WPF viewer prints through the GDI+ print provider.
            /// </summary>
            public static bool UseGDIPrintingInWPFViewer { get; set; }

            public static class Viewer
            {
                /// <summary>
                /// The images of the collapsing marks of the bands.
                /// </summary>
                public static class CollapsingImages
                {
                    public static bool UseCustomCollapsingImages { get; set; }

                    public static string CollapsedImagePath { get; set; } = string.Empty;

                    public static string ExpandedImagePath { get; set; } = string.Empty;
                }
            }

            public static class WpfBrowserApplication
            {
                /// <summary>
                /// Gets or sets whether the viewer runs in a browser (an XBAP application).
                /// </summary>
                public static bool IsWpfBrowserApplication { get; set; }
            }
            #endregion
        }
    }
}
