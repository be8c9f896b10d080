namespace Stimulsoft.Report
{
    /// <summary>
    /// The flags of a report's PreviewSettings (kept as a number).
    /// </summary>
    public static class StiPreviewSettingsExt
    {
        /// <summary>
        /// True where the settings hold the flag.
        /// </summary>
        public static bool HasFlag(this int settings, StiPreviewSettings flag)
        {
            return (settings & (int)flag) == (int)flag;
        }
    }
}
