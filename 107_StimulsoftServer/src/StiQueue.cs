using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Server
{
    ///<summary>
    /// A queue for tasks.
    ///</summary>
    internal abstract class StiQueue<T> where T : StiTask
    {
        ///<summary>Gets a name.</summary>
        public abstract string Name { get; }

        ///<summary>Gets all tasks in the queue.</summary>
        public List<T> FetchAll()
        {
            return GetQueue().FetchAll().Cast<T>().ToList();
        }

        ///<summary>Gets the number of tasks in the queue.</summary>
        public int Count()
        {
            return GetQueue().Count();
        }

        ///<summary>Abandons a task.</summary>
        public void Abandon(T task)
        {
            if (task == null) return;
            GetQueue().Abandon(task);
        }

        ///<summary>Completes a task.</summary>
        public void Complete(T task)
        {
            if (task == null) return;
            GetQueue().Complete(task);
        }

        ///<summary>Completes a task by the specified key.</summary>
        public void Complete(string key)
        {
            GetQueue().Delete(key);
        }

        ///<summary>Renews a task lock.</summary>
        public void RenewLock(T task)
        {
            if (task == null) return;
            GetQueue().RenewLock(task);
        }

        ///<summary>Sends a task to the end of the queue.</summary>
        public void Send(T task)
        {
            if (task == null) return;

            task.Key = StiKeyHelper.GetOrGeneratedKey(task.Key);
            GetQueue().Send(task);
        }

        ///<summary>Deletes a task by the specified key.</summary>
        public void Delete(string key)
        {
            GetQueue().Delete(key);
        }

        ///<summary>Receives a task from the queue.</summary>
        public T Receive(bool ignoreLockTime = false)
        {
            return GetQueue().Receive(ignoreLockTime) as T;
        }

        private IStiQueue GetQueue()
        {
            switch (StiServerConfig.Storage.ServiceBusType)
            {
                case StiServiceBusType.AzureServiceBus:
                    return StiAzureServiceBusQueue.Do(Name);

                case StiServiceBusType.InternalService:
                    return StiQueues.Do(Name);

                default:
                    throw StiNotRecognizedException.Get(StiServerConfig.Storage.ServiceBusType);
            }
        }
    }
}
