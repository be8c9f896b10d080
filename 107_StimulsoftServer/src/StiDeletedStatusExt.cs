namespace Stimulsoft.Server
{
    /// <summary>
    /// The deleted status that a command's AllowDeleted asks for: all rows, or only those not deleted.
    /// </summary>
    internal static class StiDeletedStatusExt
    {
        internal static StiDeletedStatus Status(this bool allowDeleted)
        {
            return allowDeleted ? StiDeletedStatus.All : StiDeletedStatus.NotDeleted;
        }
    }
}
