namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for working with StateKey property.
    /// </summary>
    public interface IStiStateKey
    {
        /// <summary>
        /// Gets or sets the state key.
        /// </summary>
        string StateKey { get; set; }
    }
}
