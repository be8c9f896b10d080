/*
 * Forwards package info, printout generation, Initialize and Reinstall to a wrapped broker.
 * Disposal and teardown are kept apart: Dispose only runs an empty virtual hook and leaves the
 * wrapped broker alive, while Drop disposes the wrapped broker. This lets
 * MemCachePrintoutBridgeHandlerCacheDecorator hand one wrapper to many callers that dispose it
 * after use, and end the real broker itself through Drop when the cache entry is removed.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge
{
    public abstract class CachedBridgeBrokerDecorator : IBridgeBroker, System.IDisposable
    {
        protected IBridgeBroker DecoratedBridgeBroker { get; }

        protected CachedBridgeBrokerDecorator(IBridgeBroker decoratedBridgeBroker)
        {
            DecoratedBridgeBroker = decoratedBridgeBroker;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Empty hook for subclasses; the base wrapper releases nothing of its own here, and the
        /// wrapped broker is not touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public PrintoutPackageInfo PrintoutPackageInfo => DecoratedBridgeBroker.PrintoutPackageInfo;

        public async Task<CertificatePrintoutGenerationResult> GeneratePrintout(CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken)
        {
            return await DecoratedBridgeBroker.GeneratePrintout(storageType, dataPath, pdfStream, certificate, language, additionalData, userIdentity, culture, cancellationToken).ConfigureAwait(false);
        }

        public void Initialize() => DecoratedBridgeBroker.Initialize();

        public void Reinstall() => DecoratedBridgeBroker.Reinstall();

        public void Drop() => DecoratedBridgeBroker.Dispose();
    }
}
