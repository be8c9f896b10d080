using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for calling the another scheduler.
    /// </summary>
    public class StiRunSchedulerAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunSchedulerAction;

        /// <summary>
        /// Gets or sets scheduler item key.
        /// </summary>
        public string SchedulerItemKey { get; set; }
        #endregion

        #region Methods override
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public override List<string> GetUsed()
        {
            // A chained scheduler is reported by key, so the scheduler it runs is included
            // alongside the current one.
            var used = base.GetUsed();
            if (!StiKeyHelper.IsEmptyKey(SchedulerItemKey))
                used.Add(SchedulerItemKey);
            return used;
        }
        #endregion
    }
}
