using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Represents a scheduler item.
    /// </summary>
    public class StiSchedulerItem : StiItem, IStiStateKey
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current object.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.SchedulerItem;

        /// <summary>
        /// Gets or sets a scheduler.
        /// </summary>
        public StiScheduler Scheduler { get; set; }

        /// <summary>
        /// Gets or sets state key.
        /// </summary>
        public string StateKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        ///     Returns the list of items which shoud be exported when the current object is processing.
        /// </summary>
        /// <returns>
        ///     The list of resource keys of items which shoud be exported when the current object is processing.
        /// </returns>
        public override List<string> GetUsed()
        {
            // Starts from the keys the base item reports and appends the scheduler's keys, so both
            // sets end up in one list.
            var used = base.GetUsed();
            // A scheduler item without a scheduler still returns the base keys.
            if (Scheduler != null)
                Scheduler.GetUsed().ForEach(used.Add);
            return used;
        }
        #endregion
    }
}
