// Stand-in for the CORS middleware of Microsoft.Owin.Cors (not served by NuGet in a version that restores), for its
// AllowAll options: a cross-origin request is allowed for its origin; a preflight request (OPTIONS with
// Access-Control-Request-Method) is answered here with the method and headers it asks for.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Owin.Cors
{
    public class CorsHandler : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var origin = request.Headers.TryGetValues("Origin", out var origins) ? origins.FirstOrDefault() : null;
            if (origin == null)
                return await base.SendAsync(request, cancellationToken);

            HttpResponseMessage response;
            if (request.Method == HttpMethod.Options && request.Headers.TryGetValues("Access-Control-Request-Method", out var methods))
            {
                response = new HttpResponseMessage(HttpStatusCode.OK) { RequestMessage = request };
                response.Headers.Add("Access-Control-Allow-Methods", methods);
                if (request.Headers.TryGetValues("Access-Control-Request-Headers", out var headers))
                    response.Headers.Add("Access-Control-Allow-Headers", headers);
            }
            else
                response = await base.SendAsync(request, cancellationToken);

            response.Headers.Add("Access-Control-Allow-Origin", origin);
            response.Headers.Add("Access-Control-Allow-Credentials", "true");
            return response;
        }
    }
}
