using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// A report in hundredths of an inch: a header band with the titles Name and Amount, a data
        /// band of two rows ("Smith; "J"" 10, y 20) with bordered texts, rendered; a page a row with
        /// newPageAfterRow.
        /// </summary>
        private static StiReport OrdersReport(bool newPageAfterRow)
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("Smith; \"J\"", 10m);
            orders.Rows.Add("y", 20m);

            var report = new StiReport();
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            var page = report.Pages[0];

            var header = new StiHeaderBand(new RectangleD(0, 0, 400, 20));
            header.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "Name") { Name = "HeaderName" });
            header.Components.Add(new StiText(new RectangleD(200, 0, 200, 20), "Amount") { Name = "HeaderAmount" });
            page.Components.Add(header);

            var border = new StiBorder(StiBorderSides.All, Color.Black, 1, StiPenStyle.Solid);
            var dataBand = new StiDataBand(new RectangleD(0, 0, 400, 20)) { DataSourceName = "Orders", NewPageAfter = newPageAfterRow };
            dataBand.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "{Orders.Name}") { Name = "TextName", Border = border });
            dataBand.Components.Add(new StiText(new RectangleD(200, 0, 200, 20), "{Orders.Amount}") { Name = "TextAmount", Border = border });
            page.Components.Add(dataBand);

            report.Render();
            return report;
        }

        private static System.Collections.Generic.List<string[]> ReadCsv(string text, string separator)
        {
            var rows = new System.Collections.Generic.List<string[]>();
            using (var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(text.TrimStart('\uFEFF'))))
            {
                parser.SetDelimiters(separator);
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData)
                    rows.Add(parser.ReadFields());
            }
            return rows;
        }

        private static string Export(StiReport report, StiExportFormat format, StiExportSettings settings = null)
        {
            var stream = new MemoryStream();
            report.ExportDocument(format, stream, settings);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        [Fact]
        public void TextExportLaysTheRowsOutBetweenTheirBordersAndTheDotMatrixTextFollowsTheOptions()
        {
            var report = OrdersReport(newPageAfterRow: false);

            var lines = Export(report, StiExportFormat.Text).TrimStart('\uFEFF').Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The header above the grid of the bordered data texts, each value on its own line
            // between the lines of the borders; the page ends with a form feed.
            Assert.Equal(" Name                 Amount", lines[0]);
            Assert.Equal("┌────────────────────┬────────────────────┐", lines[1]);
            Assert.Equal("│" + "Smith; \"J\"".PadRight(20) + "│" + "10".PadRight(20) + "│", lines[2]);
            Assert.Equal("├────────────────────┼────────────────────┤", lines[3]);
            Assert.Equal("│" + "y".PadRight(20) + "│" + "20".PadRight(20) + "│", lines[4]);
            Assert.Equal("└────────────────────┴────────────────────┘", lines[5]);
            Assert.Equal("\f", lines[6]);

            // The dot-matrix text: simple borders, no form feed, empty lines kept, half the columns.
            var text = report.GetReportForDotMatrixReport(null, true, StiTxtBorderType.Simple, false, false, false, true, 0.5f, 1f, StiPagesRange.All);
            Assert.DoesNotContain("\f", text);
            Assert.Contains("+----------+----------+\r\n|Smith; \"J\"|10        |\r\n+", text);
            Assert.True(text.Split('\n').Length > 60, "the empty lines of the page are kept");
        }

        [Fact]
        public void CsvExportWritesTheTitlesAndTheRowsThatACsvReaderReadsBack()
        {
            var report = OrdersReport(newPageAfterRow: false);

            var rows = ReadCsv(Export(report, StiExportFormat.Csv), ";");
            Assert.Equal(new[] { "Name", "Amount" }, rows[0]);
            Assert.Equal(new[] { "Smith; \"J\"", "10" }, rows[1]);
            Assert.Equal(new[] { "y", "20" }, rows[2]);
            Assert.Equal(3, rows.Count);

            // Without the titles, another separator; all bands take the header band as a row of its own.
            rows = ReadCsv(Export(report, StiExportFormat.Csv, new StiCsvExportSettings { Separator = ",", SkipColumnHeaders = true }), ",");
            Assert.Equal(new[] { "Smith; \"J\"", "10" }, rows[0]);
            Assert.Equal(2, rows.Count);

            rows = ReadCsv(Export(report, StiExportFormat.Csv, new StiCsvExportSettings { DataExportMode = StiDataExportMode.AllBands }), ";");
            Assert.Equal(new[] { "Name", "Amount" }, rows[0]);
            Assert.Equal(3, rows.Count);
        }

        [Fact]
        public void DbfExportWritesAHeaderOfItsRecordsAndFieldsAndTheRecordsInTheCodePage()
        {
            var report = OrdersReport(newPageAfterRow: false);
            var stream = new MemoryStream();
            new StiDbfExportService().ExportDbf(report, stream, new StiDbfExportSettings { CodePage = StiDbfCodePages.RussianWindows });
            var bytes = stream.ToArray();

            Assert.Equal(0x03, bytes[0]);
            Assert.Equal(2, BitConverter.ToInt32(bytes, 4));
            var headerLength = BitConverter.ToInt16(bytes, 8);
            var recordLength = BitConverter.ToInt16(bytes, 10);
            Assert.Equal(32 + 2 * 32 + 1, headerLength);
            Assert.Equal(0xC9, bytes[29]);
            Assert.Equal("NAME", Encoding.ASCII.GetString(bytes, 32, 11).TrimEnd('\0'));
            Assert.Equal((byte)'C', bytes[32 + 11]);
            Assert.Equal("AMOUNT", Encoding.ASCII.GetString(bytes, 64, 11).TrimEnd('\0'));

            var nameLength = bytes[32 + 16];
            var first = Encoding.GetEncoding(1251).GetString(bytes, headerLength, recordLength);
            Assert.Equal(" " + "Smith; \"J\"".PadRight(nameLength) + "10", first);
            Assert.Equal(headerLength + 2 * recordLength + 1, bytes.Length);
            Assert.Equal(0x1A, bytes[bytes.Length - 1]);
        }

        [Fact]
        public void XmlAndJsonExportsParseBackToTheRowsOfTheDataBand()
        {
            var report = OrdersReport(newPageAfterRow: false);

            var dataSet = new DataSet();
            dataSet.ReadXml(new StringReader(Export(report, StiExportFormat.Xml).TrimStart('\uFEFF')));
            var table = dataSet.Tables["Orders"];
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Smith; \"J\"", table.Rows[0]["Name"]);
            Assert.Equal("20", table.Rows[1]["Amount"]);

            var json = Newtonsoft.Json.Linq.JObject.Parse(Export(report, StiExportFormat.Json).TrimStart('\uFEFF'));
            var rows = (Newtonsoft.Json.Linq.JArray)json["Orders"];
            Assert.Equal(2, rows.Count);
            Assert.Equal("y", (string)rows[1]["Name"]);
            Assert.Equal("10", (string)rows[0]["Amount"]);

            // The data service writes the format that its settings name.
            var stream = new MemoryStream();
            new StiDataExportService().ExportData(report, stream, new StiDataExportSettings { DataType = StiDataType.Json });
            Assert.Equal(json.ToString(), Newtonsoft.Json.Linq.JObject.Parse(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF')).ToString());
        }

        [Fact]
        public void APageRangeExportsOnlyItsPages()
        {
            var report = OrdersReport(newPageAfterRow: true);
            Assert.Equal(2, report.RenderedPages.Count);

            var rows = ReadCsv(Export(report, StiExportFormat.Csv, new StiCsvExportSettings { PageRange = new StiPagesRange("2") }), ";");
            Assert.Equal(new[] { "y", "20" }, rows[1]);
            Assert.Equal(2, rows.Count);

            var text = Export(report, StiExportFormat.Text, new StiTxtExportSettings { PageRange = new StiPagesRange(0) });
            Assert.Contains("Smith", text);
            Assert.DoesNotContain("20", text);

            Assert.Equal(new[] { 0, 1 }, new StiPagesRange("2-, 1").GetSelectedPageIndexes(2));
            Assert.Empty(new StiPagesRange("3").GetSelectedPageIndexes(2));
        }
    }
}
