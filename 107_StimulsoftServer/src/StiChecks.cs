/*
 * Gives lazily created single instances of two objects: the monitor check queue, named
 * "System-Monitor-Checks" and holding StiMonitorTasks.Check tasks, and the resource store for the
 * "system-checks" partition. The queue's operations come from StiQueue, which routes each call to
 * Azure Service Bus or to the internal queue according to StiServerConfig.
 */
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using StackExchange.Redis;

namespace Stimulsoft.Server
{
    internal class StiChecks
    {
        #region Fields

        private static QueueClass queue;
        private static ResourceClass resource;

        #endregion


        #region Properties
        public static QueueClass Queue
        {
            get
            {
                return queue ?? (queue = new QueueClass());
            }
        }

        public static ResourceClass Resource
        {
            get
            {
                return resource ?? (resource = new ResourceClass());
            }
        }
        #endregion


        #region Class
        internal class QueueClass : StiQueue<StiMonitorTasks.Check>
        {
            public override string Name
            {
                get
                {
                    return "System-Monitor-Checks";
                }
            }
        }

        internal class ResourceClass : StiResource
        {
            public override string PartitionKey
            {
                get
                {
                    return "system-checks";
                }
            }
        }
        #endregion
    }
}
