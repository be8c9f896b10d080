using System;
using System.Data;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class DictionaryTests
    {
        private static string MakeDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);

            var shop = new DataSet("Shop");
            var customers = shop.Tables.Add("Customers");
            customers.Columns.Add("Id", typeof(int));
            customers.Columns.Add("Name", typeof(string));
            customers.Rows.Add(1, "Anna");
            customers.Rows.Add(2, "Boris");

            var orders = shop.Tables.Add("Orders");
            orders.Columns.Add("CustomerId", typeof(int));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add(1, 10m);
            orders.Rows.Add(2, 20m);
            orders.Rows.Add(1, 30m);

            shop.Relations.Add("CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"]);
            shop.WriteXml(Path.Combine(folder, "Shop.xml"), XmlWriteMode.WriteSchema);

            File.WriteAllText(Path.Combine(folder, "Products.csv"), "Code,Title\n7,\"Tea, green\"\n8,Coffee\n");

            return folder;
        }

        [Fact]
        public void DataFolderIsRegisteredAndSynchronized()
        {
            var folder = MakeDataFolder();
            try
            {
                var report = new StiReport();
                StiFriendlyData.GetFromFolder(folder)?.ForEach(d => report.RegData(d));
                StiDictionary.DoAutoSynchronize(report);

                Assert.NotNull(report.Dictionary.DataSources["Customers"]);
                Assert.NotNull(report.Dictionary.DataSources["Orders"]);
                Assert.NotNull(report.Dictionary.DataSources["Products"]);
                Assert.NotNull(report.Dictionary.Relations["CustomerOrders"]);

                report.Dictionary.Connect();
                var products = report.Dictionary.DataSources["Products"];
                products.First();
                Assert.Equal("Tea, green", products["Title"]?.ToString());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DetailRowsFollowTheMasterRow()
        {
            var folder = MakeDataFolder();
            try
            {
                var report = new StiReport();
                StiFriendlyData.GetFromFolder(folder).ForEach(d => report.RegData(d));
                report.Dictionary.Synchronize();
                report.Dictionary.Connect();

                var customers = report.Dictionary.DataSources["Customers"];
                var orders = report.Dictionary.DataSources["Orders"];

                customers.First();
                orders.SetDetails("CustomerOrders");
                Assert.Equal(2, orders.Count);

                customers.Next();
                orders.SetDetails("CustomerOrders");
                Assert.Equal(1, orders.Count);
                orders.First();
                Assert.Equal(20m, Convert.ToDecimal(orders["Amount"]));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AutoSynchronizeLeavesAFilledDictionaryAlone()
        {
            var folder = MakeDataFolder();
            try
            {
                var report = new StiReport();
                report.Dictionary.DataSources.Add(new StiDataTableSource("Own", "Own", "Own"));
                StiFriendlyData.GetFromFolder(folder).ForEach(d => report.RegData(d));

                StiDictionary.DoAutoSynchronize(report);

                Assert.Null(report.Dictionary.DataSources["Customers"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
