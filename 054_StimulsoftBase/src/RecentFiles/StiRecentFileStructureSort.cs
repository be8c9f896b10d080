/*
 * Four sort orders: by name or by modification date, each ascending or descending.
 */
namespace Stimulsoft.Base.RecentFiles
{
    public enum StiRecentFileStructureSort
    {
        NameAsc,
        NameDesc,
        DateModifiedAsc,
        DateModifiedDesc
    }
}
