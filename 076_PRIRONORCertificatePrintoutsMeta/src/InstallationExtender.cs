/*
 * Provides an extension method that runs the printouts meta-info installer on a Windsor container
 * and returns that container, so calls can be chained.
 */
namespace PRIRONOR.CertificatePrintouts.MetaInfo.Windsor
{
    using System;
    using Castle.Windsor;

    public static class InstallationExtender {

        public static IWindsorContainer InstallPrintoutsMetaData(this IWindsorContainer container) {
            // A null container is rejected before any installation is attempted.
            if (container == null) {
                throw new ArgumentNullException(nameof(container));
            }
            container.Install(new RootPrintoutsMetaInfoInstaller());
            return container;
        }

    }

}
