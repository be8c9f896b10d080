/*
 * Registers the core printout services with Windsor. It first installs from the assembly that
 * holds CertificateLanguage and adds the printout metadata and the settings read from app
 * settings. It then picks a caching decorator for the bridge handler. Finally it registers the
 * named logger, a resolver factory, and the singleton services for definitions, packages,
 * processing and certificate XML reading.
 */
using System;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using PRIRONOR.CastleWindsor.Extensions;
using PRIRONOR.CertificatePrintouts.Common.CastleWindsor;
using PRIRONOR.CertificatePrintouts.Common.Config;
using PRIRONOR.CertificatePrintouts.Config;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.Impl.Bridge;
using PRIRONOR.CertificatePrintouts.Impl.Bridge.LowMem;
using PRIRONOR.CertificatePrintouts.Impl.Bridge.MemCache;
using PRIRONOR.CertificatePrintouts.Impl.DefRepo;
using PRIRONOR.CertificatePrintouts.Impl.Generating;
using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo.Windsor;

namespace PRIRONOR.CertificatePrintouts.WindsorInstallers
{
    public class MainInstaller : SafeWindsorInstaller
    {
        /// <inheritdoc />
        protected override void DoInstall(IWindsorContainer container, IConfigurationStore store)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            container.Install(Castle.Windsor.Installer.FromAssembly.Containing<Certificates.CertificateLanguage>())
                     .InstallPrintoutsMetaData()
                     .Register(Component.For<IPrintoutDefinitionSettings>().FromAppSettings())
                     .Register(Component.For<IPrintoutSettings>().ImplementedBy<Common.Facade.BasePrintoutSettings>().FromAppSettings());

            // Must come after the settings registration, because it resolves
            // IPrintoutDefinitionSettings. It must also come before PrintoutBridgeHandler, so that
            // the decorator is registered first and becomes the default IPrintoutBridgeHandler.
            InstallBridgeBrokerCache(container);

            container.Register(Component
                .For<INamedLogger>()
                .ImplementedBy<NamedLogger>()
                .LifestyleTransient());
            // The definition cache is one singleton registered for both the provider and the
            // manager interface, so both share the same instance.
            container.Register(Component
                .For<IResolverFactory>().AsFactory()
                , Component.For<IPackagesInfoRepository>().ImplementedBy<PackagesInfoRepository>().LifestyleSingleton()
                , Component.For<ICertPrintoutProcessManager>().ImplementedBy<CertPrintoutProcessManager>().LifestyleSingleton()
                , Component.For<ICertPrintoutDefinitionProvider, ICertPrintoutDefinitionManager>().ImplementedBy<CertPrintoutDefinitionCache>().LifestyleSingleton()
                , Component.For<IPrintoutBridgeHandler>().ImplementedBy<PrintoutBridgeHandler>().LifestyleSingleton()
                , Component.For<ICertPrintoutDefinitionsReader>().ImplementedBy<CertPrintoutDefinitionsReader>().LifestyleSingleton()
                , Component.For<ICertificateXmlReader>().ImplementedBy<CertificateXmlReader>().LifestyleSingleton()
            );
        }

        private static void InstallBridgeBrokerCache(IWindsorContainer container)
        {
            var settings = container.Resolve<IPrintoutDefinitionSettings>();
            // The memory cache is used only in a 64-bit process with caching on or unset; a 32-bit
            // process, or CacheEnabled set to false, gets the low-memory decorator. Example: a
            // 32-bit process with CacheEnabled true takes the else branch.
            if(Environment.Is64BitProcess && (settings.CacheEnabled ?? true))
            {
                container.Register(Component.For<IPrintoutBridgeHandler>().ImplementedBy<MemCachePrintoutBridgeHandlerCacheDecorator>().LifestyleSingleton());
            }
            else
            {
                container.Register(Component.For<IPrintoutBridgeHandler>().ImplementedBy<LowMemPrintoutBridgeHandlerCacheDecorator>().LifestyleSingleton());
            }
        }
    }
}
