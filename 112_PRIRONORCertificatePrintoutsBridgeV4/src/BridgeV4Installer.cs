using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using PRIRONOR.CastleWindsor.Extensions;
using PRIRONOR.CertificatePrintouts.Facade.V4;

namespace PRIRONOR.CertificatePrintouts.Bridge.V4
{
    /// <summary>
    /// Registers the report engine's keeper as the printout of a package that registers none of its own.
    /// </summary>
    public class BridgeV4Installer : SafeWindsorInstaller
    {
        protected override void DoInstall(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IPrintoutDefinitionBridgeKeeper>().ImplementedBy<StiReportPrintoutKeeper>().IsFallback().LifestyleTransient());
        }
    }
}
