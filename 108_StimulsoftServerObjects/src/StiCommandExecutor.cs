/*
 * Base for command handlers, which implement RunCommand against a StiCommandContext.
 */
namespace Stimulsoft.Server.Objects
{
    public abstract class StiCommandExecutor
    {
        #region Methods
        public abstract void RunCommand(StiCommandContext context);
        #endregion
    }
}
