/*
 * Three recent-file groups with implicit values: Pinned 0, LastWeek 1, Older 2.
 */
namespace Stimulsoft.Base.RecentFiles
{
    public enum StiRecentGroup
    {
        Pinned,
        LastWeek,
        Older
    }
}
