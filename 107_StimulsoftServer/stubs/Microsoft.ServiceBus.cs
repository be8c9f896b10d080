// Stand-in: the Azure Service Bus client (Microsoft.ServiceBus, Microsoft.ServiceBus.Messaging), the cloud queue and event
// hub service that the server's Azure queue and event hub name when the configuration picks them. No registry serves this
// client for net48 here and the service is not reached: every client and namespace manager refuses at once, so the Azure
// queue reports that the service bus is not available (the server's own queues are the database ones).
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.ServiceBus
{
    public sealed class NamespaceManager
    {
        public static NamespaceManager CreateFromConnectionString(string connectionString)
        {
            throw new NotSupportedException("Azure Service Bus is not available on this machine.");
        }

        public bool QueueExists(string path) => throw new NotSupportedException();

        public Messaging.QueueDescription CreateQueue(Messaging.QueueDescription description) => throw new NotSupportedException();

        public bool EventHubExists(string path) => throw new NotSupportedException();

        public Messaging.EventHubDescription CreateEventHub(Messaging.EventHubDescription description) => throw new NotSupportedException();

        public Messaging.EventHubDescription UpdateEventHub(Messaging.EventHubDescription description) => throw new NotSupportedException();
    }
}

namespace Microsoft.ServiceBus.Messaging
{
    public sealed class QueueClient
    {
        public static QueueClient CreateFromConnectionString(string connectionString, string path)
        {
            throw new NotSupportedException("Azure Service Bus is not available on this machine.");
        }

        public void Send(BrokeredMessage message) => throw new NotSupportedException();

        public BrokeredMessage Receive() => throw new NotSupportedException();
    }

    public sealed class EventHubClient
    {
        public static EventHubClient CreateFromConnectionString(string connectionString, string path)
        {
            throw new NotSupportedException("Azure Service Bus is not available on this machine.");
        }
    }

    public sealed class BrokeredMessage
    {
        public BrokeredMessage(object serializableObject)
        {
        }

        public int DeliveryCount => 0;

        public DateTime ScheduledEnqueueTimeUtc { get; set; }

        public T GetBody<T>() => throw new NotSupportedException();

        public void Abandon() => throw new NotSupportedException();

        public void Complete() => throw new NotSupportedException();

        public void RenewLock() => throw new NotSupportedException();
    }

    public sealed class MessagingException : Exception
    {
        public MessagingException(string message) : base(message)
        {
        }
    }

    public sealed class QueueDescription
    {
        public QueueDescription(string path)
        {
        }

        public bool RequiresDuplicateDetection { get; set; }

        public TimeSpan DefaultMessageTimeToLive { get; set; }

        public TimeSpan LockDuration { get; set; }
    }

    public sealed class EventHubDescription
    {
        public EventHubDescription(string path)
        {
        }

        public int PartitionCount { get; set; }

        public long MessageRetentionInDays { get; set; }

        public EntityStatus Status => EntityStatus.Disabled;

        public List<SharedAccessAuthorizationRule> Authorization { get; } = new List<SharedAccessAuthorizationRule>();
    }

    public enum EntityStatus
    {
        Active,
        Disabled
    }

    public enum AccessRights
    {
        Manage,
        Send,
        Listen
    }

    public sealed class SharedAccessAuthorizationRule
    {
        public SharedAccessAuthorizationRule(string keyName, string primaryKey, IEnumerable<AccessRights> rights)
        {
        }

        public static string GenerateRandomKey() => throw new NotSupportedException();
    }
}
