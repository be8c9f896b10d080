using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using item methods.
    /// </summary>
    public interface IStiItemAccess
    {
        /// <summary>
        /// Saves the item by command.
        /// </summary>
        /// <param name="item">An object of the saving item.</param>
        /// <param name="sessionKey">The session key.</param>
        void SaveByCommand(StiItem item, string sessionKey);

        /// <summary>
        /// Sets access to the item by command.
        /// </summary>
        /// <param name="item">The object to set.</param>
        /// <param name="level">The permission level.</param>
        /// <param name="sessionKey">The session key.</param>
        void SetShareByCommand(StiItem item, StiShareLevel level, string sessionKey);

        /// <summary>
        /// Stops a scheduler by command.
        /// </summary>
        /// <param name="item">The object to stop.</param>
        /// <param name="sessionKey">The session key.</param>
        void StopSchedulerByCommand(StiItem item, string sessionKey);

    }
}
