namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Weight of a problem found by the report checker.
    /// </summary>
    public enum StiCheckStatus
    {
        Error,
        Warning,
        Information,
        ReportRenderingMessage,
        /// <summary>
        /// The name the WPF designer's check controls use for a message of the report rendering.
        /// </summary>
        RenderMessage
    }
}
