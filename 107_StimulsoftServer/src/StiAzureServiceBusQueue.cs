/*
 * Carries task messages over Azure Service Bus. JsonMessageFormatter turns message bodies into
 * JSON with embedded type names limited to the program's own assemblies, and
 * StiAzureServiceBusQueue implements IStiQueue on a named Service Bus queue. Send creates the
 * queue on first use per name and enqueues the serialized task, scheduled when it has a lock time.
 * Receive loads a task and remembers its brokered message in a static table, so a later Complete,
 * Abandon or RenewLock on that task acts on the same message. Do creates a new instance on each
 * call, so all shared state lives in static fields guarded by one lock.
 */
using Stimulsoft.Server;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Messaging;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Data;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.RetryPolicies;
using Microsoft.WindowsAzure.Storage;

namespace Stimulsoft.Server
{
    ///<summary>
    /// Defines the message formatter which serializes and deserializes messages
    /// in JSON format.
    ///</summary>
    public class JsonMessageFormatter : IMessageFormatter, ICloneable
    {
        /// <summary>
        /// TypeNameHandling.Objects writes a type name into every serialized object and reads it
        /// back on deserialization, which is why the binder below restricts which types may be
        /// created.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultSerializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects,
            SerializationBinder = new ProgramTypesBinder()
        };

        /// <summary>
        /// Binds the type names a message carries only to the program's own types.
        /// </summary>
        private class ProgramTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The base binder resolves the type first. The check then throws for any type
                // whose assembly simple name does not start with "Stimulsoft.", for example a
                // system type named in the payload.
                var type = base.BindToType(assemblyName, typeName);
                if (!type.Assembly.GetName().Name.StartsWith("Stimulsoft."))
                    throw new JsonSerializationException($"Type '{typeName}' is not a type of this program.");

                return type;
            }
        }

        private readonly JsonSerializerSettings serializerSettings;

        public Encoding Encoding { get; set; }

        public JsonMessageFormatter(Encoding encoding = null)
            : this(encoding, null)
        {
        }

        /// <summary>
        /// A null encoding falls back to UTF-8, and null settings fall back to the shared defaults
        /// that use the restricting binder.
        /// </summary>
        internal JsonMessageFormatter(Encoding encoding, JsonSerializerSettings serializerSettings = null)
        {
            Encoding = encoding ?? Encoding.UTF8;
            this.serializerSettings = serializerSettings ?? DefaultSerializerSettings;
        }

        public bool CanRead(Message message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            // An empty or unreadable body makes Read return null instead of deserializing.
            var stream = message.BodyStream;
            return stream != null && stream.CanRead && stream.Length > 0;
        }

        public object Clone()
        {
            // The clone shares the same settings object rather than copying it.
            return new JsonMessageFormatter(Encoding, serializerSettings);
        }

        public object Read(Message message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            if (!CanRead(message))
                return null;

            // Disposing the reader also closes the message's body stream, so a body can be read
            // only once.
            using (var reader = new StreamReader(message.BodyStream, Encoding))
            {
                string serialized = reader.ReadToEnd();
                return JsonConvert.DeserializeObject(serialized, serializerSettings);
            }
        }

        public void Write(Message message, object obj)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            // The body is replaced with a new memory stream that holds the JSON bytes in the
            // formatter's encoding.
            var serialized = JsonConvert.SerializeObject(obj, Formatting.None, serializerSettings);
            message.BodyStream = new MemoryStream(Encoding.GetBytes(serialized));
            message.BodyType = 0;
        }
    }

    ///<summary>
    /// Defines the message queue on Azure Service Bus.
    ///</summary>
    internal class StiAzureServiceBusQueue : IStiQueue
    {
        #region Fields

        /// <summary>
        /// This one lock guards both static tables below, across every queue instance.
        /// </summary>
        private static object lockedObject = new object();
        /// <summary>
        /// Records the names whose queue existence has already been ensured in this process, so
        /// CreateIfNotExists reaches the namespace manager at most once per name.
        /// </summary>
        private static Hashtable initializedNamesHash = new Hashtable();
        /// <summary>
        /// Maps each received task to its brokered message. Receive adds entries, and Complete or
        /// Abandon removes them.
        /// </summary>
        private static Hashtable cachedMessages = new Hashtable();

        #endregion


        #region Methods.Static
        internal static StiAzureServiceBusQueue Do(string name)
        {
            return new StiAzureServiceBusQueue(name);
        }
        #endregion


        #region Methods
        /// <summary>Not supported.</summary>
        public List<StiTask> FetchAll()
        {
            throw new StiNotSupportedException();
        }

        /// <summary>Not supported.</summary>
        public int Count()
        {
            throw new StiNotSupportedException();
        }

        /// <summary>Abandons a task (unlocks the message).</summary>
        public void Abandon(StiTask task)
        {
            try
            {
                // A task that did not come from this process's Receive has no cached message, so
                // the call does nothing.
                var message = PopAndRemove(task);
                message?.Abandon();
            }
            catch (MessagingException e)
            {
                throw new StiServerException(e.Message, e);
            }
        }

        /// <summary>Completes a task (deletes the message).</summary>
        public void Complete(StiTask task)
        {
            try
            {
                var message = PopAndRemove(task);
                message?.Complete();
            }
            catch (MessagingException e)
            {
                throw new StiServerException(e.Message, e);
            }
        }

        /// <summary>Not supported.</summary>
        public void Delete(string key)
        {
            throw new StiNotSupportedException();
        }

        /// <summary>Renews a task lock (extends message).</summary>
        public void RenewLock(StiTask task)
        {
            try
            {
                // Pop leaves the entry in place, because the message must still be completed or
                // abandoned after the renewal.
                var message = Pop(task);
                message?.RenewLock();
            }
            catch (MessagingException e)
            {
                throw new StiServerException(e.Message, e);
            }
        }

        /// <summary>Sends a task.</summary>
        public void Send(StiTask task)
        {
            try
            {
                CreateIfNotExists();
                var client = GetQueueClient(Name);
                var message = new BrokeredMessage(task.SaveToString());
                // With a LockTime the message is scheduled, and Service Bus holds it until that
                // UTC time before it can be received.
                if (task.LockTime != null)
                    message.ScheduledEnqueueTimeUtc = task.LockTime.Value.ToUniversalTime();

                client.Send(message);
            }
            catch (MessagingException e)
            {
                throw new StiServerException(e.Message, e);
            }
        }

        /// <summary>Receive a task.</summary>
        public StiTask Receive(bool ignoreLockTime = false)
        {
            // This throws before any queue access takes place.
            if (ignoreLockTime)
                throw new StiNotSupportedException("Argument 'ignoreLockTime' is not supported!");

            try
            {
                CreateIfNotExists();
                var client = GetQueueClient(Name);
                if (client == null)
                    return null;

                // A null here means nothing arrived. An empty body below also yields null.
                var message = client.Receive();
                if (message == null)
                    return null;

                var serialized = message.GetBody<string>();
                if (string.IsNullOrEmpty(serialized))
                    return null;

                var task = StiTaskParserHelper.Load(serialized);

                // Caching the message is what lets Complete, Abandon and RenewLock find it later
                // through the task object.
                Push(message, task);
                return task;
            }
            catch (MessagingException e)
            {
                throw new StiServerException(e.Message, e);
            }
        }
        #endregion

        internal static QueueClient GetQueueClient(string name)
        {
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureServiceBusConnectionString))
                throw new StiServerException("Azure Service Bus connection string is not specified!", null);

            var queueClient = QueueClient.CreateFromConnectionString(StiServerConfig.Storage.AzureServiceBusConnectionString, name);
            if (queueClient == null)
                throw new StiServerException("Azure Service Bus is not configured correctly!", null);

            return queueClient;
        }

        internal static void CreateQueueIfNotExists(string name)
        {
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureServiceBusConnectionString))
                throw new StiServerException("Azure Service Bus connection string is not specified!", null);

            var namespaceManager = NamespaceManager.CreateFromConnectionString(StiServerConfig.Storage.AzureServiceBusConnectionString);
            if (namespaceManager == null)
                throw new StiServerException("Azure Service Bus is not configured correctly!", null);

            if (!namespaceManager.QueueExists(name))
            {
                // Duplicate detection, message time-to-live and lock duration come from
                // configuration. An existing queue is left as it is, even if its settings differ.
                var description = new QueueDescription(name)
                {
                    RequiresDuplicateDetection = true,
                    DefaultMessageTimeToLive = StiServerConfig.Storage.QueueMessageLifeTime,
                    LockDuration = StiServerConfig.Storage.QueueMessageLockDuration
                };

                namespaceManager.CreateQueue(description);
            }
        }

        private void Push(BrokeredMessage message, StiTask task)
        {
            lock (lockedObject)
            {
                // The Hashtable is keyed by the task object, so later lookups succeed only with a
                // key equal to the task that Receive returned.
                cachedMessages[task] = message;
            }
        }

        private BrokeredMessage Pop(StiTask task)
        {
            lock (lockedObject)
            {
                return cachedMessages[task] as BrokeredMessage;
            }
        }

        private BrokeredMessage PopAndRemove(StiTask task)
        {
            lock (lockedObject)
            {
                var message = cachedMessages[task] as BrokeredMessage;
                // The entry is removed only when found, so a second Complete or Abandon on the
                // same task finds nothing and does nothing.
                if (message != null) cachedMessages.Remove(task);
                return message;
            }
        }

        private void CreateIfNotExists()
        {
            lock (lockedObject)
            {
                // Checking and creating inside the lock keeps two threads from both creating the
                // same queue. The name is recorded only after CreateQueueIfNotExists returns, so a
                // failed creation is tried again on the next call.
                if (initializedNamesHash[Name] != null)
                    return;

                CreateQueueIfNotExists(Name);

                initializedNamesHash[Name] = Name;
            }
        }


        #region Constructors
        public StiAzureServiceBusQueue(string name)
        {
            Name = name;
        }
        #endregion


        #region Properties
        public string Name { get; private set; }
        #endregion
    }
}
