using Stimulsoft.Base;
using Stimulsoft.Report.Check;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class CheckTests
    {
        [Fact]
        public void LicenseTrialCheck_IsFoundWithoutALicenceKey()
        {
            var report = new StiReport();
            Assert.False(StiLicense.LicenseKey != null && StiLicense.IsValidLicenseKey(StiLicense.LicenseKey));

            var found = new StiLicenseTrialCheck().ProcessCheck(report, report) as StiCheck;

            Assert.NotNull(found);
            Assert.Same(report, found.Element);
            Assert.Equal(StiCheckStatus.Warning, found.Status);
        }
    }
}
