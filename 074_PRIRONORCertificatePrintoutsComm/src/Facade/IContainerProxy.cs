/*
 * Resolve obtains a component and Release hands it back to the container.
 */
namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  public interface IContainerProxy
  {
    T Resolve<T>();

    void Release(object component);
  }
}
