/*
 * Extends the cached broker decorator with a Disposing event, raised after the base disposal and
 * only when Dispose(bool) gets true, which lets LowMemCacheEntry count each release.
 */
using System;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge.LowMem
{
	public sealed class LowMemCachedBridgeBrokerDecorator : CachedBridgeBrokerDecorator
	{
		public LowMemCachedBridgeBrokerDecorator(IBridgeBroker decoratedBridgeBroker) : base(decoratedBridgeBroker)
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!disposing)
			{
				return;
			}
			if (Disposing != null)
			{
				Disposing(this, EventArgs.Empty);
			}
		}

		public event EventHandler Disposing;
	}
}
