namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using methods of the StiCommand class.
    /// </summary>
    public interface IStiCommandAccess
    {
        /// <summary>
        /// Runs a command.
        /// </summary>
        StiCommand Run(StiCommand command);
    }
}
