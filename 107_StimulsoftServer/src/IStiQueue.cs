/*
 * Declares the queue operations for tasks: sending, receiving, renewing a lock, completing,
 * abandoning, deleting by key and counting.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal interface IStiQueue
    {
        List<StiTask> FetchAll();
        int Count();

        void Abandon(StiTask task);
        void Complete(StiTask task);
        void RenewLock(StiTask task);

        void Send(StiTask task);
        void Delete(string key);

        StiTask Receive(bool ignoreLockTime = false);
    }
}
