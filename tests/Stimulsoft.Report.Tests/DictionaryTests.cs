using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class DictionaryTests
    {
        /// <summary>
        /// A new report takes the old report's dictionary as the designer's option says: merged (its data sources and
        /// variables beside the new report's own), or only the parts that the NewReport options allow (by default its
        /// registered data, not its data sources).
        /// </summary>
        [Fact]
        public void ANewReportTakesTheOldDictionaryAsTheOptionSays()
        {
            var behavior = StiOptions.Designer.NewReport.DictionaryBehavior;
            try
            {
                var oldReport = new StiReport();
                oldReport.RegData("Shop", new DataSet("Shop"));
                oldReport.Dictionary.DataSources.Add(new StiDataTableSource("Shop.Goods", "Goods"));
                oldReport.Dictionary.Variables.Add(new StiVariable("", "Year", "Year", typeof(int), "2024", false));

                StiOptions.Designer.NewReport.DictionaryBehavior = StiNewReportDictionaryBehavior.MergeDictionary;
                var merged = new StiReport();
                merged.Dictionary.DataSources.Add(new StiDataTableSource("Own", "Own", "Own"));
                Stimulsoft.Report.Helpers.StiDictionaryInitializer.Initialize(oldReport, merged);
                Assert.NotNull(merged.Dictionary.DataSources["Goods"]);
                Assert.NotNull(merged.Dictionary.DataSources["Own"]);
                Assert.True(merged.Dictionary.Variables.Contains("Year"));
                // A relation or connection of the same name (a copy made from the old dictionary) is not added twice.
                oldReport.Dictionary.Relations.Add(new StiDataRelation("GoodsParts", oldReport.Dictionary.DataSources["Goods"], oldReport.Dictionary.DataSources["Goods"], new[] { "Id" }, new[] { "PartOf" }));
                oldReport.Dictionary.Databases.Add(new StiXmlDatabase("Shop", "Shop.xsd", "Shop.xml"));
                var copy = new StiReport();
                copy.Dictionary.Relations.Add((StiDataRelation)oldReport.Dictionary.Relations[0].Clone());
                copy.Dictionary.Databases.Add((PriviVel)oldReport.Dictionary.Databases[0].Clone());
                Stimulsoft.Report.Helpers.StiDictionaryInitializer.Initialize(oldReport, copy);
                Assert.Equal(1, copy.Dictionary.Relations.Count);
                Assert.Equal(1, copy.Dictionary.Databases.Count);

                StiOptions.Designer.NewReport.DictionaryBehavior = StiNewReportDictionaryBehavior.None;
                var byOptions = new StiReport();
                Stimulsoft.Report.Helpers.StiDictionaryInitializer.Initialize(oldReport, byOptions);
                Assert.True(byOptions.Dictionary.DataStore.Contains("Shop"));
                Assert.Null(byOptions.Dictionary.DataSources["Goods"]);
            }
            finally
            {
                StiOptions.Designer.NewReport.DictionaryBehavior = behavior;
            }
        }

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

        /// <summary>
        /// Writes a minimal .xlsx with one sheet "Goods": a header row and two rows of a text and a number.
        /// </summary>
        private static byte[] MakeWorkbook()
        {
            var parts = new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                    "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                    "<sheets><sheet name=\"Goods\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" +
                    "<row r=\"1\"><c r=\"A1\" t=\"inlineStr\"><is><t>Title</t></is></c><c r=\"B1\" t=\"inlineStr\"><is><t>Price</t></is></c></row>" +
                    "<row r=\"2\"><c r=\"A2\" t=\"inlineStr\"><is><t>Tea</t></is></c><c r=\"B2\"><v>3.5</v></c></row>" +
                    "<row r=\"3\"><c r=\"A3\" t=\"inlineStr\"><is><t>Coffee</t></is></c><c r=\"B3\"><v>5</v></c></row>" +
                    "</sheetData></worksheet>")
            };

            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (var (name, xml) in parts)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                        writer.Write(xml);
                }
            }
            return stream.ToArray();
        }

        [Fact]
        public void ExcelDatabaseReadsAWorkbookFromAResource()
        {
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("Workbook", StiResourceType.Excel, MakeWorkbook()));
            report.Dictionary.Databases.Add(new StiExcelDatabase("Stock", "resource://Workbook"));
            report.Dictionary.DataSources.Add(new StiDataTableSource("Stock.Goods", "Goods"));
            report.Dictionary.Connect();

            var goods = report.Dictionary.DataSources["Goods"];
            Assert.Equal(2, goods.Count);
            goods.Last();
            Assert.Equal("Coffee", goods["Title"]);
            Assert.Equal(typeof(double), goods.DataTable.Columns["Price"].DataType);
        }

        [Fact]
        public void PlainXmlDatabaseMakesTablesOfItsRepeatedElements()
        {
            var xml = "<Shop><Order Id=\"1\"><Customer>Anna</Customer><Item><Name>Pen</Name></Item><Item><Name>Ink</Name></Item></Order>" +
                      "<Order Id=\"2\"><Customer>Boris</Customer><Item><Name>Pad</Name></Item><Item><Name>Cap</Name></Item></Order></Shop>";
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("Shop", StiResourceType.Xml, Encoding.UTF8.GetBytes(xml)));
            report.Dictionary.Databases.Add(new StiXmlDatabase("Shop", "", "resource://Shop") { XmlType = StiXmlType.Xml });

            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            var database = (StiXmlDatabase)loaded.Dictionary.Databases["Shop"];
            Assert.Equal(StiXmlType.Xml, database.XmlType);

            var dataSet = database.GetDataSet();
            var orders = dataSet.Tables["Shop_Order"];
            Assert.Equal(new[] { "Anna", "Boris" }, orders.Rows.Cast<DataRow>().Select(r => r["Customer"]).ToArray());
            Assert.Equal(4, dataSet.Tables["Shop_Order_Item"].Rows.Count);
            var relation = dataSet.Relations.Cast<DataRelation>().Single(r => r.ParentTable == orders);
            Assert.Equal(new object[] { "Pad", "Cap" }, orders.Rows[1].GetChildRows(relation).Select(r => r["Name"]).ToArray());
        }

        [Fact]
        public void AdoNetXmlDatabaseTypesItsColumnsByItsSchemaResource()
        {
            var demo = new DataSet("Demo");
            demo.Tables.Add("Orders").Columns.Add("Amount", typeof(decimal));
            demo.Tables["Orders"].Rows.Add(12.5m);
            var schema = new MemoryStream();
            demo.WriteXmlSchema(schema);
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("DemoXSD", StiResourceType.Xsd, schema.ToArray()));
            report.Dictionary.Resources.Add(new StiResource("DemoXML", StiResourceType.Xml, Encoding.UTF8.GetBytes(demo.GetXml())));
            report.Dictionary.Databases.Add(new StiXmlDatabase("Demo", "resource://DemoXSD", "resource://DemoXML"));

            var dataSet = ((StiXmlDatabase)report.Dictionary.Databases["Demo"]).GetDataSet();
            Assert.Equal(typeof(decimal), dataSet.Tables["Orders"].Columns["Amount"].DataType);
        }

        private static StiReport MakeOrdersReport()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Customer", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("Anna", 10m);
            orders.Rows.Add("Boris", 20m);
            orders.Rows.Add("Anna", 30m);
            orders.Rows.Add("Boris", 5m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            return report;
        }

        [Fact]
        public void VirtualSourceFiltersAndSortsItsSource()
        {
            // A base source whose name is no identifier: its columns are read from it, not through the parser.
            var report = MakeOrdersReport();
            report.Dictionary.DataSources["Orders"].Name = "Order Lines";
            var big = new StiVirtualSource("Order Lines", "BigOrders") { Sort = new[] { "DESC", "Amount" } };
            big.Filters.Add(new StiFilter(StiFilterItem.Value, "Order Lines.Amount", StiFilterCondition.GreaterThan, "8", "", StiFilterDataType.Numeric, ""));
            report.Dictionary.DataSources.Add(big);
            report.Dictionary.Connect();

            Assert.Equal(new[] { 30m, 20m, 10m }, big.Rows.Select(r => (decimal)r["Amount"]).ToArray());
        }

        [Fact]
        public void VirtualSourceGroupsWithTotals()
        {
            var report = MakeOrdersReport();
            var totals = new StiVirtualSource("Orders", "Totals")
            {
                GroupColumns = new[] { "DESCCustomer" },
                Results = new[] { "Amount", "Sum", "Total" }
            };
            totals.Columns.Add(new StiDataColumn("Customer", typeof(string)));
            totals.Columns.Add(new StiDataColumn("Total", typeof(decimal)));
            report.Dictionary.DataSources.Add(totals);
            report.Dictionary.Connect();

            Assert.Equal(new[] { "Boris:25", "Anna:40" }, totals.Rows.Select(r => $"{r["Customer"]}:{r["Total"]}").ToArray());
        }

        [Fact]
        public void VirtualSourceGroupsAscendingOnAColumnThatStartsWithTheMarker()
        {
            var lines = new DataTable("Lines");
            lines.Columns.Add("DESCRIPTION", typeof(string));
            lines.Rows.Add("Bolt");
            lines.Rows.Add("Anchor");
            var report = new StiReport();
            report.RegData("Lines", lines);
            report.Dictionary.Synchronize();
            var groups = new StiVirtualSource("Lines", "Groups") { GroupColumns = new[] { "DESCRIPTION" } };
            groups.Columns.Add(new StiDataColumn("DESCRIPTION", typeof(string)));
            report.Dictionary.DataSources.Add(groups);
            report.Dictionary.Connect();

            Assert.Equal(new[] { "Anchor", "Bolt" }, groups.Rows.Select(r => (string)r["DESCRIPTION"]).ToArray());
        }

        [Fact]
        public void DataEngineAveragesAWholeNumberColumnInEachGroup()
        {
            // The infographics' data engine groups the rows by the customer and averages the quantities, an int column.
            var table = new DataTable();
            table.Columns.Add("Customer", typeof(string));
            table.Columns.Add("Quantity", typeof(int));
            table.Rows.Add("Anna", 2);
            table.Rows.Add("Anna", 4);
            table.Rows.Add("Boris", 5);

            var result = Stimulsoft.Report.Data.XAnalysis.RunAnalysis(table,
                new System.Collections.Generic.List<Stimulsoft.Report.Data.XDimensionField> { new Stimulsoft.Report.Data.XDimensionField("Orders", "Customer", typeof(string), Stimulsoft.Report.Data.XDimensionFunction.None) },
                new System.Collections.Generic.List<Stimulsoft.Report.Data.XMeasureField> { new Stimulsoft.Report.Data.XMeasureField("Orders", "Quantity", Stimulsoft.Report.Data.XMeasureFunction.Avg) },
                null, Stimulsoft.Report.Data.XDataJoinType.Inner);

            Assert.Equal(new[] { "Anna:3", "Boris:5" }, result.Rows.Cast<DataRow>().Select(r => $"{r[0]}:{r[1]}").ToArray());
        }

        [Fact]
        public void DataRowComparerOrdersRowsByTheDimensionColumns()
        {
            // Rows sorted by the customer, then by the year of the date, come out in that order.
            var table = new DataTable();
            table.Columns.Add("Customer", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            table.Rows.Add("Boris", new DateTime(2021, 1, 1));
            table.Rows.Add("Anna", new DateTime(2023, 1, 1));
            table.Rows.Add("Anna", new DateTime(2022, 1, 1));

            var rows = table.Rows.Cast<DataRow>().ToList();
            rows.Sort(new Stimulsoft.Report.Data.XDataRowComparer
            {
                Dimensions = new System.Collections.Generic.List<Stimulsoft.Report.Data.XDimensionField>
                {
                    new Stimulsoft.Report.Data.XDimensionField("Orders", "Customer", typeof(string), Stimulsoft.Report.Data.XDimensionFunction.None),
                    new Stimulsoft.Report.Data.XDimensionField("Orders", "Date", typeof(DateTime), Stimulsoft.Report.Data.XDimensionFunction.Year)
                }
            });

            Assert.Equal(new[] { "Anna:2022", "Anna:2023", "Boris:2021" }, rows.Select(r => $"{r[0]}:{((DateTime)r[1]).Year}").ToArray());
        }

        [Fact]
        public void DataTransformationGroupsFiltersAndSortsItsSource()
        {
            // The data engine joins Orders, drops the rows the filter fails, groups by the customer and totals the
            // amounts, then sorts by the total.
            var report = MakeOrdersReport();
            var transformation = new StiDataTransformation("Orders", "Sales");
            transformation.Columns.Add(new StiDataTransformationColumn { Key = "c", Name = "Customer", Expression = "Orders.Customer" });
            transformation.Columns.Add(new StiDataTransformationColumn { Key = "t", Name = "Total", Expression = "Sum(Orders.Amount)" });
            transformation.Filters.Add(new Stimulsoft.Data.Engine.StiDataFilterRule("Orders.Amount", Stimulsoft.Data.Engine.StiDataFilterCondition.GreaterThan, "6"));
            transformation.Sorts.Add(new Stimulsoft.Data.Engine.StiDataSortRule("t", Stimulsoft.Data.Engine.StiDataSortDirection.Ascending));
            report.Dictionary.DataSources.Add(transformation);

            // The report keeps the transformation's columns and rules in its XML and JSON templates.
            foreach (var json in new[] { false, true })
            {
                var loaded = MakeOrdersReport();
                if (json) loaded.LoadFromJson(report.SaveToJsonString());
                else loaded.LoadFromString(report.SaveToString());
                loaded.Dictionary.Connect();

                var sales = Assert.IsType<StiDataTransformation>(loaded.Dictionary.DataSources["Sales"]);
                Assert.Equal(new[] { "Boris:20", "Anna:40" }, sales.Rows.Select(r => $"{r["Customer"]}:{Convert.ToDecimal(r["Total"])}").ToArray());
            }
        }

        [Fact]
        public void CalculatedColumnEvaluatesItsExpressionOnTheRow()
        {
            var report = MakeOrdersReport();
            var orders = report.Dictionary.DataSources["Orders"];
            orders.Columns.Add(new StiCalcDataColumn("Doubled", typeof(decimal), "Orders.Amount * 2"));
            report.Dictionary.Connect();

            orders.First();
            orders.Next();
            Assert.Equal(40m, Convert.ToDecimal(orders["Doubled"]));
        }

        [Fact]
        public void UserSourceTakesItsRowsFromItsEvents()
        {
            var report = new StiReport();
            var squares = new StiUserSource("Squares", "Squares");
            squares.Columns.Add(new StiDataColumn("N", typeof(int)));
            squares.Columns.Add(new StiDataColumn("Square", typeof(int)));
            squares.GetCount += (sender, e) => e.Count = 3;
            squares.GetValue += (sender, e) => e.Value = e.ColumnName == "N" ? e.RowIndex : e.RowIndex * e.RowIndex;
            report.Dictionary.DataSources.Add(squares);
            report.Dictionary.Connect();

            squares.Last();
            Assert.Equal(4, squares["Square"]);
        }

        /// <summary>
        /// The dictionary panel's save and merge: a dictionary saved to a .dct file by its service is merged into another
        /// one beside its own items; an XML schema's tables and relation come in as data sources and a relation.
        /// </summary>
        [Fact]
        public void ADictionaryFileMergesAndASchemaImports()
        {
            var path = Path.GetTempFileName();
            try
            {
                var report = new StiReport();
                report.Dictionary.Variables.Add(new StiVariable("", "Year", "Year", typeof(int), "2024", false));
                var service = Stimulsoft.Report.SaveLoad.StiSLService.GetDictionarySLServices(Stimulsoft.Report.SaveLoad.StiSLActions.Save)[0];
                report.Dictionary.Save(service, path);

                var other = new StiReport();
                other.Dictionary.Variables.Add(new StiVariable("", "Own", "Own", typeof(string), "", false));
                other.Dictionary.Merge(service, path);
                Assert.True(other.Dictionary.Variables.Contains("Year"));
                Assert.True(other.Dictionary.Variables.Contains("Own"));

                var schema = new DataSet("Shop");
                var goods = schema.Tables.Add("Goods");
                goods.Columns.Add("Id", typeof(int));
                var orders = schema.Tables.Add("Orders");
                orders.Columns.Add("GoodId", typeof(int));
                schema.Relations.Add("GoodOrders", goods.Columns["Id"], orders.Columns["GoodId"], false);
                other.Dictionary.ImportXMLSchema(schema);
                Assert.Equal(2, other.Dictionary.DataSources.Count);
                Assert.Equal(1, other.Dictionary.Relations.Count);
                Assert.False(other.Dictionary.Variables.Contains("Own"));
                Assert.Equal(2, other.Dictionary.ExportXMLSchema("Shop").Tables.Count);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
