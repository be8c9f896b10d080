/*
 * Concrete semaphore whose Ident is always Stop, the only kind StiSemaphoreCreator builds.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiStopSemaphore : StiSemaphore
    {
        #region Properties

        public override StiSemaphoreIdent Ident { get { return StiSemaphoreIdent.Stop; } }

        #endregion
    }
}
