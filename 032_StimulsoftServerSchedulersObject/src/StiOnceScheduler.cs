namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The scheduler defines a trigger which deals with a single triggering.
    /// </summary>
    /// <remarks>
    /// Once defines one-time triggering.  It runs during the
    /// time specified and then shuts itself down.
    /// </remarks>
    public class StiOnceScheduler : StiScheduler
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public override StiSchedulerIdent Ident => StiSchedulerIdent.Once;
        #endregion
    }
}
