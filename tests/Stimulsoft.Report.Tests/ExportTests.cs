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
using System.Xml.Linq;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class ExportTests
    {
        // HtmlAgilityPack reads the HTML outputs back (synchronously: an async HTML parser in the test host could leave
        // the HTTP test beside it waiting for its requests).
        private static HtmlAgilityPack.HtmlDocument ParseHtml(string html)
        {
            var document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(html);
            return document;
        }

        private static string Text(HtmlAgilityPack.HtmlNode node) => HtmlAgilityPack.HtmlEntity.DeEntitize(node.InnerText).Trim();

        private static string[] Cells(HtmlAgilityPack.HtmlDocument document) =>
            document.DocumentNode.SelectNodes("//td").Select(Text).Where(t => t.Length > 0).ToArray();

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
        public void DotMatrixTextPutsInTheEscapeCodesOfTheChosenCollection()
        {
            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "<#B>Bold") { Name = "Text1" });
            report.Render(false);

            var codes = new StiEscapeCodesCollection("Printer") { { "B", "\u001bE" } };
            StiOptions.Export.Text.EscapeCodesCollectionList.Add(codes);
            try
            {
                string Text(bool useEscapeCodes) => Print.StiDotMatrixPrintProvider.GetReportForDotMatrixReport(report, null, false,
                    StiTxtBorderType.Simple, false, false, false, false, 1f, 1f, StiPagesRange.All, useEscapeCodes, "Printer");

                Assert.Contains("\u001bEBold", Text(true));
                Assert.Contains("<#B>Bold", Text(false));
            }
            finally
            {
                StiOptions.Export.Text.EscapeCodesCollectionList.Remove(codes);
            }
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
            // Table: a cell for each text, in the rows of the page, the bordered ones with their border.
            var document = ParseHtml(Export(report, StiExportFormat.Html));
            var cells = Cells(document);
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10", "y", "20" }, cells);
            var styles = document.DocumentNode.SelectSingleNode("//style").InnerText;
            var bordered = document.DocumentNode.SelectNodes("//td").First(td => Text(td) == "10").GetAttributeValue("class", "");
            Assert.Contains("." + bordered + " { border-left:1px solid #000000;", styles);

            // Div: an absolutely placed div a text, at its place on the page.
            document = ParseHtml(Export(report, StiExportFormat.Html, new StiHtmlExportSettings { ExportMode = StiHtmlExportMode.Div, UseStylesTable = false }));
            var amount = document.DocumentNode.SelectNodes("//div").First(d => Text(d) == "20");
            Assert.Contains("left:200px;top:40px;width:200px;height:20px;", amount.GetAttributeValue("style", ""));

            // HTML5 is a document of divs.
            var html5 = Export(report, StiExportFormat.Html5);
            Assert.StartsWith("<!DOCTYPE html>", html5.TrimStart('\uFEFF'));
            Assert.Contains("Smith; &quot;J&quot;", html5);

            // MHT: the document is a base64 part of a MIME message.
            var mht = Export(report, StiExportFormat.Mht);
            Assert.Contains("Content-Type: multipart/related;", mht);
            var part = mht.Split(new[] { "Content-Location: Report.html\r\n\r\n" }, StringSplitOptions.None)[1];
            var html = Encoding.UTF8.GetString(Convert.FromBase64String(part.Substring(0, part.IndexOf("\r\n\r\n", StringComparison.Ordinal))));
            Assert.Equal(cells, Cells(ParseHtml(html)));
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
    
        private static byte[] ExportBytes(StiReport report, StiExportFormat format, StiExportSettings settings = null)
        {
            var stream = new MemoryStream();
            report.ExportDocument(format, stream, settings);
            return stream.ToArray();
        }

        private static string PdfText(UglyToad.PdfPig.PdfDocument pdf)
        {
            return string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
        }

        [Fact]
        public void PdfExportWritesTheRowsInTheirFontsThatAPdfReaderReadsBack()
        {
            var report = OrdersReport(newPageAfterRow: true);

            // Embedded Unicode fonts (the glyphs the texts use), a page a row.
            var bytes = ExportBytes(report, StiExportFormat.Pdf);
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(bytes))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                Assert.Equal("Name Amount Smith; \"J\" 10", string.Join(" ", pdf.GetPage(1).GetWords().Select(w => w.Text)));
                Assert.Equal("Name Amount y 20", string.Join(" ", pdf.GetPage(2).GetWords().Select(w => w.Text)));
                Assert.Equal(595, pdf.GetPage(1).Width, 0);
            }
            // A TrueType face is cut to the glyphs used (a subset tag before its name); a CFF face goes whole.
            var raw = Encoding.ASCII.GetString(ExportBytes(report, StiExportFormat.Pdf, new StiPdfExportSettings { Compressed = false }));
            Assert.Matches(raw.Contains("/FontFile3 ") ? "/Subtype /OpenType" : @"/FontName /[A-Z]{6}\+[^ ]+ .*/FontFile2 ", raw);

            // The standard fonts of PDF and the Windows Latin fonts referenced by name are read the same.
            foreach (var settings in new[] { new StiPdfExportSettings { StandardPdfFonts = true }, new StiPdfExportSettings { EmbeddedFonts = false } })
            {
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(ExportBytes(report, StiExportFormat.Pdf, settings)))
                    Assert.Equal("Name Amount Smith; \"J\" 10 Name Amount y 20", PdfText(pdf));
            }
        }

        [Fact]
        public void PdfWithAUserPasswordIsEncryptedAndOpensOnlyWithThePassword()
        {
            var report = OrdersReport(newPageAfterRow: false);
            foreach (var keyLength in new[] { StiPdfEncryptionKeyLength.Bit40, StiPdfEncryptionKeyLength.Bit128, StiPdfEncryptionKeyLength.Bit128_r4, StiPdfEncryptionKeyLength.Bit256_r6 })
            {
                var bytes = ExportBytes(report, StiExportFormat.Pdf, new StiPdfExportSettings { PasswordInputUser = "secret", KeyLength = keyLength, Compressed = false });
                Assert.Contains("/Encrypt", Encoding.ASCII.GetString(bytes));
                Assert.ThrowsAny<Exception>(() => UglyToad.PdfPig.PdfDocument.Open(bytes).GetPage(1).Text);
                Assert.ThrowsAny<Exception>(() => UglyToad.PdfPig.PdfDocument.Open(bytes, new UglyToad.PdfPig.ParsingOptions { Password = "wrong" }).GetPage(1).Text);
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(bytes, new UglyToad.PdfPig.ParsingOptions { Password = "secret" }))
                    Assert.Equal("Name Amount Smith; \"J\" 10 y 20", PdfText(pdf));
            }
        }

        private static System.Xml.Linq.XDocument ZipXml(byte[] zip, string part)
        {
            using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(zip)))
            using (var stream = archive.GetEntry(part).Open())
                return System.Xml.Linq.XDocument.Load(stream);
        }

        [Fact]
        public void Excel2007ExportWritesTheRowsAsCellsWithTheNumbersAsNumbers()
        {
            var report = OrdersReport(newPageAfterRow: true);
            var xlsx = ExportBytes(report, StiExportFormat.Excel2007);

            var strings = ZipXml(xlsx, "xl/sharedStrings.xml").Descendants().Where(e => e.Name.LocalName == "t").Select(e => e.Value).ToList();
            var cells = ZipXml(xlsx, "xl/worksheets/sheet1.xml").Descendants().Where(e => e.Name.LocalName == "c" && e.Elements().Any()).ToList();
            var values = cells.Select(c => (string)c.Attribute("t") == "s" ? strings[int.Parse(c.Elements().First().Value)] : "#" + c.Elements().First().Value).ToArray();
            // Both pages on one sheet, the amounts numbers (not shared strings).
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "#10", "Name", "Amount", "y", "#20" }, values);
            Assert.Equal("B2", (string)cells[3].Attribute("r"));

            // A sheet a page, page breaks and a protected sheet.
            xlsx = ExportBytes(report, StiExportFormat.Excel2007, new StiExcel2007ExportSettings { ExportEachPageToSheet = true, RestrictEditing = StiExcel2007RestrictEditing.Yes, ProtectionPassword = "password" });
            var workbook = ZipXml(xlsx, "xl/workbook.xml");
            Assert.Equal(2, workbook.Descendants().Count(e => e.Name.LocalName == "sheet"));
            Assert.Equal("83AF", (string)ZipXml(xlsx, "xl/worksheets/sheet2.xml").Descendants().Single(e => e.Name.LocalName == "sheetProtection").Attribute("password"));

            // Encrypted with a password: a compound file of the encrypted package, no zip archive.
            xlsx = ExportBytes(report, StiExportFormat.Excel2007, new StiExcel2007ExportSettings { EncryptionPassword = "secret" });
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, xlsx.Take(4).ToArray());
        }

        [Fact]
        public void ExcelBinaryAndXmlExportsHoldTheRowsAsAnExcelReaderReadsThem()
        {
            var report = OrdersReport(newPageAfterRow: false);

            using (var reader = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(new MemoryStream(ExportBytes(report, StiExportFormat.Excel))))
            {
                var rows = new System.Collections.Generic.List<object[]>();
                while (reader.Read())
                    rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).Where(v => v != null).ToArray());
                Assert.Equal(new object[] { "Name", "Amount" }, rows[0]);
                Assert.Equal(new object[] { "Smith; \"J\"", 10d }, rows[1]);
                Assert.Equal(new object[] { "y", 20d }, rows[2]);
            }

            var xml = System.Xml.Linq.XDocument.Parse(Export(report, StiExportFormat.ExcelXml).TrimStart('\uFEFF'));
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var data = xml.Descendants(ss + "Data").Select(d => (string)d.Attribute(ss + "Type") + ":" + d.Value).ToArray();
            Assert.Equal(new[] { "String:Name", "String:Amount", "String:Smith; \"J\"", "Number:10", "String:y", "Number:20" }, data);
        }

        [Fact]
        public void WordExportWritesEachPageAsATableOfTheRowsAndProtectsTheDocument()
        {
            var report = OrdersReport(newPageAfterRow: true);
            var docx = ExportBytes(report, StiExportFormat.Word2007);

            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var document = ZipXml(docx, "word/document.xml");
            var tables = document.Descendants(w + "tbl").ToList();
            Assert.Equal(2, tables.Count);
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10" }, tables[0].Descendants(w + "t").Select(t => t.Value).ToArray());
            Assert.Equal(new[] { "Name", "Amount", "y", "20" }, tables[1].Descendants(w + "t").Select(t => t.Value).ToArray());
            Assert.Single(document.Descendants(w + "br"), b => (string)b.Attribute(w + "type") == "page");
            Assert.Equal("single", (string)tables[0].Descendants(w + "tc").First(tc => tc.Value.StartsWith("Smith")).Descendants(w + "tcBorders").Single().Element(w + "top").Attribute(w + "val"));

            // Read-only with a password; the page headers kept apart from the pages.
            docx = ExportBytes(report, StiExportFormat.Word2007, new StiWord2007ExportSettings { RestrictEditing = StiWord2007RestrictEditing.Yes, ProtectionPassword = "p" });
            var protection = ZipXml(docx, "word/settings.xml").Descendants(w + "documentProtection").Single();
            Assert.Equal("readOnly", (string)protection.Attribute(w + "edit"));
            Assert.Equal(64, Convert.FromBase64String((string)protection.Attribute(w + "hashValue")).Length);
        }

        [Fact]
        public void RtfExportWritesTheRowsAsTableCellsOrFramesThatAnRtfReaderReads()
        {
            var report = OrdersReport(newPageAfterRow: false);

            foreach (var mode in new[] { StiRtfExportMode.Table, StiRtfExportMode.Frame })
            {
                var rtf = Export(report, StiExportFormat.Rtf, new StiRtfExportSettings { ExportMode = mode });
                Assert.StartsWith("{\\rtf1", rtf);
                var html = ParseHtml(RtfPipe.Rtf.ToHtml(rtf));
                var texts = html.DocumentNode.Descendants("#text").Select(Text).Where(t => t.Length > 0).ToArray();
                Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10", "y", "20" }, texts);
                if (mode == StiRtfExportMode.Table)
                    Assert.Equal(3, html.DocumentNode.SelectNodes("//tr").Count);
            }
        }

        [Fact]
        public void XpsExportWritesAFixedPageAPageWithTheRowsAsGlyphsOfItsFonts()
        {
            var report = OrdersReport(newPageAfterRow: true);
            var xps = ExportBytes(report, StiExportFormat.Xps);

            XNamespace x = "http://schemas.microsoft.com/xps/2005/06";
            var document = ZipXml(xps, "Documents/1/FixedDocument.fdoc");
            var sources = document.Descendants(x + "PageContent").Select(p => (string)p.Attribute("Source")).ToList();
            Assert.Equal(2, sources.Count);
            var glyphs = sources.Select(source => ZipXml(xps, "Documents/1/" + source).Descendants(x + "Glyphs").Select(g => (string)g.Attribute("UnicodeString")).ToArray()).ToList();
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10" }, glyphs[0]);
            Assert.Equal(new[] { "Name", "Amount", "y", "20" }, glyphs[1]);

            // The fonts that the glyphs name are parts of the package, required by the pages.
            var fontUri = (string)ZipXml(xps, "Documents/1/Pages/1.fpage").Descendants(x + "Glyphs").First().Attribute("FontUri");
            var rels = ZipXml(xps, "Documents/1/Pages/_rels/1.fpage.rels");
            Assert.Contains(rels.Root.Elements(), r => (string)r.Attribute("Target") == fontUri);
            using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(xps)))
                Assert.NotNull(archive.GetEntry(fontUri.TrimStart('/')));
        }

        [Fact]
        public void PowerPointExportWritesASlideAPageWithTheRowsAsTextBoxes()
        {
            var report = OrdersReport(newPageAfterRow: true);
            var pptx = ExportBytes(report, StiExportFormat.Ppt2007);

            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            Assert.Equal(2, ZipXml(pptx, "ppt/presentation.xml").Descendants(p + "sldId").Count());
            var slide = ZipXml(pptx, "ppt/slides/slide1.xml");
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10" }, slide.Descendants(a + "t").Select(t => t.Value).ToArray());
            Assert.Equal(new[] { "Name", "Amount", "y", "20" }, ZipXml(pptx, "ppt/slides/slide2.xml").Descendants(a + "t").Select(t => t.Value).ToArray());

            // The bordered texts carry their outline; the text boxes stand at their places.
            var smith = slide.Descendants(p + "sp").Single(sp => sp.Value.StartsWith("Smith"));
            Assert.NotNull(smith.Element(p + "spPr").Element(a + "ln").Element(a + "solidFill"));
            long X(string text) => (long)slide.Descendants(p + "sp").Single(sp => sp.Value == text).Descendants(a + "off").Single().Attribute("x");
            Assert.Equal(200 * 9144, X("Amount") - X("Name"));
        }

        [Fact]
        public void OpenDocumentExportsWriteTheRowsAsTableCellsTheSpreadsheetNumbersAsFloats()
        {
            var report = OrdersReport(newPageAfterRow: true);
            XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
            XNamespace office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";

            // The text: a table a page, the mime type the first entry of the package.
            var odt = ExportBytes(report, StiExportFormat.Odt);
            using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(odt)))
            {
                Assert.Equal("mimetype", archive.Entries[0].FullName);
                using (var reader = new StreamReader(archive.Entries[0].Open()))
                    Assert.Equal("application/vnd.oasis.opendocument.text", reader.ReadToEnd());
            }
            var tables = ZipXml(odt, "content.xml").Descendants(table + "table").ToList();
            Assert.Equal(2, tables.Count);
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10" }, tables[0].Descendants(table + "table-cell").Select(c => c.Value).Where(v => v.Length > 0).ToArray());
            Assert.Equal(new[] { "Name", "Amount", "y", "20" }, tables[1].Descendants(table + "table-cell").Select(c => c.Value).Where(v => v.Length > 0).ToArray());

            // The spreadsheet: the pages one under the other, the amounts floats.
            var cells = ZipXml(ExportBytes(report, StiExportFormat.Ods), "content.xml").Descendants(table + "table-cell").Where(c => c.Value.Length > 0).ToList();
            Assert.Equal(new[] { "Name", "Amount", "Smith; \"J\"", "10", "Name", "Amount", "y", "20" }, cells.Select(c => c.Value).ToArray());
            Assert.Equal("float", (string)cells[3].Attribute(office + "value-type"));
            Assert.Equal("10", (string)cells[3].Attribute(office + "value"));
            Assert.Equal("string", (string)cells[2].Attribute(office + "value-type"));
        }

        /// <summary>
        /// A self-signed certificate with its private key (PKCS #12, password "test") made for the
        /// signature test.
        /// </summary>
        private const string TestCertificate =
            "MIIGEQIBAzCCBdcGCSqGSIb3DQEHAaCCBcgEggXEMIIFwDCCAr8GCSqGSIb3DQEHBqCCArAwggKsAgEAMIICpQYJKoZIhvcNAQcBMBwGCiqGSI" +
            "b3DQEMAQMwDgQIZCsza+OHI2cCAggAgIICeIOCCCNEzCZH95n9j2Ie7G+Pz0gqoojssV239kUWEgc9Kwuc9F72cR/ImSN+7SS93MZ/xscusBUn" +
            "79U0qvyAcMgav5VyUSBcXRCcWdDr9inmYc5YIDKH94n8oucFzOCD9LkZsPE3okfgRU+cnPEmI/4I8SU3bC+dD1p5G25V+jclyDwKonD5qEFA/2" +
            "7fLlWM8E81PcEntK91NxkaHx62YZEcnfOe0R8ParROVVgMpoiNxhsOrwDzhXiduLOdLtRUaYWGXq7TSn5381ipR4hS/lr4EutlrYhKSUvEDvay" +
            "f4yd8oF3PgvqB5SL8v1M/xZ2rNhiopdBAvG7f5QMPdfBxJsu6NlW9bYloVBPrroLJQKHkArG+SY+RDh4PNJqfSjF4rtDuPORkpG1K3F+G+/+DP" +
            "mwwXXjn1wKTNwvQzzmzJ4w0zM+NuUTatOHHHZ61UszKs5uRtEhMBPSDIyFaU5CmG/zxUg38Y8nkTgQthHRCSxPx4TWT9edBTK94oWB79FAHGqe" +
            "gJr/0vDIYUMHZib1KOBWsMqnOZ2n616PNfarTeT+/2KKckoe5dXy4xs63mgNl2z07cIk2WiPQWRchIDReiJDazmESzgd7lKedUO18GBVx7+M7a" +
            "I4HXBJ9bBelcjvKMV1Gw7xheFMx8cb2ESVzB9SPXQ6fM2+3CtPblxTVhg+GYylL+jEUBV1EEURWBfQ6NnavG3wMNbvkM0F73diUjSiQsHvh+7a" +
            "cekplg/VpAOZuT8NqYPGFXM3jzQ2IzMU5KEi5KYLw1fTnuN/5rLYYIxuN1ulfGby+pKX4DvUXYFcvjgEs9yHqe7gG8foQk2cGvdEYz9gQSkWMI" +
            "IC+QYJKoZIhvcNAQcBoIIC6gSCAuYwggLiMIIC3gYLKoZIhvcNAQwKAQKgggKmMIICojAcBgoqhkiG9w0BDAEDMA4ECMUD+56QYCkoAgIIAASC" +
            "AoAl81Hhv/pajpvOXwZmAkTCvWhzgbmLiOsmf6OsH24cMeDqBlotAcVIFm2fLYsW/wMnrnPnSUTWy9555757fYIQpCBYpyMGJGzNqszCL9v6lv" +
            "jt9ptEM1L1BTyPd9M4+TeGTX6oeuRAk2pyTy7eNuAjid2xgllUSoj9yh/nHCsE89tIKylIdZl6tyT6hmKQc9mJQaUNdB4AI/LP3SmYRYRIXsa3" +
            "YVMva1nMqZbwrhfFX2O8GcmL8Gzu+myO/o3GhFIlAbH5UP8DaKpnEzVWOug5RrZmqfrKWE8gU4DKJ3F7HNn+JLT9wtkw2PYUcMG93xvd/QeY5K" +
            "v2WsErzHDI6AlLv+QRzxUsyZ/gG0MI044YO5g4TIb7ZcYkQ6jK1NwDHRnjIfZf+sEX8uPa+tnLXPZNBsAE2FUpzkLuI7taikLTJ+sB8G44kWRs" +
            "YoF0k2/iLtF/CuAKyMk+Fw3pO5cqCH1YeFgabVC4MqrmV+cmmoY86D2ORBMoDzvz8+2NZ1uCtmCRm6EKtg+4e/N5pBhxI8a4nLnFxQUYkXGUwo" +
            "v9G6tFlYSG5ZHI33KDxzgePBaBJ10BFtWDdFNzkFHzSB8GTtZ+pvoBkIIOIqfvjxgfZZ9Ozc12z1klvnlkEq2+7KrySJDYBeyHEC7wgsdxqZkb" +
            "9367sOxhB16eqYsQZqSIgwxbFQXt2+UzVcLFbBRpe+AQ5cMOl7olpLWzFEaWcCCKpcJgCEy5zRlox2+LTOTYdhwiF6TBEhrRa/qXUTu5Hb2Itj" +
            "b6+afRWqBXUGsiPO9swDzjF9xsFHW+vlXubKpTvWpFYRKcqOvBfNv2a3SFn88YkKk/NfyAOBHTUUPzJabzUk3oMSUwIwYJKoZIhvcNAQkVMRYE" +
            "FOfvjEtYLBxXIxDMaCY+O5thVy1uMDEwITAJBgUrDgMCGgUABBQ9kM9xf16xn1AOGfdCoe93+6X2zAQIizvFeH1EGLkCAggA";

        [Fact]
        public void PdfWithADigitalSignatureHoldsAPkcs7SignatureOfItsByteRange()
        {
            var report = OrdersReport(newPageAfterRow: false);
            var bytes = ExportBytes(report, StiExportFormat.Pdf, new StiPdfExportSettings
            {
                UseDigitalSignature = true,
                CertificateData = Convert.FromBase64String(TestCertificate),
                CertificatePassword = "test",
                DigitalSignatureReason = "Approved"
            });

            // The byte range leaves out the contents of the signature and nothing else.
            var text = Encoding.GetEncoding(1252).GetString(bytes);
            var start = text.IndexOf("/ByteRange [", StringComparison.Ordinal) + "/ByteRange [".Length;
            var range = text.Substring(start, text.IndexOf(']', start) - start).Split(' ').Select(long.Parse).ToArray();
            Assert.Equal(0, range[0]);
            Assert.Equal(bytes.Length, range[2] + range[3]);
            Assert.Equal('<', (char)bytes[range[1]]);
            Assert.Equal('>', (char)bytes[range[2] - 1]);

            var signed = bytes.Take((int)range[1]).Concat(bytes.Skip((int)range[2])).ToArray();
            var hex = text.Substring((int)range[1] + 1, (int)(range[2] - range[1] - 2));
            var contents = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
            // The signature is as long as its DER header says; the zeros after it only fill the placeholder.
            int lengthBytes = contents[1] < 0x80 ? 0 : contents[1] & 0x7f;
            var derLength = lengthBytes == 0 ? contents[1] : contents.Skip(2).Take(lengthBytes).Aggregate(0, (n, b) => n * 256 + b);
            var der = contents.Take(2 + lengthBytes + derLength).ToArray();
            var cms = new System.Security.Cryptography.Pkcs.SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(signed), true);
            cms.Decode(der);
            cms.CheckSignature(true);
            Assert.Equal("CN=Export Test Signer", cms.SignerInfos[0].Certificate.Subject);

            // Changing a signed byte breaks the signature.
            signed[10] ^= 1;
            var changed = new System.Security.Cryptography.Pkcs.SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(signed), true);
            changed.Decode(der);
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => changed.CheckSignature(true));
        }
}
}
