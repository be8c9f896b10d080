namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
    /// <summary>
    /// Handles the progress of the find helper.
    /// </summary>
    public delegate void StiFindProgressChangedEventHandler(object sender, StiFindProgressChangedEventArgs e);
}
