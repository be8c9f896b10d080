using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// These are the scheduler progress and completion signals. They differ from their base types
    /// only by Ident.
    /// </summary>
    internal static class StiSchedulerSignals
    {
        #region Inner classes
        internal class RunProgress : StiProgressSignal
        {
            #region Properties
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiSignalIdent Ident => StiSignalIdent.SchedulerRunProgress;
            #endregion
        }

        internal class RunComplete : StiResultSignal
        {
            #region Properties
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiSignalIdent Ident => StiSignalIdent.SchedulerRunComplete;
            #endregion
        }
        #endregion
    }
}
