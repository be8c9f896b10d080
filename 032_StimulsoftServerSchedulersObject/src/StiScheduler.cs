using System.Collections.Generic;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// An abstract base class for all schedulers.
    /// </summary>
    [JsonConverter(typeof(StiSchedulerJsonConverter))]
    public abstract class StiScheduler : StiObject
    {
        #region Properties
        /// <summary>
        ///     Gets an ident of the current scheduler.
        /// </summary>
        public abstract StiSchedulerIdent Ident { get; }

        /// <summary>
        ///     Gets or sets time when the sheduler was last time used.
        /// </summary>
        public System.DateTime? LastTime { get; set; }

        /// <summary>
        ///     Gets or sets time when the sheduler was planned the action for next time.
        /// </summary>
        public System.DateTime? NextTime { get; set; }

        /// <summary>
        ///     Gets or sets time when the sheduler has been in an error for last time.
        /// </summary>
        public System.DateTime? ErrorTime { get; set; }

        /// <summary>
        ///     Gets or sets a set of actions which should be executed by the scheduler.
        /// </summary>
        public List<StiSchedulerAction> Actions { get; set; }

        /// <summary>
        /// Gets or sets information about a latest error and how to work with it.
        /// </summary>
        public StiNotice ErrorNotice { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a scheduler status.
        /// </summary>
        public StiSchedulerStatus? GetStatus()
        {
            // Status is only available for schedulers that implement IStiSchedulerStatus; the once
            // scheduler does not, so this returns null.
            var status = this as IStiSchedulerStatus;
            if (status != null)
                return status.Status;
            return null;
        }

        /// <summary>
        /// Sets a scheduler status.
        /// </summary>
        /// <param name="status">New scheduler status.</param>
        public void SetStatus(StiSchedulerStatus status)
        {
            // For schedulers without IStiSchedulerStatus, the call does nothing and raises no
            // error.
            var schedulerStatus = this as IStiSchedulerStatus;
            if (schedulerStatus != null)
                schedulerStatus.Status = status;
        }

        /// <summary>
        /// Returns true only when at least one entry passes StiKeyHelper.IsKey. A null list, an
        /// empty list, or a list of non-key strings gives false.
        /// </summary>
        internal bool IsNotifyUsersDefined()
        {
            var scheduler = this as IStiSchedulerNotifyUsers;
            if (scheduler == null)
                return false;
            if (scheduler.NotifyUsers == null || scheduler.NotifyUsers.Count == 0)
                return false;
            foreach (var userKey in scheduler.NotifyUsers)
            {
                if (StiKeyHelper.IsKey(userKey))
                    return true;
            }
            return false;
        }

        /// <summary>
        ///     Returns the list of items which shoud be exported when the current object is processing.
        /// </summary>
        /// <returns>
        ///     The list of resource keys of items which shoud be exported when the current object is processing.
        /// </returns>
        public virtual List<string> GetUsed()
        {
            // Keys are collected in action order, and duplicates across actions are kept.
            var keys = new List<string>();
            if (Actions != null)
            {
                Actions.ForEach(action =>
                {
                    // Each action is assumed to be non-null; a null entry in Actions throws here.
                    action.GetUsed().ForEach(keys.Add);
                });
            }
            return keys;
        }
        #endregion

        #region Constructors
        public StiScheduler()
        {
            // Actions starts as an empty list, so GetUsed works on a new scheduler, although the
            // setter can still assign null.
            Actions = new List<StiSchedulerAction>();
        }
        #endregion
    }
}
