/*
 * Provides Azure Event Hub access. GetEventHubClient wraps the client factory for a given
 * connection string and hub name. CreateEventHubIfNotExists uses the configured Service Bus
 * connection string to create a missing hub with fixed settings and, once the hub is active,
 * attaches a send-only rule and a listen-only rule. Nothing is changed when the hub already
 * exists.
 */
using System.Net;
using Stimulsoft.Base;
using Stimulsoft.Server;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;

namespace Stimulsoft.Server
{
    public class StiAzureEventHub
    {
        public static EventHubClient GetEventHubClient(string connectionString, string name)
        {
            return EventHubClient.CreateFromConnectionString(connectionString, name);
        }

        public static void CreateEventHubIfNotExists(string name)
        {
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureServiceBusConnectionString))
                throw new StiServerException("Azure Service Bus connection string is not specified!", null);

            // A blank connection string and a null manager both end in StiServerException, so the
            // existence check is never reached without a namespace manager.
            var map = NamespaceManager.CreateFromConnectionString(StiServerConfig.Storage.AzureServiceBusConnectionString);
            if (map == null)
                throw new StiServerException("Azure Service Bus is not configured correctly!", null);

            if (!map.EventHubExists(name))
            {
                // The two partitions and the one day of retention are fixed here rather than read
                // from StiServerConfig.
                var description = new EventHubDescription(name)
                {
                    PartitionCount = 2,
                    MessageRetentionInDays = 1
                };

                var result = map.CreateEventHub(description);
                if (result.Status == EntityStatus.Active)
                {
                    // A fresh description carrying only the name is sent back with the two rules.
                    // The generated keys are not returned or stored by this method, and if the new
                    // hub is not Active no rules are added.
                    var accessRules = new EventHubDescription(name);

                    var senderKey = SharedAccessAuthorizationRule.GenerateRandomKey();
                    var senderRule = new SharedAccessAuthorizationRule("sender", senderKey, new[] { AccessRights.Send });
                    accessRules.Authorization.Add(senderRule);

                    var receiverKey = SharedAccessAuthorizationRule.GenerateRandomKey();
                    var receiverRule = new SharedAccessAuthorizationRule("receiver", receiverKey, new[] { AccessRights.Listen });
                    accessRules.Authorization.Add(receiverRule);

                    map.UpdateEventHub(accessRules);
                }
            }
        }
    }
}
