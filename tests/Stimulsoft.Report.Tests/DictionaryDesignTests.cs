using System;
using System.Data;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// What the designer's dictionary panel asks of the engine: data sources made from a dropped file, a user source,
    /// a dictionary file opened into the report.
    /// </summary>
    public class DictionaryDesignTests
    {
        [Fact]
        public void XmlFileMakesDataSourcesAndRelations()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var shop = new DataSet("Shop");
            var customers = shop.Tables.Add("Customers");
            customers.Columns.Add("Id", typeof(int));
            customers.Rows.Add(1);
            customers.Rows.Add(2);
            var orders = shop.Tables.Add("Orders");
            orders.Columns.Add("CustomerId", typeof(int));
            orders.Rows.Add(2);
            shop.Relations.Add("CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"]);
            shop.WriteXml(path, XmlWriteMode.WriteSchema);
            try
            {
                var report = new StiReport();
                var database = new StiXmlDatabase("Shop", null, path);
                report.Dictionary.Databases.Add(database);

                database.CreateDataSourcesAsync(report.Dictionary).Wait();
                report.Dictionary.SynchronizeRelationsAsync("Shop").Wait();

                Assert.Equal(new[] { "Customers", "Orders" }, report.Dictionary.DataSources.Cast<StiDataSource>().Select(d => d.Name));
                Assert.NotNull(report.Dictionary.DataSources["Orders"].Columns["CustomerId"]);
                Assert.NotNull(report.Dictionary.Relations["CustomerOrders"]);

                report.Dictionary.Connect();
                Assert.Equal(2, report.Dictionary.DataSources["Customers"].Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UserSourceReadsItsRowsTypedFromItsText()
        {
            var report = new StiReport();
            var source = (StiDbUserSource)new StiDbUserAdapterService().Create(report.Dictionary);
            source.Name = source.Alias = "Cities";
            source.Columns.Add(new StiDataColumn("City", typeof(string)));
            source.Columns.Add(new StiDataColumn("People", typeof(int)));
            source.DataEncrypted = "City,People\nParis,21\n\"Rome, Lazio\",28\n";

            var copy = new StiReport();
            copy.LoadFromString(report.SaveToString());
            var loaded = (StiDbUserSource)copy.Dictionary.DataSources["Cities"];
            copy.Dictionary.Connect();

            loaded.Position = 1;
            Assert.Equal("Rome, Lazio", loaded["City"]);
            Assert.Equal(28, loaded["People"]);
        }

        [Fact]
        public void DictionaryFileReplacesTheItems()
        {
            var source = new StiReport();
            source.Dictionary.Variables.Add(new StiVariable("", "Year", "Year", typeof(int), "2024", false));
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dct");
            using (var stream = File.Create(path))
                new StiSerializing(new StiReportObjectStringConverter()).Serialize(source.Dictionary, stream, "StiDictionary", StiSerializeTypes.SerializeToAll);
            try
            {
                var report = new StiReport();
                report.Dictionary.Variables.Add(new StiVariable("", "Old", "Old", typeof(string), "", false));

                report.Dictionary.LoadAsync(path).Wait();

                Assert.Null(report.Dictionary.Variables["Old"]);
                Assert.Equal("2024", report.Dictionary.Variables["Year"].Value);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
