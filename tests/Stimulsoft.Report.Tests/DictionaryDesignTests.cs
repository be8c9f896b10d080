using System;
using System.Data;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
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

        [Fact]
        public void ConnectionWindowsReadEachFileOfAFolderAsATable()
        {
            // The CSV and dBase connection windows, given a folder, load each file of their kind and read it as a table.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "b.csv"), System.Text.Encoding.GetEncoding(1251).GetBytes("Name;Qty\nЧай;2\n"));
            File.WriteAllText(Path.Combine(folder, "a.csv"), "X;Y\n1;2\n");
            File.WriteAllBytes(Path.Combine(folder, "Sales.dbf"), MakeDbf());
            try
            {
                var files = Stimulsoft.Base.StiUniversalDataLoader.LoadMutiple(new StiReport(), folder, "*.csv");
                Assert.Equal(new[] { "a", "b" }, files.Select(f => f.Name).ToArray());

                var table = Stimulsoft.Base.StiCsvHelper.GetTable(files[1].Array, 1251, ";");
                Assert.Equal(new[] { "Name", "Qty" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
                Assert.Equal("Чай", table.Rows[0]["Name"]);

                var dbf = Stimulsoft.Base.StiUniversalDataLoader.LoadMutiple(new StiReport(), folder, "*.dbf").Single();
                Assert.Equal(2, Stimulsoft.Base.StiDBaseHelper.GetTable(dbf.Array, 0, null).Rows.Count);
                Assert.Single(Stimulsoft.Base.StiDBaseHelper.GetTable(dbf.Array, 0, 1).Rows);

                Assert.Null(Stimulsoft.Base.StiUniversalDataLoader.LoadMutiple(new StiReport(), folder, "*.json"));
                Assert.Null(Stimulsoft.Base.StiUniversalDataLoader.LoadMutiple(new StiReport(), Path.Combine(folder, "a.csv"), "*.csv"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CategoryNameIsTakenByAnyVariableOfItWhateverTheCase()
        {
            // The category edit windows refuse a name that a category of the variables already has.
            var variables = new StiReport().Dictionary.Variables;
            variables.Add(new StiVariable("Sales", "Year", "Year", typeof(int), "2024", false));

            Assert.True(variables.ContainsCategory("sales"));
            Assert.False(variables.ContainsCategory("Year"));
            Assert.False(variables.ContainsCategory(null));
        }

        private static byte[] MakeDbf()
        {
            // Fields: NAME C(8), QTY N(4), SOLD D(8), PAID L(1); three records, the second deleted.
            var fields = new[] { ("NAME", 'C', 8), ("QTY", 'N', 4), ("SOLD", 'D', 8), ("PAID", 'L', 1) };
            var records = new[]
            {
                " " + "Anna".PadRight(8) + "12".PadLeft(4) + "20240131" + "T",
                "*" + "Bob".PadRight(8) + "3".PadLeft(4) + "20240201" + "F",
                " " + "Cid".PadRight(8) + "7".PadLeft(4) + new string(' ', 8) + "?"
            };
            var headerLength = 32 + 32 * fields.Length + 1;
            var recordLength = 1 + fields.Sum(f => f.Item3);

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)0x03);
            writer.Write(new byte[] { 124, 1, 1 });
            writer.Write(records.Length);
            writer.Write((short)headerLength);
            writer.Write((short)recordLength);
            writer.Write(new byte[17]);
            writer.Write((byte)0x03);
            writer.Write(new byte[2]);
            foreach (var field in fields)
            {
                var name = new byte[11];
                System.Text.Encoding.ASCII.GetBytes(field.Item1).CopyTo(name, 0);
                writer.Write(name);
                writer.Write((byte)field.Item2);
                writer.Write(new byte[4]);
                writer.Write((byte)field.Item3);
                writer.Write((byte)0);
                writer.Write(new byte[14]);
            }
            writer.Write((byte)0x0D);
            foreach (var record in records)
                writer.Write(System.Text.Encoding.ASCII.GetBytes(record));
            writer.Write((byte)0x1A);
            return stream.ToArray();
        }

        [Fact]
        public void DBaseFolderMakesADataSourceOfEachFileWithTypedColumns()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "Sales.dbf"), MakeDbf());
            try
            {
                var report = new StiReport();
                var database = new StiDBaseDatabase("Shop", folder);
                report.Dictionary.Databases.Add(database);
                database.CreateDataSources(report.Dictionary);

                var source = report.Dictionary.DataSources["Sales"];
                Assert.NotNull(source);
                Assert.Equal(typeof(decimal), source.Columns["QTY"].Type);
                Assert.Equal(typeof(DateTime), source.Columns["SOLD"].Type);

                report.Dictionary.Connect();
                var table = source.DataTable;
                Assert.Equal(new object[] { "Anna", "Cid" }, table.Rows.Cast<DataRow>().Select(r => r["NAME"]).ToArray());
                Assert.Equal(12m, table.Rows[0]["QTY"]);
                Assert.Equal(new DateTime(2024, 1, 31), table.Rows[0]["SOLD"]);
                Assert.Equal(true, table.Rows[0]["PAID"]);
                Assert.Equal(DBNull.Value, table.Rows[1]["SOLD"]);
                Assert.Equal(DBNull.Value, table.Rows[1]["PAID"]);

                var loaded = new StiReport();
                loaded.LoadFromString(report.SaveToString());
                Assert.IsType<StiDBaseDatabase>(loaded.Dictionary.Databases["Shop"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DraggedVariableCategoryMovesItsVariablesOntoTheTarget()
        {
            var variables = new StiDictionary().Variables;
            foreach (var (name, category) in new[] { ("A1", "A"), ("B1", "B"), ("A2", "A"), ("C1", "C") })
                variables.Add(new StiVariable(category, name, name, typeof(string), string.Empty, false));

            variables.MoveCategoryTo("A", "C");
            Assert.Equal(new[] { "B1", "C1", "A1", "A2" }, variables.Items.Select(v => v.Name).ToArray());

            variables.MoveCategoryTo("A", "B");
            Assert.Equal(new[] { "A1", "A2", "B1", "C1" }, variables.Items.Select(v => v.Name).ToArray());
            Assert.Equal(2, variables.GetFirstCategoryIndex("B"));
            Assert.True(variables.ContainsCategory("C"));
            Assert.Equal("Category", variables.GenerateEmptyCategoryName().Substring(0, 8));
        }

        [Fact]
        public void MapMenuFindsTheReportsCustomMapsWithTheirIcons()
        {
            var report = new StiReport();
            var map = "{\"Name\":\"Campus\",\"Width\":100,\"Height\":50,\"Icon\":\"AAEC\",\"Paths\":[{\"Key\":\"A\",\"Data\":\"M0,0 L10,0 L10,10 Z\"}]}";
            report.Dictionary.Resources.Add(new StiResource("Campus", StiResourceType.CustomMap, System.Text.Encoding.UTF8.GetBytes(map)));
            report.Dictionary.Resources.Add(new StiResource("Notes", StiResourceType.TextFromFile, new byte[] { 1 }));

            Stimulsoft.Report.Maps.Helpers.StiCustomMapFinder.Init(report);
            var maps = Stimulsoft.Report.Maps.Helpers.StiCustomMapFinder.GetMaps();

            Assert.Equal(new[] { "Campus" }, maps.Keys.ToArray());
            Assert.Equal(100f, maps["Campus"].Width);
            Assert.Equal("AAEC", Stimulsoft.Report.Maps.Helpers.StiCustomMapFinder.GetIcon(report, "Campus"));
            Assert.Null(Stimulsoft.Report.Maps.Helpers.StiCustomMapFinder.GetIcon(report, "Notes"));
        }

        [Fact]
        public void GeoJsonDatabaseMakesARowOfEachFeature()
        {
            var geoJson = "{\"type\":\"FeatureCollection\",\"features\":[" +
                "{\"type\":\"Feature\",\"properties\":{\"Name\":\"North\"},\"geometry\":{\"type\":\"Point\",\"coordinates\":[1,2]}}," +
                "{\"type\":\"Feature\",\"properties\":{\"Name\":\"South\"},\"geometry\":{\"type\":\"Point\",\"coordinates\":[3,4]}}]}";
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("Regions", StiResourceType.Gis, System.Text.Encoding.UTF8.GetBytes(geoJson)));
            var database = new StiGisDatabase("Gis", "resource://Regions") { DataType = Stimulsoft.Base.StiGisDataType.GeoJSON };
            report.Dictionary.Databases.Add(database);

            var table = database.GetDataSet().Tables[0];

            Assert.Equal(new object[] { "North", "South" }, table.Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
            Assert.Contains("[3,4]", (string)table.Rows[1]["Geometry"]);
        }

        [Fact]
        public void RelationKeepsItsJoinTypeAndResourceItsKindUnderItsFirstName()
        {
            var report = new StiReport();
            var customers = new StiDataTableSource("Shop.Customers", "Customers");
            var orders = new StiDataTableSource("Shop.Orders", "Orders");
            report.Dictionary.DataSources.Add(customers);
            report.Dictionary.DataSources.Add(orders);
            report.Dictionary.Relations.Add(new StiDataRelation("CustomerOrders", "CustomerOrders", "CustomerOrders", customers, orders,
                new[] { "Id" }, new[] { "CustomerId" }, true, Stimulsoft.Base.StiDataJoinType.Left));
            report.Dictionary.Resources.Add(new StiResource("Notes", StiResourceType.TextFromFile, new byte[] { 1 }));

            var xml = report.SaveToString();
            var json = report.SaveToJsonString();
            Assert.DoesNotContain("TextFromFile", xml);
            Assert.DoesNotContain("TextFromFile", json);

            var fromXml = new StiReport();
            fromXml.LoadFromString(xml);
            var fromJson = new StiReport();
            fromJson.LoadFromJson(json);
            foreach (var loaded in new[] { fromXml, fromJson })
            {
                var relation = loaded.Dictionary.Relations["CustomerOrders"];
                Assert.Equal(Stimulsoft.Base.StiDataJoinType.Left, relation.JoinType);
                Assert.True(relation.Active);
                Assert.Equal(StiResourceType.Rtf, loaded.Dictionary.Resources["Notes"].Type);
            }
        }

        [Fact]
        public void UsedDataAreTheBandsSourcesAndThePathsOfItsTexts()
        {
            var report = new StiReport();
            var customers = new StiDataTableSource("Shop.Customers", "Customers");
            customers.Columns.Add(new StiDataColumn("Name", typeof(string)));
            var orders = new StiDataTableSource("Shop.Orders", "Orders");
            orders.Columns.Add(new StiDataColumn("Amount", typeof(decimal)));
            orders.Columns.Add(new StiDataColumn("Note", typeof(string)));
            var products = new StiDataTableSource("Shop.Products", "Products");
            foreach (var source in new[] { customers, orders, products }) report.Dictionary.DataSources.Add(source);
            var relation = new StiDataRelation("Customer", customers, orders, new[] { "Id" }, new[] { "CustomerId" });
            report.Dictionary.Relations.Add(relation);

            var band = new Stimulsoft.Report.Components.StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            report.Pages[0].Components.Add(band);
            band.Components.Add(new Stimulsoft.Report.Components.StiText(new RectangleD(0, 0, 5, 1), "{Orders.Customer.Name} {Orders.Amount}"));

            report.Dictionary.RetrievalData(out var relations, out var dataSources, out var columns);

            Assert.True(relations.ContainsKey(relation));
            Assert.True(dataSources.ContainsKey(orders) && dataSources.ContainsKey(customers));
            Assert.False(dataSources.ContainsKey(products));
            Assert.True(columns.ContainsKey(customers.Columns["Name"]) && columns.ContainsKey(orders.Columns["Amount"]));
            Assert.False(columns.ContainsKey(orders.Columns["Note"]));
        }
    }
}
