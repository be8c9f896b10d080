/*
 * The base for every scheduler kind. It keeps the last, next and error times, an error notice and
 * an ordered list of actions. Json.NET reads it through StiSchedulerJsonConverter, which picks the
 * subclass from Ident. Optional features sit on interfaces, and GetStatus, SetStatus and
 * IsNotifyUsersDefined test for them with a cast, so callers need not know the subtype. GetUsed
 * walks each action and collects the storage keys it reports.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiSchedulerJsonConverter))]
    public abstract class StiScheduler : StiObject
    {
        #region Properties
        public abstract StiSchedulerIdent Ident { get; }
        
        public DateTime? LastTime { get; set; }
        
		public DateTime? NextTime { get; set; }
		
		public DateTime? ErrorTime { get; set; }

        public List<StiSchedulerAction> Actions { get; set; }

        public StiNotice ErrorNotice { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Returns null, not a default status, for kinds without the status interface, such as
        /// StiOnceScheduler.
        /// </summary>
        public StiSchedulerStatus? GetStatus()
        {
            var statusScheduler = this as IStiSchedulerStatus;
            if (statusScheduler != null)
                return statusScheduler.Status;

            return null;
        }

        /// <summary>
        /// Does nothing for kinds without the status interface, so the call does not throw for
        /// them.
        /// </summary>
        public void SetStatus(StiSchedulerStatus status)
        {
            var statusScheduler = this as IStiSchedulerStatus;
            if (statusScheduler != null)
                statusScheduler.Status = status;
        }

	    internal bool IsNotifyUsersDefined()
	    {
		    var notifyUsersScheduler = this as IStiSchedulerNotifyUsers;
		    if (notifyUsersScheduler == null)
		    {
				return false;
		    }

		    // Null and empty lists are handled first, so Any only runs over a list with entries.
		    if (notifyUsersScheduler.NotifyUsers == null || notifyUsersScheduler.NotifyUsers.Count == 0)
			    return false;

		    // True as soon as one entry passes StiKeyHelper.IsKey.
		    return notifyUsersScheduler.NotifyUsers.Any(Base.StiKeyHelper.IsKey);
		}

		#region Methods.virtual
        /// <summary>
        /// Gets a keys of storage items used in scheduler (source report template, destination folder etc.)
        /// </summary>
        public virtual List<string> GetUsed()
        {
            // A new list is built on each call. Subclass overrides can add to it without changing
            // the scheduler.
            var keys = new List<string>();

            if (Actions != null)
                Actions.ForEach(action =>
                                    {
                                        action.GetUsed().ForEach(keys.Add);
                                    });

            return keys;
        }

        #endregion

        #region Constructors
        public StiScheduler()
        {
            // A new scheduler starts with an empty list that can be added to at once. The setter
            // can still store null, which GetUsed checks for.
            Actions = new List<StiSchedulerAction>();
        }
		#endregion
		#endregion
	}
}
