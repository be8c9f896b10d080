/*
 * Base for brokers that host a printout package in its own AppDomain and hand generation calls to
 * a keeper object created there. Initialize and Reinstall tear down any existing domain through
 * Cleanup, build a new domain rooted at the package folder, and let the subclass create its keeper
 * inside it. IsDisposed also marks that the current domain has been torn down: Cleanup sets it,
 * Reinstall clears it afterwards, and subclasses check it before generating. DisposeLockObj
 * serializes teardown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Castle.Core.Logging;
using PRIRONOR.CertificatePrintouts.Bridge;
using PRIRONOR.CertificatePrintouts.Bridge.Logger;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.PrintoutContract
{
    /// <summary>
    /// Provides common operations for all BridgeBroker implementations
    /// </summary>
    public abstract class BaseBridgeBroker : IBridgeBroker
    {
        protected object DisposeLockObj { get; } = new object();

        /// <inheritdoc />
        public IAdditionalDependencyProvider AdditionalDependencyProvider { get; set; } = NullAdditionalDependencyProvider.Instance;

        /// <inheritdoc />
        public Castle.Core.Logging.ILoggerFactory LoggerFactory { get; set; } = new NullLogFactory();

        /// <inheritdoc />
        public Castle.Core.Logging.ILogger Logger { get; set; } = Castle.Core.Logging.NullLogger.Instance;

        /// <summary>
        /// Volatile, so the unlocked first check in Cleanup and the checks in subclasses see writes
        /// made under the lock on other threads.
        /// </summary>
        private volatile Boolean _isDisposed = false;
        /// <summary>
        ///     Gets whether this broker instance is disposed or not.
        /// </summary>
        protected bool IsDisposed
        {
            get { return _isDisposed; }
            set { _isDisposed = value; }
        }

        private AppDomain _appDomain = null;

        /// <summary>
        /// Gets information about PrintoutDefinition
        /// </summary>
        public PrintoutPackageInfo PrintoutPackageInfo { get; }

        protected BaseBridgeBroker(PrintoutPackageInfo printoutDefinitionInfo)
        {
            PrintoutPackageInfo = printoutDefinitionInfo ?? throw new ArgumentNullException(nameof(printoutDefinitionInfo));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, as when called from the finalizer, this returns before any
        /// cleanup, so finalization does not unload the domain.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || IsDisposed)
            {
                return;
            }

            Cleanup();

            IsDisposed = true;
        }

        ~BaseBridgeBroker()
        {
            Dispose(false);
        }

        protected virtual ILogger CreateCrossDomainLogger()
        {
            // Example: a manifest named Pkg gives the logger name PRINT.Pkg; with no factory the
            // null logger is used.
            var logger = LoggerFactory?.Create($"PRINT.{PrintoutPackageInfo.Manifest.FullName}") ?? Castle.Core.Logging.NullLogger.Instance;
            var loggerType = logger.GetType();
            // The logger is handed into the other AppDomain, so it must either copy across by
            // serialization or be reached through a remoting proxy; any other logger is wrapped in
            // the decorator.
            if (loggerType.IsSerializable)
            {
                return logger;
            }
            if (logger is MarshalByRefObject)
            {
                return logger;
            }

            return new CrossDomainLoggerDecorator(logger);
        }

        public virtual void Initialize()
        {
            Reinstall();
        }

        public void Reinstall()
        {
            Logger.Info("BaseBridgeBroker :: Reinstalling bridge broker");
            try
            {
                // Cleanup does nothing when the flag is already set, so after Dispose this skips
                // teardown and goes straight to building a new domain.
                Cleanup();

                // ApplicationBase makes the new domain look for assemblies in the package folder.
                var setup = new AppDomainSetup
                {
                    ApplicationBase = PrintoutPackageInfo.PackageFolderPath,
                    LoaderOptimization = LoaderOptimization.MultiDomainHost
                };

                CreateAndInitializeAppDomain(PrintoutPackageInfo.Manifest.FullName, setup);
            }
            finally
            {
                // This runs even when domain creation throws, so the broker reports itself as
                // usable again either way.
                IsDisposed = false;
            }
        }

        public abstract Task<CertificatePrintoutGenerationResult> GeneratePrintout(CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken);

        protected virtual void CreateAndInitializeAppDomain(string name, AppDomainSetup setup)
        {
            var appDomainEvidence = new System.Security.Policy.Evidence(AppDomain.CurrentDomain.Evidence);
            // The friendly name comes from the manifest, and the evidence is a copy of the current
            // domain's.
            _appDomain = AppDomain.CreateDomain(friendlyName: PrintoutPackageInfo.Manifest.FullName, securityInfo: appDomainEvidence, info: setup);
            CreateBridgeKeeperFor(_appDomain);
        }

        protected abstract void CreateBridgeKeeperFor(AppDomain domain);

        protected void Cleanup()
        {
            if (IsDisposed)
            {
                return;
            }

            // Double-checked: the flag is tested again under the lock so two concurrent callers
            // cannot both tear down, and it is set before the work begins.
            lock (DisposeLockObj)
            {
                if (IsDisposed)
                {
                    return;
                }
                IsDisposed = true;

                
                Logger.Info("BaseBridgeBroker :: Cleaning up bridge broker");
                // The keeper is released before its domain is unloaded. Unload failures are logged
                // and swallowed, so the reference is still cleared.
                BridgeKeeperCleanup();

                Logger.Info("BaseBridgeBroker :: Cleaning up app-domain");
                try
                {
                    DropAppDomain();
                }
                catch (Exception e)
                {
                    Logger.Error("BaseBridgeBroker :: Error unloading app-domain", e);
                }
                _appDomain = null;
            }
        }

        protected abstract void BridgeKeeperCleanup();

        protected virtual void DropAppDomain()
        {
            if (_appDomain == null)
            {
                return;
            }

            AppDomain.Unload(_appDomain);
            GC.Collect();
        }
    }
}
