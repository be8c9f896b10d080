/*
 * Exposes a Windsor container through IContainerProxy and passes Resolve and Release straight to
 * it. Components obtained through Resolve should be handed back through Release so Windsor can
 * stop tracking them.
 */
using Castle.Windsor;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts.Facade
{
    public class WindsorContainerProxy : IContainerProxy
    {
        private readonly IWindsorContainer _container;

        public WindsorContainerProxy(IWindsorContainer container)
        {
            _container = container;
        }
        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        public void Release(object component)
        {
            _container.Release(component);
        }

    }

}
