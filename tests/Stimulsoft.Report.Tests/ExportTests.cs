using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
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

        [Fact]
        public void HtmlExportsHoldTheRowsInTheirCellsAndParseBack()
        {
            var report = OrdersReport(newPageAfterRow: false);
            var parser = new AngleSharp.Html.Parser.HtmlParser();

            // Table: a cell for each text, in the rows of the page, the bordered ones with their border.
            var document = parser.ParseDocument(Export(report, StiExportFormat.Html));
            var cells = document.QuerySelectorAll("td").Select(td => td.TextContent).Where(t => t.Length > 0).ToArray();
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10", "y", "20" }, cells);
            var styles = document.QuerySelector("style").TextContent;
            var bordered = document.QuerySelectorAll("td").First(td => td.TextContent == "10").ClassName;
            Assert.Contains("." + bordered + " { border-left:1px solid #000000;", styles);

            // Div: an absolutely placed div a text, at its place on the page.
            document = parser.ParseDocument(Export(report, StiExportFormat.Html, new StiHtmlExportSettings { ExportMode = StiHtmlExportMode.Div, UseStylesTable = false }));
            var amount = document.QuerySelectorAll("div").First(d => d.TextContent == "20");
            Assert.Contains("left:200px;top:40px;width:200px;height:20px;", amount.GetAttribute("style"));

            // HTML5 is a document of divs.
            var html5 = Export(report, StiExportFormat.Html5);
            Assert.StartsWith("<!DOCTYPE html>", html5.TrimStart('\uFEFF'));
            Assert.Contains("Smith; &quot;J&quot;", html5);

            // MHT: the document is a base64 part of a MIME message.
            var mht = Export(report, StiExportFormat.Mht);
            Assert.Contains("Content-Type: multipart/related;", mht);
            var part = mht.Split(new[] { "Content-Location: Report.html\r\n\r\n" }, StringSplitOptions.None)[1];
            var html = Encoding.UTF8.GetString(Convert.FromBase64String(part.Substring(0, part.IndexOf("\r\n\r\n", StringComparison.Ordinal))));
            Assert.Equal(cells, parser.ParseDocument(html).QuerySelectorAll("td").Select(td => td.TextContent).Where(t => t.Length > 0).ToArray());
        }

        private static int CountDark(Bitmap bmp, Rectangle rect)
        {
            var count = 0;
            for (var y = rect.Top; y < rect.Bottom; y++)
                for (var x = rect.Left; x < rect.Right; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) count++;
            return count;
        }

        [Fact]
        public void ImageExportsDrawThePagesAtTheirSizeWithTheirTexts()
        {
            var report = OrdersReport(newPageAfterRow: true);
            var page = report.RenderedPages[0];
            var pageWidth = page.Unit.ConvertToHInches(page.PageWidth);
            var pageHeight = page.Unit.ConvertToHInches(page.PageHeight);
            var width = (int)Math.Round(pageWidth);
            var height = (int)Math.Round(pageHeight);
            var margin = (int)Math.Round(page.Unit.ConvertToHInches(page.Margins.Left));
            // The text "Smith" of the first data row, inside the margins (a pixel a hundredth of an inch).
            var text = new Rectangle(margin + 2, margin + 22, 40, 16);

            // PNG: the two pages one under the other.
            var stream = new MemoryStream();
            report.ExportDocument(StiExportFormat.ImagePng, stream);
            using (var bmp = new Bitmap(new MemoryStream(stream.ToArray())))
            {
                Assert.Equal(new Size(width, height * 2), bmp.Size);
                Assert.True(CountDark(bmp, text) > 20, "the text is not drawn");
                Assert.Equal(0, CountDark(bmp, new Rectangle(0, 0, width, margin - 2)));
            }

            // TIFF: a page a frame, in black and white at double zoom.
            stream = new MemoryStream();
            new StiTiffExportService().ExportImage(report, stream, new StiTiffExportSettings { ImageZoom = 2, ImageFormat = StiImageFormat.Monochrome });
            using (var tiff = Image.FromStream(new MemoryStream(stream.ToArray())))
            {
                Assert.Equal(2, tiff.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page));
                Assert.Equal(new Size((int)Math.Round(pageWidth * 2), (int)Math.Round(pageHeight * 2)), tiff.Size);
                using (var bmp = new Bitmap(tiff))
                {
                    Assert.True(CountDark(bmp, new Rectangle(text.X * 2, text.Y * 2, text.Width * 2, text.Height * 2)) > 40, "the text is not drawn");
                    Assert.All(Enumerable.Range(0, 200), x => Assert.True(bmp.GetPixel(x + text.X * 2, text.Y * 2 + 16).GetBrightness() is float b && (b == 0 || b == 1)));
                }
            }

            // PCX: the header gives the size of the page cut at its margins.
            stream = new MemoryStream();
            report.ExportDocument(StiExportFormat.ImagePcx, stream, new StiPcxExportSettings { CutEdges = true, PageRange = new StiPagesRange(0) });
            var pcx = stream.ToArray();
            Assert.Equal(0x0A, pcx[0]);
            Assert.InRange(BitConverter.ToInt16(pcx, 8), width - 2 * margin - 2, width - 2 * margin);

            // SVG: the texts at their places.
            var svg = System.Xml.Linq.XDocument.Parse(Export(report, StiExportFormat.ImageSvg).TrimStart('\uFEFF'));
            var spans = svg.Descendants().Where(e => e.Name.LocalName == "tspan").Select(e => e.Value).ToArray();
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10", "Name", "Amount", "y", "20" }, spans);
        }

        [Fact]
        public void TheMenusListAServiceAGroupOfFormatsAndTheSettingsOfAReportNameTheirExports()
        {
            // The data, image and web formats each stand under their group's service, which writes
            // the format that its settings name.
            var exports = StiOptions.Services.Exports;
            Assert.Single(exports, s => s.GroupCategory == "Image");
            Assert.Equal(exports.Count, exports.Select(s => s.ExportFormat).Distinct().Count());

            var settings = new StiExportSettingsList { new StiPngExportSettings(), new StiCsvExportSettings(), new StiMhtExportSettings() };
            Assert.True(settings.ContainsService(new StiImageExportService()));
            Assert.True(settings.ContainsService(new StiPngExportService()));
            Assert.False(settings.ContainsService(new StiTiffExportService()));
            Assert.True(settings.ContainsService(new StiDataExportService()));
            Assert.True(settings.ContainsService(new StiCsvExportService()));
            Assert.False(settings.ContainsService(new StiDbfExportService()));
            Assert.True(settings.ContainsService(new StiHtmlExportService()));
            Assert.False(settings.ContainsService(new StiTxtExportService()));
        }
    }
}
