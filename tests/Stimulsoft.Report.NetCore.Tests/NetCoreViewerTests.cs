using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Stimulsoft.Report.NetCore.Tests
{
    /// <summary>
    /// The viewer's and designer's requests as their client sends them (stinetcore_ values, the parameters as Base64 JSON),
    /// answered by the example's controllers in an in-process test server.
    /// </summary>
    public class NetCoreViewerTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        public NetCoreViewerTests(WebApplicationFactory<Program> factory)
        {
            client = factory.CreateClient();
        }

        private async Task<HttpResponseMessage> Post(string url, string action, string parameters, string data = null)
        {
            var values = new Dictionary<string, string>
            {
                ["stinetcore_action"] = action,
                ["stinetcore_parameters"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(parameters))
            };
            if (data != null) values["stinetcore_data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
            var response = await client.PostAsync(url, new FormUrlEncodedContent(values));
            Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
            return response;
        }

        private static JObject Json(HttpResponseMessage response) => JObject.Parse(response.Content.ReadAsStringAsync().Result);

        [Fact]
        public async Task ThePageHoldsTheViewerWithItsResourcesAndOptions()
        {
            var html = await client.GetStringAsync("/Viewer");

            Assert.Contains("src='/Viewer/ViewerEvent?stinetcore_component=Viewer&stinetcore_action=Resource&stinetcore_data=scripts", html);
            Assert.Contains("var jsViewer = new StiNetCoreViewer({", html);
            Assert.Contains("\"requestUrl\":\"/Viewer/{action}\"", html);
            Assert.Contains("<div id='contentViewer'></div>", html);

            var script = await client.GetStringAsync("/Viewer/ViewerEvent?stinetcore_component=Viewer&stinetcore_action=Resource&stinetcore_data=scripts");
            Assert.Contains("function StiNetCoreViewer(options)", script);
        }

        [Fact]
        public async Task GetReportAnswersTheRenderedPages()
        {
            var answer = Json(await client.GetAsync("/Viewer/GetReport"));

            Assert.Equal("snapshot", (string)answer["type"]);
            Assert.Equal("xml", (string)answer["format"]);
            var document = new StiReport();
            document.LoadDocument(Encoding.UTF8.GetBytes((string)answer["report"]));
            Assert.Equal(3, document.RenderedPages.Count);
        }

        [Fact]
        public async Task ExportAnswersThePdfOfTheReportAsAFile()
        {
            var response = await Post("/Viewer/ExportReport", "ExportReport", "{\"exportFormat\":\"Pdf\",\"fileName\":\"Orders\",\"exportSettings\":{\"ImageResolution\":150}}");

            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("Orders.pdf", response.Content.Headers.ContentDisposition.FileNameStar ?? response.Content.Headers.ContentDisposition.FileName);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(await response.Content.ReadAsByteArrayAsync(), 0, 4));
        }

        [Theory]
        [InlineData("Html")]
        [InlineData("Html5")]
        public async Task ExportAnswersTheHtmlOfTheReport(string format)
        {
            var response = await Post("/Viewer/ExportReport", "ExportReport", "{\"exportFormat\":\"" + format + "\",\"fileName\":\"Orders\"}");

            Assert.Equal("text/html", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("Order 60", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task InteractionsRenderWithTheParametersOrEchoTheClientsSteps()
        {
            var answer = Json(await Post("/Viewer/Interaction", "Variables", "{\"variables\":{\"Title\":\"My orders\"}}"));
            Assert.Equal("snapshot", (string)answer["type"]);
            Assert.Contains("My orders", (string)answer["report"]);
            Assert.Equal("My orders", (string)answer["variables"]["Title"]);

            answer = Json(await Post("/Viewer/Interaction", "Sorting", "{\"sorting\":{\"ComponentName\":\"Text1\",\"DataBand\":\"DataBand1;ASC\"}}"));
            Assert.Equal("DataBand1;ASC", (string)answer["sorting"]["DataBand"]);
        }

        [Fact]
        public async Task TheDesignerOpensSavesAndPreviewsTheTemplate()
        {
            var opened = Json(await client.GetAsync("/Designer/GetReport"));
            Assert.Equal("template", (string)opened["type"]);
            Assert.Equal("Orders.mrt", (string)opened["fileName"]);

            var template = new StiReport();
            template.LoadFromString((string)opened["report"]);
            template.ReportName = "Saved orders";
            var saved = Json(await Post("/Designer/SaveReport", "SaveReport", "{\"fileName\":\"Orders.mrt\"}", template.SaveToString()));
            Assert.True((bool)saved["success"]);
            Assert.Contains("Saved orders", (string)Json(await client.GetAsync("/Designer/GetReport"))["report"]);

            var preview = Json(await Post("/Designer/PreviewReport", "PreviewReport", "{}", template.SaveToString()));
            Assert.Equal("snapshot", (string)preview["type"]);
        }
    }
}
