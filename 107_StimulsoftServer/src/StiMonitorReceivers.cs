/*
 * Records which users receive monitor messages from which source, one row per user and source
 * pair. FetchAll results per source are cached in memory for five seconds, in static hashtables
 * shared by all instances and guarded by one lock. Delete runs on a background task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiMonitorReceivers : StiTable<StiMonitorReceiver>
    {
        static StiMonitorReceivers table;
        public static StiMonitorReceivers Table
        {
            get
            {
                return table ?? (table = new StiMonitorReceivers());
            }
        }

        public override string Name {
            get {
                return "System-Monitor-Receivers";
            }
        }

        public StiMonitorReceiver Get(string userKey, StiMonitorSource source)
        {
            return PriviVel.SelectQuery(this).Where("UserKey", userKey).Where("Source", (int)source).Get<StiMonitorReceiver>();
        }

        /// <summary>
        /// The method returns before the delete finishes, so the caller cannot wait for it or see
        /// its errors, and a Get made right after may still find the row.
        /// </summary>
        public void Delete(string userKey, StiMonitorSource source)
        {
            Task.Run((Action)(() => {
                PriviVel.DeleteQuery(this).Where("UserKey", userKey).Where("Source", (int)source).Execute();
            }));
        }

        public void SaveIfNotExists(string userKey, StiMonitorSource source)
        {
            if (Get(userKey, source) == null)
            {
                Save(new StiMonitorReceiver
                {
                    UserKey = userKey,
                    Source = (int)source
                });
            }
        }

        private static object lockObject = new object();
        private static Hashtable cachedReceivers = new Hashtable();
        private static Hashtable cachedLastTime = new Hashtable();

        /// <summary>
        /// Example: a call at 0 s queries the table, a call at 3 s returns the same list object,
        /// and a call at 6 s queries again. Callers inside the window share that list, so changing
        /// it changes what they all receive. The lock is released during the query, so concurrent
        /// callers may each query, and the last one to store wins.
        /// </summary>
        public List<StiMonitorReceiver> FetchAll(StiMonitorSource source)
        {
            var sourceHash = source.GetHashCode();

            lock (lockObject)
            {
                if (cachedLastTime[sourceHash] is DateTime lastTime)
                {
                    if ((DateTime.UtcNow - lastTime).TotalSeconds < 5)
                        return cachedReceivers[sourceHash] as List<StiMonitorReceiver>;
                }
            }

            var receivers = PriviVel.SelectQuery(this).Where("Source", (int)source).FetchAll<StiMonitorReceiver>().ToList();

            lock (lockObject)
            {
                cachedReceivers[sourceHash] = receivers;
                cachedLastTime[sourceHash] = DateTime.UtcNow;
            }

            return receivers;
        }
    }
}
