using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace PRIRONOR.CastleWindsor.Extensions
{
    /// <summary>
    /// An installer that installs into a container once: installed again into the same container (an assembly's installers
    /// run by two callers), it does nothing.
    /// </summary>
    public abstract class SafeWindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            var marker = "installed:" + GetType().AssemblyQualifiedName;
            if (container.Kernel.HasComponent(marker))
                return;

            container.Register(Component.For<SafeWindsorInstaller>().Instance(this).Named(marker));
            DoInstall(container, store);
        }

        protected abstract void DoInstall(IWindsorContainer container, IConfigurationStore store);
    }
}
