using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class ComponentTests
    {
        private static StiReport ReportWith(DataTable table, out StiPage page)
        {
            var report = new StiReport();
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            report.RegData(table.TableName, table);
            report.Dictionary.Synchronize();
            page = report.Pages[0];
            return report;
        }

        /// <summary>
        /// The template goes through a .mrt (XML) and through JSON, then renders from the data registered again.
        /// </summary>
        private static StiReport SavedAndLoaded(StiReport report, DataTable table, bool json)
        {
            var loaded = new StiReport();
            if (json)
                loaded.LoadFromJson(report.SaveToJsonString());
            else
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    report.Save(stream);
                    loaded.Load(stream.ToArray());
                }
            }
            loaded.RegData(table.TableName, table);
            loaded.Render();
            return loaded;
        }

        private static IEnumerable<StiComponent> Rendered(StiReport report)
        {
            return report.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponentsList().Cast<StiComponent>());
        }

        private static string Decode(StiBarCode barCode, BarcodeFormatList formats)
        {
            var zoom = 2f;
            using (var image = (Bitmap)barCode.GetImage(ref zoom, StiExportFormat.ImagePng))
            using (var white = new Bitmap(image.Width, image.Height))
            {
                using (var g = Graphics.FromImage(white))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                var reader = new ZXing.BarcodeReader { AutoRotate = false };
                reader.Options.PossibleFormats = formats.Formats;
                reader.Options.TryHarder = true;
                return reader.Decode(white)?.Text;
            }
        }

        private class BarcodeFormatList
        {
            public List<ZXing.BarcodeFormat> Formats;
            public BarcodeFormatList(params ZXing.BarcodeFormat[] formats) { Formats = formats.ToList(); }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BarCodesRenderTheirDataAndDecodeBack(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Code", typeof(string));
            table.Rows.Add("STI-2024-42");
            var report = ReportWith(table, out var page);

            var band = new StiDataBand(new RectangleD(0, 0, 700, 250)) { DataSourceName = "Items", Name = "Band" };
            band.Components.Add(new StiBarCode(new RectangleD(0, 0, 200, 200))
            {
                Name = "Qr", BarCodeType = new StiQRCodeBarCodeType { ErrorCorrectionLevel = StiQRCodeErrorCorrectionLevel.Level3 },
                Code = new StiBarCodeExpression("{Items.Code}"), AutoScale = true
            });
            band.Components.Add(new StiBarCode(new RectangleD(220, 0, 460, 120))
            {
                Name = "Linear", BarCodeType = new StiCode128AutoBarCodeType(),
                Code = new StiBarCodeExpression("{Items.Code}"), AutoScale = true, Angle = StiAngle.Angle180
            });
            page.Components.Add(band);

            var loaded = SavedAndLoaded(report, table, json);
            var qr = Rendered(loaded).OfType<StiBarCode>().Single(b => b.Name == "Qr");
            var linear = Rendered(loaded).OfType<StiBarCode>().Single(b => b.Name == "Linear");

            Assert.Equal(StiQRCodeErrorCorrectionLevel.Level3, ((StiQRCodeBarCodeType)qr.BarCodeType).ErrorCorrectionLevel);
            Assert.Equal("STI-2024-42", Decode(qr, new BarcodeFormatList(ZXing.BarcodeFormat.QR_CODE)));
            Assert.Equal("STI-2024-42", Decode(linear, new BarcodeFormatList(ZXing.BarcodeFormat.CODE_128)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CrossTabRendersItsCellsWithTotalsAndGrandTotals(bool json)
        {
            var table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Product", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("West", "A", 30m);
            table.Rows.Add("East", "B", 20m);
            table.Rows.Add("East", "A", 10m);
            table.Rows.Add("West", "A", 5m);
            var report = ReportWith(table, out var page);

            var crossTab = new StiCrossTab(new RectangleD(0, 0, 400, 100)) { Name = "CrossTab1", DataSourceName = "Sales" };
            var rowTotal = new StiCrossRowTotal { Name = "RowTotal" };
            var colTotal = new StiCrossColumnTotal { Name = "ColTotal" };
            crossTab.Components.Add(new StiCrossRow { Name = "Row", Value = new StiExpression("{Sales.Region}"), TotalGuid = rowTotal.Guid = "r1" });
            crossTab.Components.Add(new StiCrossColumn { Name = "Column", Value = new StiExpression("Sales.Product"), TotalGuid = colTotal.Guid = "c1" });
            crossTab.Components.Add(new StiCrossSummary { Name = "Sum", Value = new StiExpression("{Sales.Amount}") });
            crossTab.Components.Add(rowTotal);
            crossTab.Components.Add(colTotal);
            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            band.Components.Add(crossTab);
            page.Components.Add(band);

            var loaded = SavedAndLoaded(report, table, json);
            var rendered = Rendered(loaded).OfType<StiCrossTab>().Single();
            var cells = rendered.Components.Cast<StiText>().ToList();

            // The grid read line by line, its cells ordered by their place.
            var lines = cells.GroupBy(c => c.Top).OrderBy(g => g.Key)
                .Select(g => string.Join("|", g.OrderBy(c => c.Left).Select(c => c.Text.Value))).ToList();
            Assert.Equal(new[] { "A|B|Total", "East|10|20|30", "West|35|0|35", "Total|45|20|65" }, lines);
            Assert.Equal(200d, rendered.Width);
            Assert.Equal(80d, rendered.Height);
        }

        [Fact]
        public void ReportFormShowsBeforeRenderingAndItsEnteredValueReachesTheVariable()
        {
            var report = new StiReport();
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            report.Dictionary.Variables.Add(new StiVariable("", "Customer", "Customer", typeof(string), "nobody", false));
            var page = report.Pages[0];
            var title = new StiReportTitleBand(new RectangleD(0, 0, 500, 40)) { Name = "Title" };
            title.Components.Add(new StiText(new RectangleD(0, 0, 300, 40), "Customer: {Customer}") { Name = "CustomerText" });
            page.Components.Add(title);

            var form = new StiForm(report) { Name = "Form1", Text = "Ask", Width = 300, Height = 150 };
            form.Components.Add(new StiTextBoxControl(new RectangleD(10, 10, 200, 24)) { Name = "CustomerBox", TextBinding = "Customer" });
            form.Components.Add(new StiButtonControl(new RectangleD(10, 60, 80, 28)) { Name = "Ok", Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK });
            report.Pages.Add(form);

            // The template with its form goes through a .mrt and back.
            var loaded = new StiReport();
            using (var stream = new System.IO.MemoryStream())
            {
                report.Save(stream);
                loaded.Load(stream.ToArray());
            }
            var loadedForm = loaded.Pages.OfType<StiForm>().Single();
            Assert.Equal("Customer", ((StiTextBoxControl)loadedForm.Components[0]).TextBinding);

            // The user: once the window is up, types a name in its text box and presses OK.
            string shownText = null;
            loadedForm.LoadForm += (sender, e) =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, a) =>
                {
                    var window = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Text == "Ask");
                    if (window == null || !window.Visible) return;
                    timer.Stop();
                    var box = window.Controls.OfType<System.Windows.Forms.TextBox>().Single();
                    shownText = box.Text;
                    box.Text = "Acme Ltd";
                    window.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
                };
                timer.Start();
            };

            loaded.Render();

            Assert.Equal("nobody", shownText);
            Assert.Equal("Acme Ltd", loaded["Customer"]);
            Assert.Equal("Acme Ltd", ((StiTextBoxControl)loadedForm.Components[0]).Text);
            Assert.Single(loaded.RenderedPages.Cast<StiPage>());
            var text = Rendered(loaded).OfType<StiText>().Single(t => t.Name == "CustomerText");
            Assert.Equal("Customer: Acme Ltd", text.Text.Value);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TableRendersItsHeaderDataRowsAndFooterCells(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("Pen", 2m);
            table.Rows.Add("Ink", 5m);
            var report = ReportWith(table, out var page);

            var grid = new StiTable(new RectangleD(0, 0, 200, 60)) { Name = "Table1", ColumnCount = 2, RowCount = 3, HeaderRowsCount = 1, FooterRowsCount = 1, DataSourceName = "Items" };
            grid.CreateCell();
            var texts = new[] { "Name", "Amount", "{Items.Name}", "{Items.Amount}", "Total", "{Sum(Items.Amount)}" };
            for (var index = 0; index < texts.Length; index++)
                ((StiTableCell)grid.Components[index]).Text = new StiExpression(texts[index]);
            page.Components.Add(grid);

            var loaded = SavedAndLoaded(report, table, json);
            var bands = loaded.RenderedPages[0].Components.Cast<StiContainer>().ToList();
            var lines = bands.Select(b => string.Join("|", b.Components.Cast<StiText>().OrderBy(c => c.Left).Select(c => c.Text.Value))).ToList();

            Assert.Equal(new[] { "Name|Amount", "Pen|2", "Ink|5", "Total|7" }, lines);
            Assert.Equal(new[] { 0d, 20d, 40d, 60d }, bands.Select(b => b.Top).ToArray());
            Assert.Same(loaded.Pages[0].Components[0], loaded.GetComponentByName("Table1"));
        }

        [Fact]
        public void SparklineAndZipCodeRenderTheirDataAndPaintIt()
        {
            var table = new DataTable("Items");
            table.Columns.Add("Zip", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("101000", 3m);
            table.Rows.Add("190000", -2m);
            var report = ReportWith(table, out var page);

            var band = new StiReportTitleBand(new RectangleD(0, 0, 500, 60)) { Name = "Title" };
            band.Components.Add(new StiSparkline(new RectangleD(0, 0, 100, 50)) { Name = "Spark", Type = StiSparklineType.Column, ValueDataColumn = "Items.Amount" });
            band.Components.Add(new StiZipCode(new RectangleD(150, 0, 200, 50)) { Name = "Zip", Code = new StiZipCodeExpression("{Items.Zip}") });
            page.Components.Add(band);

            var loaded = SavedAndLoaded(report, table, false);
            var spark = Rendered(loaded).OfType<StiSparkline>().Single();
            var zip = Rendered(loaded).OfType<StiZipCode>().Single();
            Assert.Equal(new[] { 3d, -2d }, spark.Values);
            Assert.Equal("101000", zip.CodeValue);

            // The first column rises above the zero line in the positive color, the second falls below it in the negative one.
            using (var bmp = new Bitmap(500, 60))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    spark.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                    zip.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                }
                var left = spark.GetPaintRectangle();
                Assert.Equal(spark.PositiveColor.ToArgb(), bmp.GetPixel((int)(left.X + 25), (int)(left.Y + 10)).ToArgb());
                Assert.Equal(spark.NegativeColor.ToArgb(), bmp.GetPixel((int)(left.X + 75), (int)(left.Y + 40)).ToArgb());
                var zipRect = zip.GetPaintRectangle();
                var dark = 0;
                for (var x = (int)zipRect.Left; x < (int)zipRect.Right; x++)
                    for (var y = (int)zipRect.Top; y < (int)zipRect.Bottom; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                Assert.True(dark > 200, "the digits of the zip code are not drawn");
            }
        }
    }
}
