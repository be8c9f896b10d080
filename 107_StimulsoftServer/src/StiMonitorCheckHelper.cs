/*
 * Runs a round-trip health check for a web or system worker part against one backing service. Each
 * check sends or writes a probe and reads it back: a message through the check queue, a signal
 * through the signal hub, three bytes in binary storage, or a log record in the database. The
 * queue and signal checks pass without probing when that service type is not configured. The
 * storage and database probes are deleted in a finally block, whether the check passes or throws.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiMonitorCheckHelper
    {
        #region Methods.Static
        public static StiTaskResult CheckWebAndSystemWorkers(StiServerPart part)
        {
            // Web and system worker parts share the same check; any other part throws.
            switch (part)
            {
                case StiServerPart.WebWorkerAzureRedis:
                case StiServerPart.SystemWorkerAzureRedis:
                    return CheckWorkerAzureRedis();

                case StiServerPart.WebWorkerAzureServiceBus:
                case StiServerPart.SystemWorkerAzureServiceBus:
                    return CheckWorkerAzureServiceBus();

                case StiServerPart.WebWorkerBinaryStorage:
                case StiServerPart.SystemWorkerBinaryStorage:
                    return CheckWorkerBinaryStorage();

                case StiServerPart.WebWorkerDatabase:
                case StiServerPart.SystemWorkerDatabase:
                    return CheckWorkerDatabase();

                default:
                    throw StiNotRecognizedException.Get(part);
            }
        }

        private static StiTaskResult CheckWorkerAzureServiceBus()
        {
            if (StiServerConfig.Storage.ServiceBusType != StiServiceBusType.AzureServiceBus) 
                return StiTaskResult.MakeFine();

            var msg = new StiMonitorTasks.Check();
            StiChecks.Queue.Send(msg);
            var result = StiChecks.Queue.Receive(false);
            // Passes when any message comes back from the queue; its content is not compared.
            return StiTaskResult.Make(result != null);
        }

        private static StiTaskResult CheckWorkerAzureRedis()
        {
            if (StiServerConfig.Storage.SignalsType != StiSignalsType.AzureRedis) 
                return StiTaskResult.MakeFine();

            // Fresh keys make the probe signal unique to this check.
            var userKey = StiKeyHelper.GenerateKey();
            var sessionKey = StiKeyHelper.GenerateKey();

            var signal = new StiMonitorSignals.NewLog()
            {
                UserKey = userKey,
                OwnerUserKey = userKey,
                SessionKey = sessionKey
            };

            StiSignalHub.Send(signal);

            var signals = StiSignalHub.FetchAndProcessAll(signal.SessionKey);
            // Passes only when exactly one signal comes back and its user, owner and session keys
            // match the probe.
            return StiTaskResult.Make(signals != null && signals.Count == 1
                && signals[0].UserKey == signal.UserKey && signals[0].OwnerUserKey == signal.OwnerUserKey
                && signals[0].SessionKey == signal.SessionKey);
        }

        private static StiTaskResult CheckWorkerBinaryStorage()
        {
            var resKey = StiKeyHelper.GenerateKey();
            try
            {
                var arr = new byte[] { 1, 2, 3 };
                StiChecks.Resource.Save(resKey, arr);

                arr = StiChecks.Resource.Get(resKey);
                // Checks that the resource exists and that the exact three bytes come back.
                return StiTaskResult.Make(StiChecks.Resource.Exists(resKey) && arr != null && arr.Length == 3
                            && arr[0] == 1 && arr[1] == 2 && arr[2] == 3);
            }
            finally
            {
                StiChecks.Resource.Delete(resKey);
            }
        }

        private static StiTaskResult CheckWorkerDatabase()
        {
            var log = new StiLogElement() { Source = StiLogSource.System, Message = "Check" };
            try
            {
                StiLogs.Table.Create(log);
                // The log's Key is read after Create; the check passes when a record with that key
                // exists.
                return StiTaskResult.Make(StiLogs.Table.Exists(log.Key));
            }
            finally
            {
                StiLogs.Table.Delete(log.Key);
            }
        }
        #endregion
    }
}
