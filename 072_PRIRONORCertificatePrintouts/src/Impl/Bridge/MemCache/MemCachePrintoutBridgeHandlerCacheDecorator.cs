/*
 * Caches one broker per manifest full name in a private MemoryCache, so repeated requests for the
 * same package reuse a broker the inner handler built instead of asking it for a new one.
 * GetBroker wraps each new broker in MemCachedBridgeBrokerDecorator, whose Dispose does not reach
 * the inner broker. The real teardown happens in the removal callback, which calls Drop once the
 * sliding expiration lapses or the entry is removed some other way. A lock around creation means
 * concurrent misses on one key build a single broker.
 */
using System;
using System.Runtime.Caching;

using PRIRONOR.CertificatePrintouts.Config;
using PRIRONOR.CertificatePrintouts.MetaInfo;

using Castle.Core.Logging;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge.MemCache
{
    public class MemCachePrintoutBridgeHandlerCacheDecorator : IPrintoutBridgeHandler
    {
        public ILogger Logger { get; set; } = NullLogger.Instance;

        private readonly IPrintoutBridgeHandler _decoratedBridgeHandler;
        private readonly MemoryCache _cache;
        /// <summary>
        /// One policy is shared by every entry; with sliding expiration an entry lives until it
        /// goes unread for the whole duration, and each read restarts that clock.
        /// </summary>
        private readonly CacheItemPolicy _cachePolicy;
        private static readonly TimeSpan DefaultCacheDuration = TimeSpan.FromMinutes(3);
        private readonly object _lockObj = new object();

        public MemCachePrintoutBridgeHandlerCacheDecorator(IPrintoutBridgeHandler decoratedBridgeHandler,
            IPrintoutDefinitionSettings printoutsSettings)
        {
            _decoratedBridgeHandler =
                decoratedBridgeHandler ?? throw new ArgumentNullException(nameof(decoratedBridgeHandler));
            _cache = new MemoryCache("BridgeHandlerCache");
            // Falls back to three minutes when no settings object is given or it yields no
            // duration.
            _cachePolicy = new CacheItemPolicy
            {
                SlidingExpiration = printoutsSettings?.CacheDuration ?? DefaultCacheDuration,
                RemovedCallback = OnCacheEntryRemoved
            };
        }

        public IBridgeBroker GetBroker(PrintoutPackageInfo printoutDefinitionInfo)
        {
            if (printoutDefinitionInfo == null)
            {
                throw new ArgumentNullException(nameof(printoutDefinitionInfo));
            }

            var memKey = GetMemKey(printoutDefinitionInfo);

            Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: Trying to find a cached bridge handler " + memKey);

            // Fast path without the lock: a hit returns at once, so only misses contend for
            // _lockObj.
            var broker = _cache[memKey] as MemCachedBridgeBrokerDecorator;

            if (broker == null)
            {
                Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: Cached bridge handler " + memKey + " not found. Creating.");
                lock (_lockObj)
                {
                    // Read again under the lock because another thread may have added the entry
                    // between the first read and entering the lock; without this recheck two inner
                    // brokers could be built for one key.
                    broker = _cache[memKey] as MemCachedBridgeBrokerDecorator;
                    if (broker == null)
                    {
                        // If the inner handler throws, nothing is added to the cache, so the next
                        // call for this key tries again.
                        broker = new MemCachedBridgeBrokerDecorator(_decoratedBridgeHandler.GetBroker(printoutDefinitionInfo));
                        Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: Adding bridge handler {memKey} to cache. Cache duration {_cachePolicy.SlidingExpiration} ");
                        _cache.Add(memKey, broker, _cachePolicy);
                    }
                }
            }
            else
            {
                Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: Cached bridge handler {memKey} found");
            }

            return broker;
        }

        private void OnCacheEntryRemoved(CacheEntryRemovedArguments arguments)
        {
            if (arguments == null)
            {
                return;
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: removing handler {arguments.CacheItem.Key} from cache. Reason: {arguments.RemovedReason}");
            }

            // Values of any other type are left alone. Callers that still hold this wrapper keep a
            // reference whose inner broker has now been disposed.
            var broker = arguments.CacheItem.Value as MemCachedBridgeBrokerDecorator;
            if (broker != null)
            {
                broker.Drop();

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"{nameof(MemCachePrintoutBridgeHandlerCacheDecorator)} :: Handler {arguments.CacheItem.Key} cleaned up");
                }
            }

            arguments.Source.Contains(arguments.CacheItem.Key);
        }

        /// <summary>
        /// Packages whose manifests share a full name share one cached broker.
        /// </summary>
        private static string GetMemKey(PrintoutPackageInfo printoutPackageInfo) => printoutPackageInfo.Manifest.FullName;
    }
}
