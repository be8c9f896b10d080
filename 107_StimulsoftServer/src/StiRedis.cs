/*
 * Holds one process-wide Redis connection, opened lazily from the configured Azure Redis
 * connection string. GetCache hands out database handles; it checks the configuration first and
 * logs any failure before rethrowing it.
 */
using System;
using System.Web;
using Stimulsoft.Base;
using Stimulsoft.Server;
using StackExchange.Redis;

namespace Stimulsoft.Server
{
    public static class StiRedis
    {
        #region Fields

        private static object lockObject = new object();

        /// <summary>
        /// The Lazy wrapper connects on the first read of Connection. If that connect throws, the
        /// Lazy keeps the exception and rethrows it on every later read.
        /// </summary>
        private static Lazy<ConnectionMultiplexer> lazyConnection = new Lazy<ConnectionMultiplexer>(() =>
        {
            return ConnectionMultiplexer.Connect(StiServerConfig.Storage.AzureRedisConnectionString);
        });

        #endregion

        internal static IDatabase GetCache()
        {
            lock (lockObject)
            {
                try
                {
                    // The string is checked before Connection is touched, so a blank setting fails
                    // with StiServerException without attempting a connection.
                    if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureRedisConnectionString))
                        throw new StiServerException("Azure Redis connection string is not specified!", null);

                    var cacheClient = StiRedis.Connection.GetDatabase();
                    if (cacheClient == null)
                        throw new StiServerException("Azure Redis is not configured correctly!", null);

                    return cacheClient;
                }
                catch (Exception e)
                {
                    StiLog.Azure.WriteError(e);
                    throw;
                }
            }
        }

        #region Properties.Static
        public static ConnectionMultiplexer Connection
        {
            get
            {
                return lazyConnection.Value;
            }
        }
        #endregion
    }
}
