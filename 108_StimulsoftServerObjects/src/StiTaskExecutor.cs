/*
 * Internal base for task handlers, which implement RunTask against a StiTaskContext.
 */
namespace Stimulsoft.Server.Objects
{
    internal abstract class StiTaskExecutor
    {
        #region Methods
        public abstract void RunTask(StiTaskContext context);
        #endregion
    }
}
