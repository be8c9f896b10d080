namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Whether the HTML export writes the bookmarks of the report, the report, or both.
    /// </summary>
    public enum StiHtmlExportBookmarksMode
    {
        BookmarksOnly = 1,
        ReportOnly = 2,
        All = 3
    }
}
