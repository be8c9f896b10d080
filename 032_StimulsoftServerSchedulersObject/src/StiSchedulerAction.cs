using Stimulsoft.Base;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies an action which will be used by the scheduler.
    /// </summary>
    [JsonConverter(typeof(StiSchedulerActionJsonConverter))]
    public abstract class StiSchedulerAction : StiObject
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler action.
        /// </summary>
        public abstract StiSchedulerActionIdent Ident { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public virtual List<string> GetUsed()
        {
            // Every call returns a new list, so overrides may append to the base result without
            // sharing state.
            return new List<string>();
        }
        #endregion
    }
}
