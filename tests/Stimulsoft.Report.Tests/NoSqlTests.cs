using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class NoSqlTests
    {
        private static int GetFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void HttpConnectionListsTheTablesOfTheJsonAndItsDataSourceReadsTheRows()
        {
            var port = GetFreePort();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                Task.Run(() =>
                {
                    while (server.IsListening)
                    {
                        var context = server.GetContext();
                        var body = context.Request.Url.AbsolutePath == "/orders.json"
                            ? Encoding.UTF8.GetBytes("{\"orders\":[{\"id\":1,\"name\":\"Ann\"},{\"id\":2,\"name\":\"Bob\"}]}")
                            : new byte[0];
                        context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                var report = new StiReport();
                var database = new ZenmezaHttpDatabase("Shop", $"Url=http://127.0.0.1:{port}/orders.json");
                report.Dictionary.Databases.Add(database);

                var info = database.GetDatabaseInformation(report);
                database.ApplyDatabaseInformation(info, report);

                var source = (ZenmezaHttpDataSource)report.Dictionary.DataSources["orders"];
                Assert.Contains("name", source.Columns.ToList().Select(c => c.Name));

                report.Dictionary.Connect();
                Assert.Equal(2, source.Count);
                source.Last();
                Assert.Equal("Bob", source["name"]);

                var missing = new ZenmezaHttpDatabase("Missing", $"Url=http://127.0.0.1:{port}/none.json") { AllowException = true };
                Assert.Contains("404", Assert.ThrowsAny<Exception>(() => missing.GetDatabaseInformation(report)).Message);
            }
        }

        [Fact]
        public void HttpDataSourceWithARenamedAliasStillReadsItsTable()
        {
            var port = GetFreePort();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                Task.Run(() =>
                {
                    while (server.IsListening)
                    {
                        var context = server.GetContext();
                        var body = Encoding.UTF8.GetBytes("{\"orders\":[{\"id\":1},{\"id\":2}]}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                var report = new StiReport();
                var database = new ZenmezaHttpDatabase("Shop", $"Url=http://127.0.0.1:{port}/orders.json");
                report.Dictionary.Databases.Add(database);
                database.ApplyDatabaseInformation(database.GetDatabaseInformation(report), report);

                var source = (ZenmezaHttpDataSource)report.Dictionary.DataSources["orders"];
                source.Alias = "Orders of the shop";
                report.Dictionary.Connect();

                Assert.Equal(2, source.Count);
            }
        }

        [Fact]
        public void MongoDbConnectionToAClosedPortReportsAFailure()
        {
            var database = new StiMongoDbDatabase("Mongo", $"mongodb://127.0.0.1:{GetFreePort()}/shop?serverSelectionTimeoutMS=500&connectTimeoutMS=500");

            var message = database.GetDataAdapter().TestConnection(database.ConnectionString);

            // A failure is reported by its reason in place of the success text; the adapter assembly was found by name.
            Assert.False(string.IsNullOrEmpty(message));
            Assert.NotEqual(StiLocalization.Get("DesignerFx", "ConnectionSuccessfull"), message);
            Assert.DoesNotContain("assembly is not found", message);
        }
    }
}
