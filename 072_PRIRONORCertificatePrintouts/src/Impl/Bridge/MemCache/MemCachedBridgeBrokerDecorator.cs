/*
 * Concrete wrapper stored by the memory cache, adding nothing to the base decorator's forwarding.
 */
namespace PRIRONOR.CertificatePrintouts.Impl.Bridge.MemCache
{
    public sealed class MemCachedBridgeBrokerDecorator : CachedBridgeBrokerDecorator
    {
        public MemCachedBridgeBrokerDecorator(IBridgeBroker decoratedBridgeBroker)
            : base(decoratedBridgeBroker)
        {
        }
    }
}
