/*
 * Sets up a container the same way as the V2 facade, but targets the V3 bridge assembly. It also
 * registers a caller-supplied settings provider and printout settings as fixed instances, so
 * bridge components can depend on them. InitializeBridge must complete before Generate. Generate
 * resolves IPrintoutDefinitionBridgeKeeper from the container on each call and forwards all
 * arguments, which now include the user identity.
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

using PRIRONOR.StiReports;

namespace PRIRONOR.CertificatePrintouts.Facade.V3
{
    public class BridgeKeeperFacade : BaseBridgeKeeperFacade, IPrintoutDefinitionBridgeKeeper
    {
        public BridgeKeeperFacade(string packageRootAssemblyPath, string[] assembliesToLoad) : base(packageRootAssemblyPath, assembliesToLoad) { }

        public void InitializeBridge(IContractPrintoutSettingsProvider settingsProvider, IPrintoutSettings printoutSettings, ILogger logger)
        {
            // Both settings are checked before any state is touched, so a rejected call leaves
            // Logger and Container as they were.
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }
            if (printoutSettings == null)
            {
                throw new ArgumentNullException("printoutSettings");
            }
            // When no logger is given, the decorator wraps NullLogger.Instance; the same decorated
            // instance is registered in the container below.
            Logger = new CrossDomainSerializingLoggerDecorator(logger ?? NullLogger.Instance);

            StimulsoftLicense.InitializeLicense();

            Container = new WindsorContainer();
            Container.Install(FromAssembly.This());
            Container.Install(FromAssembly.Named(@"PRIRONOR.CertificatePrintouts.Bridge.V3", OrderedInstallersFactory.Instance));

            // Installers from the package root assembly run after those of the V3 bridge assembly.
            var assembly = Assembly.LoadFrom(PackageRootAssemblyPath);
            Container.Install(FromAssembly.Instance(assembly, OrderedInstallersFactory.Instance));

            // Instance registrations hand these exact objects to every component that depends on
            // the service.
            Container.Register(
                Component.For<IContainerProxy>().Instance(new WindsorContainerProxy(Container)),
                Component.For<ILogger>().Instance(Logger),
                Component.For<IContractPrintoutSettingsProvider>().Instance(settingsProvider),
                Component.For<IPrintoutSettings>().Instance(printoutSettings)
            );
            RegisterAdditionalAssemblies();
            RegisterFonts();
        }
        public CertificatePrintoutGenerationResult Generate(string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture = null)
        {
            return Container.Resolve<IPrintoutDefinitionBridgeKeeper>().Generate(dataPath, certificateCode, lang, outputStream, additionalData, userIdentity, culture);
        }
    }
}
