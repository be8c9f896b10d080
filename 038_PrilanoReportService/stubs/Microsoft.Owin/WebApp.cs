// Stand-in for Microsoft.Owin.Hosting's WebApp (not served by NuGet in a version that restores): it makes the startup
// class and lets it configure the pipeline; the HTTP listener of the self host is not rebuilt, so nothing listens at the
// addresses: the started application answers requests given to its Handler.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Owin.Builder;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start<TStartup>(StartOptions options)
        {
            var builder = new AppBuilder();
            var startup = Activator.CreateInstance<TStartup>();
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { builder });
            return new StartedApp(options?.Urls ?? new List<string>(), builder.Build());
        }

        /// <summary>
        /// A started application: its addresses and its pipeline.
        /// </summary>
        public sealed class StartedApp : IDisposable
        {
            public StartedApp(IList<string> urls, HttpMessageHandler handler)
            {
                Urls = urls;
                Handler = handler;
            }

            public IList<string> Urls { get; }

            public HttpMessageHandler Handler { get; private set; }

            public void Dispose()
            {
                Handler?.Dispose();
                Handler = null;
            }
        }
    }
}
