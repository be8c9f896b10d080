/*
 * Deletion states; All is zero, so it is the default value.
 */
namespace Stimulsoft.Server
{
    public enum StiDeletedStatus
    {        
        All = 0,
        NotDeleted = 1,
        Deleted = 2
    }
}
