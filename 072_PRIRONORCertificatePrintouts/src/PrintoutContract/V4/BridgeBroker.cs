/*
 * Broker for version 4 printout packages. Its lifecycle matches the version 3 broker, but the
 * certificate store is not restricted and is passed through to the keeper. The keeper is created
 * inside the base class's AppDomain from the keeper assembly that sits beside this one. It is
 * given the package entry assembly and any extra assemblies, initialized with settings and a
 * cross-domain logger, and then given extra services. Teardown disposes the keeper and logs any
 * failure before the domain is unloaded.
 */
using System;
using System.Threading.Tasks;

namespace PRIRONOR.CertificatePrintouts.PrintoutContract.V4
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Threading;
    using PRIRONOR.CertificatePrintouts.Common.Facade;
    using PRIRONOR.CertificatePrintouts.Facade.V4;
    using PRIRONOR.CertificatePrintouts.Impl;
    using BridgeBrokerBase = PrintoutContract.BaseBridgeBroker;

    public sealed class BridgeBroker : BridgeBrokerBase
    {
        private readonly IContractPrintoutSettingsProvider _dataSettingsProvider;
        private readonly Common.Config.IPrintoutSettings _printoutSettings;
        private BridgeKeeperFacade _bridgeKeeper;

        public BridgeBroker(PrintoutPackageInfo printoutDefinitionInfo, IContractPrintoutSettingsProvider dataSettingsProvider, Common.Config.IPrintoutSettings printoutSettings) : base(printoutDefinitionInfo)
        {
            _dataSettingsProvider = dataSettingsProvider;
            _printoutSettings = printoutSettings;
        }

        public override Task<CertificatePrintoutGenerationResult> GeneratePrintout(MetaInfo.CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken)
        {
            // The disposed flag is checked before validation and again just before the keeper is
            // used, because a concurrent teardown sets the keeper field to null.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BridgeBroker), "Instance already disposed");
            }
            if (userIdentity == null)
            {
                throw new ArgumentNullException(nameof(userIdentity));
            }

            // Throws for null additional data; the dictionary itself is left unchanged.
            PrepareAdditionalData(additionalData, userIdentity);

            if (IsDisposed) throw new ObjectDisposedException(nameof(BridgeBroker), "Instance already disposed");

            // storageType is passed to the keeper unchecked, so store support is decided inside
            // the package domain. The keeper call completes before the task is created.
            return Task.FromResult(_bridgeKeeper.Generate(storageType, dataPath, certificate, language, pdfStream, additionalData, userIdentity, culture));
        }

        private void PrepareAdditionalData(IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity)
        {
            if (additionalData == null)
            {
                throw new ArgumentNullException(nameof(additionalData));
            }
            if (userIdentity == null)
            {
                throw new ArgumentNullException(nameof(userIdentity));
            }
        }

        protected override void CreateBridgeKeeperFor(AppDomain domain)
        {
            // A null directory becomes empty, which leaves the keeper path as the bare file name.
            var currentAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (currentAssemblyDirectory == null)
            {
                currentAssemblyDirectory = string.Empty;
            }
            // Example: folder pkg and entry Print.dll give pkg\Print.dll.
            var customerAssemblyLocation = Path.Combine(PrintoutPackageInfo.PackageFolderPath, PrintoutPackageInfo.Manifest.EntryAssemblyName);
            var keeperType = typeof(BridgeKeeperFacade);
            var keeperAssemblyLocation = Path.Combine(currentAssemblyDirectory, keeperType.Assembly.GetName().Name + ".dll");
            try
            {
                var typeName = keeperType.FullName;
                if (string.IsNullOrEmpty(typeName))
                {
                    throw new InvalidOperationException("Unable to get typename of PrintoutDefinitionBridgeKeeper");
                }

                // Creates the keeper in the target domain through its constructor. It passes the
                // entry path and either the provider's assembly list or an empty array.
                var handle = domain.CreateInstanceFrom(keeperAssemblyLocation,
                                                typeName: typeName,
                                                ignoreCase: false,
                                                bindingAttr: BindingFlags.CreateInstance,
                                                binder: null,
                                                args: new object[]
                                                {
                                                    customerAssemblyLocation, AdditionalDependencyProvider?.GetAssembliesFor(PrintoutPackageInfo.Manifest) ?? System.Array.Empty<string>()
                                                },
                                                culture: CultureInfo.CurrentCulture,
                                                activationAttributes: null
                );
                // Later calls go through this unwrapped reference, which is a proxy when the
                // keeper lives in the other domain.
                _bridgeKeeper = (BridgeKeeperFacade)handle.Unwrap();
                _bridgeKeeper.InitializeBridge(
                    settingsProvider: PRIRONOR.CertificatePrintouts.Bridge.BaseContractPrintoutSettingsProvider.Wrap(_dataSettingsProvider),
                    printoutSettings: BasePrintoutSettings.FromPrintoutSettings(_printoutSettings),
                    logger: CreateCrossDomainLogger()
                );
                // Services are registered only after InitializeBridge has run.
                _bridgeKeeper.RegisterAdditionalServices(AdditionalDependencyProvider?.GetServicesFor(PrintoutPackageInfo.Manifest) ?? System.Array.Empty<object>());
            }
            catch (Exception e)
            {
                // Logged and then rethrown to the caller of Initialize or Reinstall.
                Logger.Error("BridgeBroker :: Error creating bridge keeper", e);
                throw;
            }
        }

        protected override void BridgeKeeperCleanup()
        {
            Logger.Info("BridgeBroker :: Cleaning up bridge keeper");
            try
            {
                // A failure here is only a warning, so the base can still unload the domain; the
                // field is cleared either way.
                _bridgeKeeper?.Dispose();
            }
            catch (Exception e)
            {
                Logger.Warn("BridgeBroker :: Error disposing bridge keeper", e);
            }
            _bridgeKeeper = null;
        }
    }
}
