namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
    /// <summary>
    /// Handles the viewer's BookmarkProcessing event.
    /// </summary>
    public delegate void BookmarkProcessingEventHandler(object sender, BookmarkProcessingEventArgs e);
}
