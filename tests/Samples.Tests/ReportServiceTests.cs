using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Microsoft.Owin.Hosting;
using Prilano.ReportService;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 038: the report service's startup, as the service starts it (the self host's listener is a stand-in that answers in memory).
    /// </summary>
    public class ReportServiceTests
    {
        /// <summary>
        /// A controller of the service's Web API (the service's own controllers are in no part).
        /// </summary>
        public class ReportsController : ApiController
        {
            public string Get(int id) => "report " + id;
        }

        [Fact]
        public void StartedServiceAnswersCrossOriginRequestsThroughItsWebApiRoutes()
        {
            using (var app = (WebApp.StartedApp)WebApp.Start<StartOwin>(new StartOptions("http://localhost:9000/")))
            using (var client = new HttpClient(app.Handler, false))
            {
                var preflight = new HttpRequestMessage(HttpMethod.Options, "http://localhost:9000/api/reports/5");
                preflight.Headers.Add("Origin", "http://viewer.example");
                preflight.Headers.Add("Access-Control-Request-Method", "GET");
                var answer = client.SendAsync(preflight).Result;
                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                Assert.Equal("GET", answer.Headers.GetValues("Access-Control-Allow-Methods").Single());

                var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost:9000/api/reports/5");
                request.Headers.Add("Origin", "http://viewer.example");
                var response = client.SendAsync(request).Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal("http://viewer.example", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
                Assert.Equal("\"report 5\"", response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
