/*
 * Runs OwinService as a Topshelf-hosted service, mapping the host's start, stop and shutdown
 * events onto its methods.
 */
using Topshelf;

namespace Prilano.ReportService
{
    class Program
    {
        static void Main(string[] args)
        {
            HostFactory.Run(x =>
            {
                x.Service<OwinService>(s =>
                {
                    s.ConstructUsing(() => new OwinService());
                    s.WhenStarted(service => service.Start());
                    s.WhenStopped(service => service.Stop());
                    s.WhenShutdown(service => service.Shutdown());
                });
            });
        }

    }
}
