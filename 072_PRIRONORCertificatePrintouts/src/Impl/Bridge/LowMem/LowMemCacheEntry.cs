/*
 * Counts the users of one shared broker: the constructor wraps the broker in a
 * LowMemCachedBridgeBrokerDecorator and starts the count at 1, IncreaseUsage adds one for each
 * extra user, and each disposal of the wrapper subtracts one.
 */
using System;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge.LowMem
{
	public class LowMemCacheEntry
	{
		private readonly object _syncObj = new object();
		public int UsageCount { get; private set; } = 1;
		private readonly LowMemCachedBridgeBrokerDecorator _cachedBridgeBroker;

		public event EventHandler Disposed;

		public LowMemCacheEntry(IBridgeBroker broker)
		{
			if (broker == null)
			{
				throw new ArgumentNullException(nameof(broker));
			}
			_cachedBridgeBroker = new LowMemCachedBridgeBrokerDecorator(broker);
			_cachedBridgeBroker.Disposing += BrokerOnDisposing;
		}

		public IBridgeBroker Broker
		{
			get { return _cachedBridgeBroker; }
		}

		public void IncreaseUsage()
		{
			lock (_syncObj)
			{
				UsageCount++;
			}
		}

		private void BrokerOnDisposing(object sender, EventArgs e)
		{
			lock (_syncObj)
			{
				UsageCount--;
				// Example: with 2 users, one disposal leaves 1 and nothing is released; at zero
				// the handler unhooks itself, drops the wrapper and raises Disposed.
				if (UsageCount > 0)
				{
					return;
				}
				_cachedBridgeBroker.Disposing -= BrokerOnDisposing;
				_cachedBridgeBroker.Drop();
				if (Disposed == null)
				{
					return;
				}
				Disposed(this, EventArgs.Empty);
			}
		}
	}
}
