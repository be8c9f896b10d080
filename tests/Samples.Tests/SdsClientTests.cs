using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.SDS.Client;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 077: the document service's client against a stand-in service on this machine (it answers one document, and 404 else).
    /// </summary>
    public class SdsClientTests
    {
        private const string Document =
            "{\"DocumentId\":\"D1\",\"Revision\":2,\"Type\":\"Calibration\",\"Language\":\"de\",\"ModelVersion\":\"2.0.0\"," +
            "\"PrintoutName\":\"Calibration\",\"PrintoutVersion\":\"1.0.0\",\"Tags\":[\"lab\"]," +
            "\"Files\":[{\"Role\":\"pdf\",\"Type\":\"application/pdf\",\"Name\":\"D1.pdf\",\"Size\":1234}]}";

        [Fact]
        public void ClientReadsADocumentOfTheServiceAndNoneForAnUnknownId()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var requests = new StringBuilder();
            var service = Task.Run(() =>
            {
                for (var count = 0; count < 2; count++)
                {
                    var context = listener.GetContext();
                    requests.Append(context.Request.Url.PathAndQuery).Append(' ');
                    var found = context.Request.Url.AbsolutePath == "/docs/D1";
                    context.Response.StatusCode = found ? 200 : 404;
                    var body = Encoding.UTF8.GetBytes(found ? Document : "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            try
            {
                using (var client = new SdsClient(new Uri($"http://127.0.0.1:{port}")))
                {
                    var document = client.GetDocument("D1", 2).Result;
                    Assert.Equal(2u, document.Revision);
                    Assert.Equal(CertificateLanguage.De, document.Language);
                    Assert.Equal(new SignificantVersion(2, 0, 0), document.ModelVersion);
                    Assert.Equal(new PrintoutPackageId("Calibration", new SignificantVersion(1, 0, 0)), document.PrintoutId);
                    Assert.Equal("D1.pdf", document.Files["PDF"].Name);

                    Assert.Null(client.TryGetDocument("D2").Result);
                }
                Assert.True(service.Wait(10000));
                Assert.Equal("/docs/D1?revision=2 /docs/D2 ", requests.ToString());
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
