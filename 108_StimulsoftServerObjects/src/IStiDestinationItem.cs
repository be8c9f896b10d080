namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a destination item.
    /// </summary>
    public interface IStiDestinationItem
    {
        /// <summary>
        /// Gets or sets the key of the item.
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the item.
        /// </summary>
        string Description { get; set; }
    }
}
