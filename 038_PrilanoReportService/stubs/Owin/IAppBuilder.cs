// Stand-in for the OWIN application builder (package Owin, which NuGet serves in no version that restores): the
// middleware of the service's pipeline, in the order they are used.
namespace Owin
{
    public interface IAppBuilder
    {
        /// <summary>
        /// Adds a middleware: a System.Net.Http.DelegatingHandler, or the handler that ends the pipeline.
        /// </summary>
        IAppBuilder Use(object middleware, params object[] args);
    }
}
