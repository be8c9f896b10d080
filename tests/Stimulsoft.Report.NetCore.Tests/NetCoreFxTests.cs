using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Stimulsoft.Report.NetCore.Tests
{
    /// <summary>
    /// The Flash viewer's and designer's requests (dorlarel_ values) answered by the example's Fx controllers.
    /// </summary>
    public class NetCoreFxTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        public NetCoreFxTests(WebApplicationFactory<Program> factory)
        {
            client = factory.CreateClient();
        }

        [Fact]
        public async Task TheViewerAnswersTheSnapshotThenExportsTheCachedReport()
        {
            var ids = "dorlarel_component=ViewerFx&dorlarel_id=ViewerFx1&dorlarel_clientguid=fx-test";
            var snapshot = new XmlDocument();
            snapshot.LoadXml(await client.GetStringAsync("/ViewerFx/GetReport?dorlarel_action=GetReport&" + ids));
            Assert.NotNull(snapshot.SelectSingleNode("/Container/ReportSnapshot/StiSerializer"));

            var response = await client.GetAsync("/ViewerFx/ViewerEvent?dorlarel_action=ExportReport&dorlarel_exportformat=Pdf&" + ids);
            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(await response.Content.ReadAsByteArrayAsync(), 0, 4));
        }

        [Fact]
        public async Task TheDesignerOpensTheTemplate()
        {
            var answer = new XmlDocument();
            answer.LoadXml(await client.GetStringAsync("/DesignerFx/GetReport?dorlarel_component=Designer"));

            Assert.Equal("False", answer.SelectSingleNode("/Container/IsModified").InnerText);
            Assert.NotNull(answer.SelectSingleNode("/Container/ReportTemplate/StiSerializer"));
        }
    }
}
