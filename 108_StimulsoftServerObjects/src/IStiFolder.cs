namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a folder object.
    /// </summary>
    public interface IStiFolder
    {
        /// <summary>
        /// Gets or sets whether this folder has items.
        /// </summary>
        bool HasItems { get; set; }

        /// <summary>
        /// Gets an indicator that this object is a folder.
        /// </summary>
        bool IsFolder { get; }
    }
}
