namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// What the published application does with the report.
    /// </summary>
    public enum StiReportActionType
    {
        Show,
        Design,
        Export,
        /// <summary>
        /// The newer names of the actions: the viewer shows the report, the designer designs it.
        /// </summary>
        Preview = Show,
        Designer = Design,
        /// <summary>
        /// The viewer shows the pages of the report one after another in one scrolled sheet.
        /// </summary>
        ContinuousPreview = 3
    }
}
