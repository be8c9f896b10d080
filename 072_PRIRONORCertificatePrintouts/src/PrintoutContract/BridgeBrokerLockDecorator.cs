/*
 * Wraps another broker in a reader-writer lock. Generation calls can run together, while
 * Initialize, Reinstall and Dispose run alone and wait for them to finish. The read lock is held
 * only while the inner call returns its task; for brokers that finish synchronously, that covers
 * the whole generation. Reinstall uses an installation id to merge concurrent reinstall requests
 * into one.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.PrintoutContract
{
    public class BridgeBrokerLockDecorator : IBridgeBroker
    {
        protected System.Guid InstallationId { get; set; }
        /// <summary>
        /// NoRecursion: a thread that already holds the lock and tries to enter it again gets a
        /// LockRecursionException.
        /// </summary>
        protected System.Threading.ReaderWriterLockSlim Lock { get; } = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.NoRecursion);
        private readonly IBridgeBroker _decoratedBridgeBroker;

        public BridgeBrokerLockDecorator(IBridgeBroker decoratedBridgeBroker)
        {
            _decoratedBridgeBroker = decoratedBridgeBroker ?? throw new System.ArgumentNullException("decoratedBridgeBroker");
        }
        public PrintoutPackageInfo PrintoutPackageInfo => _decoratedBridgeBroker.PrintoutPackageInfo;

        public Task<CertificatePrintoutGenerationResult> GeneratePrintout(CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken)
        {
            Lock.EnterReadLock();
            try
            {
                return _decoratedBridgeBroker.GeneratePrintout(storageType, dataPath, pdfStream, certificate, language, additionalData, userIdentity, culture, cancellationToken);
            }
            finally
            {
                Lock.ExitReadLock();
            }
        }
        public void Initialize()
        {
            Lock.EnterWriteLock();
            try
            {
                _decoratedBridgeBroker.Initialize();
            }
            finally
            {
                Lock.ExitWriteLock();
            }
        }
        public void Reinstall()
        {
            // The id is read before waiting for the lock. If two threads both read id A, the first
            // reinstalls and sets B; the second then sees that A differs from B and skips, because
            // the broker was just rebuilt.
            var installationId = InstallationId;
            Lock.EnterWriteLock();
            try
            {
                if (installationId == InstallationId)
                {
                    _decoratedBridgeBroker.Reinstall();
                    InstallationId = System.Guid.NewGuid(); 
                }
            }
            finally
            {
                Lock.ExitWriteLock();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private volatile bool _disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed || !disposing)
            {
                return;
            }

            Lock.EnterWriteLock();
            try
            {
                _decoratedBridgeBroker.Dispose();
            }
            finally
            {
                Lock.ExitWriteLock();
            }

            // The lock is disposed only after the write lock is released, because disposing a held
            // ReaderWriterLockSlim throws.
            Lock.Dispose();
            _disposed = true;
        }

        ~BridgeBrokerLockDecorator()
        {
            Dispose(false);
        }
    }
}
