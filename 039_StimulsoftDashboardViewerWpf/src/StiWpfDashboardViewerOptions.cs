namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    /// <summary>
    /// Process-wide settings shared by every dashboard viewer window. The values are static, so a
    /// change applies to all windows.
    /// </summary>
    public static class StiWpfDashboardViewerOptions
    {
        #region Properties
        /// <summary>
        /// Gets or sets the default path for saving exported files.
        /// </summary>
        public static string? DefaultExportPath { get; set; }
        #endregion
    }
}
