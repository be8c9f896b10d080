using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PRIRONOR.SDS.Client.Comm
{
    /// <summary>
    /// Sends the client's requests, whose addresses are relative to the service's base address.
    /// </summary>
    public interface ISimpleHttpClient : IDisposable
    {
        Uri BaseUri { get; }

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken);
    }
}
