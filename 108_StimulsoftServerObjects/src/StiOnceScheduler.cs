/*
 * Adds nothing to the base state and actions; its Ident selects it in StiSchedulerCreator.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiOnceScheduler : StiScheduler
    {
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Once;
    }
}
