namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The options of the web designer that apply to every designer of the application (static).
    /// </summary>
    public sealed class DorlaRelDesignerOptions
    {
        /// <summary>
        /// The scale at which the preview draws charts, bar codes, rich texts and turned texts as images.
        /// </summary>
        public enum StiImageQuality
        {
            Low = 0,
            Normal = 1,
            High = 2
        }

        /// <summary>
        /// The options of the designer's preview.
        /// </summary>
        public sealed class Viewer
        {
            public sealed class Print
            {
                public static StiImageQuality ImageQuality { get; set; } = StiImageQuality.Normal;
            }
        }
    }
}
