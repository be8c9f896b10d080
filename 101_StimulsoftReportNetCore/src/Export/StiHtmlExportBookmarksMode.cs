/*
 * Bookmark modes numbered from one, so zero matches no member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHtmlExportBookmarksMode
    {
        BookmarksOnly = 1,
        ReportOnly = 2,
        All = 3
    }
}
