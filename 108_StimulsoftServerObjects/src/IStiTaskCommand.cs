namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for working with StiTask properties.
    /// </summary>
    public interface IStiTaskCommand
    {
        /// <summary>
        /// Gets or sets the task key.
        /// </summary>
        string TaskKey { get; set; }

        /// <summary>
        /// Gets or sets an instance of the task owner.
        /// </summary>
        StiTask TaskOwner { get; set; }

        /// <summary>
        /// Gets or sets the result task key.
        /// </summary>
        string ResultTaskKey { get; set; }
    }
}
