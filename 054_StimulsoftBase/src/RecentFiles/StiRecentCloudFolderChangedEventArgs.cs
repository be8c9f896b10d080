namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Standard sender and event-args handler raised when the recent cloud folder changes.
    /// </summary>
    public delegate void StiRecentCloudFolderChangedEventHandler(object sender, StiRecentCloudFolderChangedEventArgs e);
}
