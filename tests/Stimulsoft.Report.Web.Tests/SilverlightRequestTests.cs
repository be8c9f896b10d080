using System;
using System.IO;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WCFService;
using Xunit;
using SLResults = Stimulsoft.Report.SL.Helpers.StiParseResultsHelper;

namespace Stimulsoft.Report.Web.Tests
{
    public class SilverlightRequestTests
    {
        [Fact]
        public void DesignerRequestsReachTheHostReadable()
        {
            // The EffiProz editor's test request: the connection's type and string, as the engine's reader reads them.
            var data = SLResults.ToServer.GetTestConnectionSettings(new StiEffiProzDatabase(), "Connection Type=File;;Initial Catalog=db");
            using (var reader = new StiBinaryReader(new MemoryStream(Convert.FromBase64String(data))))
            {
                Assert.Equal(typeof(StiEffiProzDatabase).FullName, reader.ReadNullableString());
                Assert.Equal("Connection Type=File;;Initial Catalog=db", reader.ReadNullableString());
            }

            // The code editor's texts go to the host and back through one encoding.
            Assert.Equal("Größe = \"1\";", SLResults.DecodeString(SLResults.EncodeString("Größe = \"1\";")));
        }
    }
}
