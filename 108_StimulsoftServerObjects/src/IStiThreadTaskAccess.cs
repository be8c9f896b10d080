namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using form threads with StiTask.
    /// </summary>
    public interface IStiThreadTaskAccess
    {
        /// <summary>
        /// Starts performing a task on a different thread.
        /// </summary>
        StiTask RunTask(StiTask task);
    }
}
