namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using methods of the StiServerAgent class.
    /// </summary>
    public interface IStiServerAgentAccess
    {
        /// <summary>
        /// Stops the Server Agent.
        /// </summary>
        void Stop();
    }
}
