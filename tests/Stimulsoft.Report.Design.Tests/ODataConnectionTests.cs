using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ODataConnectionTests
    {
        /// <summary>
        /// The OData connection is an SQL database with its version: the Test of the SQL connection form (through the
        /// database's adapter) reads the service document at its root address, and tells why an address cannot be read.
        /// </summary>
        [Fact]
        public void TheTestOfAnODataConnectionReadsTheServiceOrTellsWhyNot()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var http = new HttpListener())
            {
                http.Prefixes.Add($"http://localhost:{port}/svc/");
                http.Start();
                Task.Run(() =>
                {
                    while (http.IsListening)
                    {
                        var context = http.GetContext();
                        var found = context.Request.Url.AbsolutePath.TrimEnd('/') == "/svc";
                        context.Response.StatusCode = found ? 200 : 404;
                        var body = Encoding.UTF8.GetBytes("{\"value\":[{\"name\":\"Customers\",\"url\":\"Customers\"}]}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                var database = new StiODataDatabase("Northwind", $"http://localhost:{port}/svc/");
                Assert.IsAssignableFrom<StiSqlDatabase>(database);
                var adapter = database.GetDataAdapter();

                Assert.Equal("ConnectionSuccessfull", adapter.TestConnection(database.ConnectionString));
                Assert.Contains("404", adapter.TestConnection($"http://localhost:{port}/svc/missing"));
            }
        }
    }
}
