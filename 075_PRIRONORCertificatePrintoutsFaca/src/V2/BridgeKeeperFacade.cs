/*
 * Builds the Castle Windsor container behind the V2 printout bridge and forwards generation
 * requests into it. InitializeBridge wraps the logger and initializes the Stimulsoft license. It
 * then installs installers from this assembly, then from the V2 bridge assembly, then from the
 * package root assembly, and registers the container proxy and logger instances. Last, it runs the
 * base class's additional assembly and font registration. Generate resolves
 * IPrintoutDefinitionBridgeKeeper from that container on every call, so InitializeBridge must run
 * first.
 */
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
using PRIRONOR.CertificatePrintouts.Common.Facade;

using PRIRONOR.StiReports;

namespace PRIRONOR.CertificatePrintouts.Facade.V2
{
    public class BridgeKeeperFacade : BaseBridgeKeeperFacade, IPrintoutDefinitionBridgeKeeper
    {
        public BridgeKeeperFacade(string packageRootAssemblyPath, string[] assembliesToLoad) : base(packageRootAssemblyPath, assembliesToLoad) { }

        public void InitializeBridge(ILogger logger)
        {
            // A null logger becomes NullLogger.Instance, so the decorated logger registered below
            // always wraps a real instance.
            Logger = new CrossDomainSerializingLoggerDecorator(logger ?? NullLogger.Instance);

            StimulsoftLicense.InitializeLicense();

            Container = new WindsorContainer();
            Container.Install(FromAssembly.This());
            Container.Install(FromAssembly.Named(@"PRIRONOR.CertificatePrintouts.Bridge.V2", OrderedInstallersFactory.Instance));

            // Loaded by file path so its installers can be handed to the container after the
            // bridge installers.
            var assembly = Assembly.LoadFrom(PackageRootAssemblyPath);
            Container.Install(FromAssembly.Instance(assembly, OrderedInstallersFactory.Instance));

            Container.Register(
                Component.For<IContainerProxy>().Instance(new WindsorContainerProxy(Container)),
                Component.For<ILogger>().Instance(Logger)
            );
            RegisterAdditionalAssemblies();
            RegisterFonts();
        }
        public CertificatePrintoutGenerationResult Generate(string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, string culture = null)
        {
            return Container.Resolve<IPrintoutDefinitionBridgeKeeper>().Generate(dataPath, certificateCode, lang, outputStream, additionalData, culture);
        }
    }
}
