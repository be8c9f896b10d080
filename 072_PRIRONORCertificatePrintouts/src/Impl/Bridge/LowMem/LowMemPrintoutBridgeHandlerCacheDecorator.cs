/*
 * Shares one broker per manifest full name among callers. GetBroker returns the cached entry's
 * broker, asking the wrapped handler for a new one on the first request and raising the entry's
 * usage count on later ones. Each caller disposes the broker it got; when the last one does, the
 * entry raises Disposed and this class removes it, so the next request builds a fresh broker.
 * Dictionary reads and writes take the _syncObj lock.
 */
using System;
using System.Collections.Generic;
using Castle.Core.Logging;
using PRIRONOR.CertificatePrintouts.Impl.Bridge.LowMem;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;
using PRIRONOR.CertificatePrintouts.MetaInfo.Windsor;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge.LowMem
{
	public class LowMemPrintoutBridgeHandlerCacheDecorator : IPrintoutBridgeHandler
	{
		private readonly IPrintoutBridgeHandler _decoratedPrintoutBridgeHandler;

		private readonly object _syncObj = new object();

		/// <summary>
		/// Keyed by manifest full name; an entry stays here until its usage count drops to zero.
		/// </summary>
		private readonly Dictionary<string, LowMemCacheEntry> _cachedEntries = new Dictionary<string, LowMemCacheEntry>();

		public ILogger Logger { get; set; } = NullLogger.Instance;


		public LowMemPrintoutBridgeHandlerCacheDecorator(IPrintoutBridgeHandler decoratedPrintoutBridgeHandler)
		{
			if (decoratedPrintoutBridgeHandler == null)
			{
				throw new ArgumentNullException(nameof(decoratedPrintoutBridgeHandler));
			}
			_decoratedPrintoutBridgeHandler = decoratedPrintoutBridgeHandler;
		}

		public IBridgeBroker GetBroker(PrintoutPackageInfo printoutDefinitionInfo)
		{
			if (printoutDefinitionInfo == null)
			{
				throw new ArgumentNullException(nameof(printoutDefinitionInfo));
			}
			var key = GetMemKey(printoutDefinitionInfo);
			lock (_syncObj)
			{
				LowMemCacheEntry cacheEntry;
				if (!_cachedEntries.TryGetValue(key, out cacheEntry))
				{
					Logger.Debug($"{nameof(LowMemPrintoutBridgeHandlerCacheDecorator)} :: Creating entry for broker with {key}");
					// The wrapped handler is called only on a cache miss and while the lock is
					// held, so callers asking at the same moment for the same key share one
					// broker.
					cacheEntry = new LowMemCacheEntry(_decoratedPrintoutBridgeHandler.GetBroker(printoutDefinitionInfo));
					cacheEntry.Disposed += CacheEntryOnDisposed;
					_cachedEntries.Add(key, cacheEntry);
					Logger.Debug($"{nameof(LowMemPrintoutBridgeHandlerCacheDecorator)} :: Entry for broker with {key} created");
				}
				else
				{
					Logger.Debug($"{nameof(LowMemPrintoutBridgeHandlerCacheDecorator)} :: Entry for broker with {key} found. Used {cacheEntry.UsageCount} times already.");
					// A hit adds one user, which balances the extra disposal that user will make
					// later.
					cacheEntry.IncreaseUsage();
				}

				return cacheEntry.Broker;
			}
		}

		private void CacheEntryOnDisposed(object sender, EventArgs e)
		{
			var entry = sender as LowMemCacheEntry;
			if (entry == null)
			{
				return;
			}
			// The key is recomputed from the broker's package info, so it has to match the key
			// GetBroker built from the info it was given.
			var key = GetMemKey(entry.Broker.PrintoutPackageInfo);
			Logger.Debug($"{nameof(LowMemPrintoutBridgeHandlerCacheDecorator)} :: Removing no longer used entry with {key}.");
			lock (_syncObj)
			{
				_cachedEntries.Remove(key);
			}
		}

		private static string GetMemKey(PrintoutPackageInfo printoutPackageInfo)
		{
			return printoutPackageInfo.Manifest.FullName;
		}
	}
}
