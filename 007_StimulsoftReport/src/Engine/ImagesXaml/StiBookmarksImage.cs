namespace Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml
{
    /// <summary>
    /// The icon of a bookmarks tree row.
    /// </summary>
    public enum StiBookmarksImage
    {
        Report,
        Items,
        Item
    }
}
