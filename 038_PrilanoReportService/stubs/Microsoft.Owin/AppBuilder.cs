// Stand-in for the OWIN application builder of the self host (Microsoft.Owin, not served by NuGet in a version that
// restores): it keeps the middleware and builds them into one message handler, which answers requests in memory; no
// HTTP listener is rebuilt.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Owin;

namespace Microsoft.Owin.Builder
{
    public class AppBuilder : IAppBuilder
    {
        private readonly List<object> middleware = new List<object>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            this.middleware.Add(middleware);
            return this;
        }

        /// <summary>
        /// The pipeline: each delegating handler passes on to the next; the last handler answers (404 where none does).
        /// </summary>
        public HttpMessageHandler Build()
        {
            HttpMessageHandler handler = new NotFoundHandler();
            for (var index = middleware.Count - 1; index >= 0; index--)
            {
                if (middleware[index] is DelegatingHandler delegating)
                {
                    delegating.InnerHandler = handler;
                    handler = delegating;
                }
                else if (middleware[index] is HttpMessageHandler last)
                    handler = last;
                else
                    throw new NotSupportedException("Middleware of type " + middleware[index].GetType() + " is not supported.");
            }
            return handler;
        }

        private class NotFoundHandler : HttpMessageHandler
        {
            protected override System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
            {
                return System.Threading.Tasks.Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound) { RequestMessage = request });
            }
        }
    }
}
