// Stand-in for the Topshelf service host (not served by NuGet): the program runs its service as a console program: it
// makes and starts the service, waits for a line on the input (or its end), then stops it. No Windows service is installed.
using System;

namespace Topshelf
{
    public static class HostFactory
    {
        public static void Run(Action<HostConfigurator> configure)
        {
            var configurator = new HostConfigurator();
            configure(configurator);
            configurator.Run?.Invoke();
        }
    }

    public class HostConfigurator
    {
        internal Action Run;

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            Run = () =>
            {
                var instance = service.Factory();
                service.Started?.Invoke(instance);
                Console.WriteLine("The service is running; press Enter to stop it.");
                Console.ReadLine();
                service.Stopped?.Invoke(instance);
            };
        }
    }

    public class ServiceConfigurator<T> where T : class
    {
        internal Func<T> Factory;
        internal Action<T> Started;
        internal Action<T> Stopped;
        internal Action<T> Shutdown;

        public void ConstructUsing(Func<T> factory) => Factory = factory;

        public void WhenStarted(Action<T> action) => Started = action;

        public void WhenStopped(Action<T> action) => Stopped = action;

        public void WhenShutdown(Action<T> action) => Shutdown = action;
    }
}
