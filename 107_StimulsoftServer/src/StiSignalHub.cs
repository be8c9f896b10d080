/*
 * Routes signal reads and writes to either the cache store or the SQL table store. The store is
 * chosen on every call from StiServerConfig.Storage.SignalsType, and any other value throws
 * StiNotRecognizedException.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiSignalHub
    {
        /// <summary>
        /// Returns the signals for the given session from the selected store and leaves their
        /// processing to that store's FetchAndProcessAll.
        /// </summary>
        internal static List<StiSignal> FetchAndProcessAll(string sessionKey)
        {
            switch (StiServerConfig.Storage.SignalsType)
            {
                case StiSignalsType.Cache:
                    return StiSignals.Cache.FetchAndProcessAll(sessionKey);

                case StiSignalsType.SqlTable:
                    return StiSignals.Table.FetchAndProcessAll(sessionKey);

                default:
                    throw StiNotRecognizedException.Get(StiServerConfig.Storage.SignalsType);
            }
        }

        internal static void Send(StiSignal signal)
        {
            switch (StiServerConfig.Storage.SignalsType)
            {
                case StiSignalsType.Cache:
                    StiSignals.Cache.Send(signal);
                    break;

                case StiSignalsType.SqlTable:
                    // For the table store, sending a signal means creating a row for it.
                    StiSignals.Table.Create(signal);
                    break;

                default:
                    throw StiNotRecognizedException.Get(StiServerConfig.Storage.SignalsType);
            }
        }
    }
}
