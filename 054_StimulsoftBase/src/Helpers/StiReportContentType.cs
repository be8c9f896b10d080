namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Specifies the type of report content.
    /// </summary>
    public enum StiReportContentType
    {
        /// <summary>
        /// Report content.
        /// </summary>
        Report,
        /// <summary>
        /// Dashboard content.
        /// </summary>
        Dashboard,
        /// <summary>
        /// Form content.
        /// </summary>
        Form
    }
}
