/*
 * Maps an include-deleted flag to a status filter: false gives NotDeleted, true gives All.
 */
namespace Stimulsoft.Server
{
    public static class Deleted
    {
        public static StiDeletedStatus Status(bool includeDeleted)
        {
            if (!includeDeleted)
                return StiDeletedStatus.NotDeleted;

            return StiDeletedStatus.All;
        }
    }
}
