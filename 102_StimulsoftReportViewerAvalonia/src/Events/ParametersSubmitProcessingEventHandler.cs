namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
    /// <summary>
    /// Handles the viewer's ParametersSubmitProcessing event.
    /// </summary>
    public delegate void ParametersSubmitProcessingEventHandler(object sender, ParametersSubmitProcessingEventArgs e);
}
