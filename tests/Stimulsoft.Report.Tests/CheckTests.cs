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

        [Fact]
        public void KeysNotFoundRelationCheck_NamesTheMissingKeyColumn()
        {
            var report = new StiReport();
            var parent = new Dictionary.StiDataTableSource("Customers", "Customers");
            parent.Columns.Add(new Dictionary.StiDataColumn("CustomerID", typeof(int)));
            var child = new Dictionary.StiDataTableSource("Orders", "Orders");
            var relation = new Dictionary.StiDataRelation("CustOrders", parent, child, new[] { "CustomerID" }, new[] { "CustID" });

            var found = new StiKeysNotFoundRelationCheck().ProcessCheck(report, relation) as StiKeysNotFoundRelationCheck;

            Assert.NotNull(found);
            Assert.Same(relation, found.Element);
            Assert.Equal("CustID", found.Columns);
        }
    }
}
