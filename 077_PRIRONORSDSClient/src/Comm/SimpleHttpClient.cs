using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PRIRONOR.SDS.Client.Comm
{
    /// <summary>
    /// The framework's HTTP client at the service's base address.
    /// </summary>
    internal sealed class SimpleHttpClient : ISimpleHttpClient
    {
        private readonly HttpClient client;

        public SimpleHttpClient(Uri serverUri)
        {
            if (serverUri == null)
                throw new ArgumentNullException(nameof(serverUri));

            // Relative request addresses are resolved against the base address, which must end with a slash to keep its path.
            BaseUri = serverUri.AbsoluteUri.EndsWith("/") ? serverUri : new Uri(serverUri.AbsoluteUri + "/");
            client = new HttpClient { BaseAddress = BaseUri };
        }

        public Uri BaseUri { get; }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            return client.SendAsync(request, cancellationToken);
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
