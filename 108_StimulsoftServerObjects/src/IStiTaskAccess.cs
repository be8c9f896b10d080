using System.Threading.Tasks;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using methods of the StiTask class.
    /// </summary>
    public interface IStiTaskAccess
    {
        /// <summary>
        /// Runs the task.
        /// </summary>
        /// <param name="task">Task instance.</param>
        /// <param name="taskStatusManagement">Value which allow using TaskStatus.</param>
        /// <param name="taskLogAllowed">Value which allow using TaskLog.</param>
        StiTask Run(StiTask task, bool taskStatusManagement = true, bool taskLogAllowed = true);

        /// <summary>
        /// Starts a new log perform block.
        /// </summary>
        /// <param name="taskLogAllowed">A flag that allows saving the log</param>
        /// <param name="message">A message to save</param>
        /// <param name="args">A message format parameters</param>
        void BeginLog(bool taskLogAllowed, string message, params object[] args);

        /// <summary>
        /// Closes a log perform block.
        /// </summary>
        /// <param name="taskLogAllowed">A flag that allows saving the log</param>
        void EndLog(bool taskLogAllowed);

        /// <summary>
        /// Gets or sets the core instance.
        /// </summary>
        IStiCore Core { get; set; }
    }
}
