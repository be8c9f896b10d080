namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
    /// <summary>
    /// Handles the viewer's ReportOpenedInViewer event.
    /// </summary>
    public delegate void StiReportOpenedInViewerEventHandler(object sender, StiReportOpenedInViewerEventArgs e);
}
