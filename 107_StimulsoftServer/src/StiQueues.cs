using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The server's own queues, kept in the database: one table a queue, named after it, one row a task (its JSON). A
    /// task's LockTime is the time before which no one receives it: set by the sender for a task that waits, and by
    /// Receive for the lock duration while the task runs. Complete deletes the task, Abandon frees it at once.
    /// </summary>
    internal class StiQueues : StiTable<StiTask>, IStiJsonTable, IStiQueue
    {
        #region Fields
        private static readonly Dictionary<string, StiQueues> queues = new Dictionary<string, StiQueues>();

        private readonly string name;
        #endregion

        #region Properties
        public override string Name => name;
        #endregion

        #region Methods
        internal static StiQueues Do(string name)
        {
            lock (queues)
            {
                if (!queues.TryGetValue(name, out var queue))
                    queues[name] = queue = new StiQueues(name);

                return queue;
            }
        }

        public List<StiTask> FetchAll()
        {
            return PriviVel.SelectQuery(this).OrderBy(StiNameH.Created).FetchAll<StiTask>();
        }

        public void Abandon(StiTask task)
        {
            task.LockTime = null;
            Save(task);
        }

        public void Complete(StiTask task)
        {
            Delete(task.Key);
        }

        public void RenewLock(StiTask task)
        {
            task.LockTime = DateTime.UtcNow + StiServerConfig.Storage.QueueMessageLockDuration;
            Save(task);
        }

        public void Send(StiTask task)
        {
            Save(task);
        }

        public StiTask Receive(bool ignoreLockTime = false)
        {
            lock (this)
            {
                var query = PriviVel.SelectQuery(this);
                if (!ignoreLockTime)
                    query = query.WhereOr().Where(nameof(StiTask.LockTime), null)
                        .Where(nameof(StiTask.LockTime), "lockTimeNow", Op.LessOrEqual, DateTime.UtcNow);

                var task = query.OrderBy(StiNameH.Created).Get<StiTask>();
                if (task != null)
                    RenewLock(task);

                return task;
            }
        }
        #endregion

        #region Ctor
        private StiQueues(string name)
        {
            this.name = name;
        }
        #endregion
    }
}
