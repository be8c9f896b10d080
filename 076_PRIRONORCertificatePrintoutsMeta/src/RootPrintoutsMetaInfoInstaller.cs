/*
 * Registers the manifest reading services and a CertificateLanguage enum converter in a Windsor
 * container, through the DoInstall hook of the SafeWindsorInstaller base.
 */
namespace PRIRONOR.CertificatePrintouts.MetaInfo.Windsor
{
    using System;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using CastleWindsor.Extensions;
    using Manifest;
    using PRIRONOR.Certificates;
    using ValueMap;
    using ValueMap.EnumConverting;

    public class RootPrintoutsMetaInfoInstaller: SafeWindsorInstaller {

        protected override void DoInstall(IWindsorContainer container, IConfigurationStore store) {
            if (container == null) {
                throw new ArgumentNullException(nameof(container));
            }
            // IsDefault makes ManifestReaderManager the one resolved for IManifestReader when
            // several implementations are registered. The converter is built once here, set to
            // lower case, and Windsor hands out that same instance on every resolve.
            container.Register(
                Component.For<IManifestReader>()
                    .ImplementedBy<ManifestReaderManager>()
                    .IsDefault()
                    .LifestyleSingleton(),
                Component.For<IEnumConverter<CertificateLanguage>>()
                    .Instance(CachedEnumConverter.Create<CertificateLanguage>(StringCase.Lower)),
                Component.For<IManifestReaderFactory>()
                    .ImplementedBy<ManifestReaderFactory>()
                    .LifestyleSingleton());
        }

    }

}
