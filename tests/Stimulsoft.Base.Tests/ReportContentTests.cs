using System.IO;
using Stimulsoft.Base.Helpers;
using Xunit;

namespace Stimulsoft.Base.Tests
{
    public class ReportContentTests
    {
        // The recent lists choose a file's icon by the page classes its saved text names.
        [Fact]
        public void SavedFileTellsDashboardsAndFormsApart()
        {
            var json = Path.GetTempFileName();
            var xml = Path.GetTempFileName();
            try
            {
                File.WriteAllText(json, "{ \"Pages\": { \"0\": { \"Ident\": \"StiDashboard\", \"Name\": \"Dashboard1\" } } }");
                File.WriteAllText(xml, "<StiSerializer><Pages><Page1 Ref=\"2\" type=\"Stimulsoft.Report.Dialogs.StiForm\" /></Pages></StiSerializer>");

                Assert.True(StiReportContentHelper.ContainsDbs(json));
                Assert.False(StiReportContentHelper.ContainsForms(json));
                Assert.True(StiReportContentHelper.ContainsForms(xml));
                Assert.False(StiReportContentHelper.ContainsDbs(xml));
                Assert.False(StiReportContentHelper.ContainsDbs(json + ".missing"));
            }
            finally
            {
                File.Delete(json);
                File.Delete(xml);
            }
        }
    }
}
