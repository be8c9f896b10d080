namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Standard sender and event-args handler for recent-file display events.
    /// </summary>
    public delegate void StiDisplayRecentFileEventHandler(object sender, StiDisplayRecentFileEventArgs e);
}
