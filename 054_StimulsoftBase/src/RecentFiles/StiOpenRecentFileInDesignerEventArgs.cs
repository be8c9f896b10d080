namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Standard sender and event-args handler for opening a recent file in the designer.
    /// </summary>
    public delegate void StiOpenRecentFileInDesignerEventHandler(object sender, StiOpenRecentFileInDesignerEventArgs e);
}
