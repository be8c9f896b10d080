/*
 * Sets up the V4 bridge container the same way as V3 and forwards generation requests. A
 * CertificateStore value selecting the storage type is passed through to the resolved bridge
 * keeper. The settings provider and printout settings are registered as fallbacks, so installers
 * from the V4 bridge or package assembly can supply their own implementations that take
 * precedence. InitializeBridge has to run before Generate, which resolves the bridge keeper on
 * every call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using Castle.Core.Logging;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;

using PRIRONOR.CertificatePrintouts.Bridge.Logger;
using PRIRONOR.CertificatePrintouts.Bridge.PrintoutContract;
using PRIRONOR.CertificatePrintouts.Common.CastleWindsor;
using PRIRONOR.CertificatePrintouts.Common.Config;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;

using PRIRONOR.StiReports;

namespace PRIRONOR.CertificatePrintouts.Facade.V4
{
    public class BridgeKeeperFacade : BaseBridgeKeeperFacade, IPrintoutDefinitionBridgeKeeper
    {
        public BridgeKeeperFacade(string packageRootAssemblyPath, string[] assembliesToLoad) : base(packageRootAssemblyPath, assembliesToLoad) { }

        public void InitializeBridge(IContractPrintoutSettingsProvider settingsProvider, IPrintoutSettings printoutSettings, ILogger logger)
        {
            // These null checks still run even though both instances are only fallbacks, so
            // callers must always supply them.
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }
            if (printoutSettings == null)
            {
                throw new ArgumentNullException("printoutSettings");
            }
            Logger = new CrossDomainSerializingLoggerDecorator(logger ?? NullLogger.Instance);

            StimulsoftLicense.InitializeLicense();

            Container = new WindsorContainer();
            Container.Install(FromAssembly.This());
            Container.Install(FromAssembly.Named(@"PRIRONOR.CertificatePrintouts.Bridge.V4", OrderedInstallersFactory.Instance));

            var assembly = Assembly.LoadFrom(PackageRootAssemblyPath);
            Container.Install(FromAssembly.Instance(assembly, OrderedInstallersFactory.Instance));

            // IsFallback makes Windsor use these instances only when no other component for the
            // same service is registered, whatever order the installers ran in.
            Container.Register(
                Component.For<IContainerProxy>().Instance(new WindsorContainerProxy(Container)),
                Component.For<ILogger>().Instance(Logger),
                Component.For<IContractPrintoutSettingsProvider>().Instance(settingsProvider).IsFallback(),
                Component.For<IPrintoutSettings>().Instance(printoutSettings).IsFallback()
            );
            RegisterAdditionalAssemblies();
            RegisterFonts();
        }
        public CertificatePrintoutGenerationResult Generate(CertificateStore storageType, string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture = null)
        {
            // The storage type is forwarded first, matching the V4 interface's parameter order.
            return Container.Resolve<IPrintoutDefinitionBridgeKeeper>().Generate(storageType, dataPath, certificateCode, lang, outputStream, additionalData, userIdentity, culture);
        }
    }
}
