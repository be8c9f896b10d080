using System.Linq;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines access interface to the execution context.
    /// </summary>
    public interface IStiExecutionContext
    {
        /// <summary>
        /// Gets the access interface for executing commands.
        /// </summary>
        IStiCommandAccess Commands { get; }

        /// <summary>
        /// Gets the access interface for email sending.
        /// </summary>
        IStiEmailAccess Emails { get; }

        /// <summary>
        /// Gets the access interface for working with the application model elements.
        /// </summary>
        IStiItemAccess Items { get; }

        /// <summary>
        /// Gets the access interface for verification of permissions.
        /// </summary>
        IStiPermissionAccess Permissions { get; }

        /// <summary>
        /// Gets the access interface for working with the task manifests.
        /// </summary>
        IStiTaskManifestAccess TaskManifests { get; }

        /// <summary>
        /// Gets the access interface for working with the stream task.
        /// </summary>
        IStiThreadTaskAccess ThreadTasks { get; }

        /// <summary>
        /// Gets a value which shows whether this context is executed from the core.
        /// </summary>
        bool IsCore { get; }
    }
}
