namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
    /// <summary>
    /// Handles the viewer's HyperlinkProcessing event.
    /// </summary>
    public delegate void HyperlinkProcessingEventHandler(object sender, HyperlinkProcessingEventArgs e);
}
