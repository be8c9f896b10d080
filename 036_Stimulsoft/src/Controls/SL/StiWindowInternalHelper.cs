namespace Stimulsoft.Controls.SL
{
    /// <summary>The settings that the windows of the Silverlight controls read when they are made.</summary>
    public static class StiWindowInternalHelper
    {
        public static StiWindowOptions Options { get; } = new StiWindowOptions();

        public sealed class StiWindowOptions
        {
            public StiSilverlightThemes CurrentTheme { get; set; } = StiSilverlightThemes.DefaultTheme;

            public bool IsOffice2013Theme { get; set; }

            public bool AllowAdvancedSettingsWindow { get; set; } = true;
        }
    }
}
