namespace Stimulsoft.Base
{
    /// <summary>
    /// Marks a window that runs on a thread of its own (with its own message loop), such as the help
    /// viewer, which is shared by the callers of every thread.
    /// </summary>
    public interface IStiThreadForm
    {
    }
}
