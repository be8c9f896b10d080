/*
 * Registers the bridge broker components with Windsor: a typed factory for resolving brokers, the
 * lock decorator, and one named broker per supported package contract version.
 */
using System;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using PRIRONOR.CastleWindsor.Extensions;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.PrintoutContract;

namespace PRIRONOR.CertificatePrintouts.WindsorInstallers
{
    public class BridgeInstaller : SafeWindsorInstaller
    {
        /// <inheritdoc />
        protected override void DoInstall(IWindsorContainer container, IConfigurationStore store)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            // The decorator is registered first, which makes it the default IBridgeBroker. Each
            // broker is transient, so every resolve creates a new instance. The names 4.1.0 and
            // 4.0.0 both map to the V4 broker.
            container.Register(Component
                .For<IPrintoutBridgeResolver>().AsFactory(new ByNameTypedFactoryComponentSelector())
                , Component.For<IBridgeBroker>().ImplementedBy<BridgeBrokerLockDecorator>().LifestyleTransient()
                , Component.For<IBridgeBroker>().ImplementedBy<PrintoutContract.V2.BridgeBroker>().Named("2.2.0").LifestyleTransient()
                , Component.For<IBridgeBroker>().ImplementedBy<PrintoutContract.V3.BridgeBroker>().Named("3.0.0").LifestyleTransient()
                , Component.For<IBridgeBroker>().ImplementedBy<PrintoutContract.V4.BridgeBroker>().Named("4.1.0").LifestyleTransient()
                , Component.For<IBridgeBroker>().ImplementedBy<PrintoutContract.V4.BridgeBroker>().Named("4.0.0").LifestyleTransient()
            );
        }
    }
}
