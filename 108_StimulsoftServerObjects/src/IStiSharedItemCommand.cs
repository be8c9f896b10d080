namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for proper access to files.
    /// </summary>
    public interface IStiSharedItemCommand
    {
        /// <summary>
        /// Returns key of the shared item.
        /// </summary>
        string GetSharedItemKey();
    }
}
