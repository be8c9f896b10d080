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
        public void SubReportInAPanelIsFoundByNameAndKeepsItsParameters(bool json)
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var panel = new StiPanel(new RectangleD(0, 0, 10, 5)) { Name = "Panel1" };
            panel.Components.Add(new StiSubReport(new RectangleD(0, 0, 5, 2)) { Name = "SubReport1" });
            page.Components.Add(panel);

            var subReport = (StiSubReport)page.GetComponentByName("SubReport1");
            subReport.Parameters.Add(new StiParameter { Name = "Year", Expression = new StiExpression("2024 + 1") });
            Assert.Null(page.GetComponentByName("SubReport2"));
            Assert.NotSame(subReport.Parameters, ((StiSubReport)subReport.Clone()).Parameters);

            var loaded = new StiReport();
            if (json) loaded.LoadFromJson(report.SaveToJsonString());
            else loaded.LoadFromString(report.SaveToString());

            var parameter = ((StiSubReport)loaded.Pages[0].GetComponentByName("SubReport1")).Parameters["Year"];
            Assert.Equal("2024 + 1", parameter.Expression.Value);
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
        public void AComponentAfterACrossTabInADataBandSeesTheBandsRow()
        {
            var table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("West", 30m);
            table.Rows.Add("East", 20m);
            table.Rows.Add("North", 10m);
            var report = ReportWith(table, out var page);

            var band = new StiDataBand(new RectangleD(0, 0, 700, 100)) { Name = "Data", DataSourceName = "Sales" };
            var crossTab = new StiCrossTab(new RectangleD(0, 0, 300, 100)) { Name = "CrossTab1", DataSourceName = "Sales" };
            crossTab.Components.Add(new StiCrossRow { Name = "Row", Value = new StiExpression("{Sales.Region}") });
            crossTab.Components.Add(new StiCrossSummary { Name = "Sum", Value = new StiExpression("{Sales.Amount}") });
            band.Components.Add(crossTab);
            band.Components.Add(new StiText(new RectangleD(400, 0, 100, 20), "{Sales.Region}") { Name = "After" });
            page.Components.Add(band);
            report.Render(false);

            Assert.Equal(new[] { "West", "East", "North" }, Rendered(report).OfType<StiText>().Where(t => t.Name == "After").Select(t => t.Text.Value));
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

        /// <summary>
        /// A form's list box shows its items in the window; the item the user picks there before OK is what a text
        /// of the report reads from the list box.
        /// </summary>
        [Fact]
        public void ReportFormsListBoxShowsItsItemsAndThePickedOneReachesTheText()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Picked: {ListBoxControl1.SelectedItem}") { Name = "PickedText" });
            var form = new StiForm(report) { Name = "Form1", Text = "Pick" };
            var list = new StiListBoxControl(new RectangleD(0.2, 0.2, 3, 2)) { Name = "ListBoxControl1" };
            list.Items.AddRange(new[] { "Alpha", "Beta", "Gamma" });
            form.Components.Add(list);
            form.Components.Add(new StiButtonControl(new RectangleD(0.2, 2.5, 2, 0.6)) { Name = "Ok", Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK });
            report.Pages.Add(form);

            object[] shownItems = null;
            form.LoadForm += (sender, e) =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, a) =>
                {
                    var window = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Text == "Pick");
                    if (window == null || !window.Visible) return;
                    timer.Stop();
                    var box = window.Controls.OfType<System.Windows.Forms.ListBox>().Single();
                    shownItems = box.Items.Cast<object>().ToArray();
                    box.SelectedIndex = 1;
                    window.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
                };
                timer.Start();
            };

            report.Render();

            Assert.Equal(new object[] { "Alpha", "Beta", "Gamma" }, shownItems);
            Assert.Equal("Picked: Beta", Rendered(report).OfType<StiText>().Single(t => t.Name == "PickedText").Text.Value);
        }

        /// <summary>
        /// The item picked in a form's combo box before OK is what a text of the report reads as its SelectedItem and
        /// SelectedIndex, and the variable that its SelectedItemBinding names gets it.
        /// </summary>
        [Fact]
        public void ReportFormsComboBoxHandsBackThePickedItemAndItsIndex()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Color", "Color", typeof(string), "", false));
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "{ComboBoxControl1.SelectedItem} {ComboBoxControl1.SelectedIndex} {Color}") { Name = "PickedText" });
            var form = new StiForm(report) { Name = "Form1", Text = "Pick" };
            var combo = new StiComboBoxControl(new RectangleD(0.2, 0.2, 3, 0.3)) { Name = "ComboBoxControl1", SelectedItemBinding = "Color" };
            combo.Items.AddRange(new[] { "Red", "Green", "Blue" });
            form.Components.Add(combo);
            form.Components.Add(new StiButtonControl(new RectangleD(0.2, 2.5, 2, 0.6)) { Name = "Ok", Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK });
            report.Pages.Add(form);

            form.LoadForm += (sender, e) =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, a) =>
                {
                    var window = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Text == "Pick");
                    if (window == null || !window.Visible) return;
                    timer.Stop();
                    window.Controls.OfType<System.Windows.Forms.ComboBox>().Single().SelectedIndex = 1;
                    window.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
                };
                timer.Start();
            };

            report.Render();

            Assert.Equal("Green 1 Green", Rendered(report).OfType<StiText>().Single(t => t.Name == "PickedText").Text.Value);
        }

        /// <summary>
        /// The script of a form's LoadForm event (the event a double click on the form opens in the designer) runs when the
        /// compiled report makes the form's window: here it sets the variable and hides the form, which then is not shown.
        /// </summary>
        [Fact]
        public void ReportFormsLoadFormScriptRunsWhenItsWindowIsMade()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Customer", "Customer", typeof(string), "nobody", false));
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Customer: {Customer}") { Name = "CustomerText" });
            var form = new StiForm(report) { Name = "Form1" };
            form.LoadFormEvent.Script = "Customer = \"Acme Ltd\"; Form1.Visible = false;";
            report.Pages.Add(form);

            var loaded = new StiReport();
            using (var stream = new System.IO.MemoryStream())
            {
                report.Save(stream);
                loaded.Load(stream.ToArray());
            }
            loaded.Compile();
            loaded.Render(false);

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
        public void TableEditingInsertsAndRemovesColumnsAndRowsOfCells()
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("Pen", 2m);
            var report = ReportWith(table, out var page);

            var grid = new StiTable(new RectangleD(0, 0, 200, 40)) { Name = "Table1", ColumnCount = 2, RowCount = 2, HeaderRowsCount = 1, DataSourceName = "Items" };
            grid.CreateCell();
            page.Components.Add(grid);
            var texts = new[] { "Name", "Amount", "{Items.Name}", "{Items.Amount}" };
            for (var index = 0; index < texts.Length; index++)
                ((StiTableCell)grid.Components[index]).Text = new StiExpression(texts[index]);

            grid.InsertColumnToLeft(1);
            Assert.Equal(3, grid.ColumnCount);
            Assert.Equal(300, grid.Width);
            Assert.Equal(new[] { 0d, 100d, 200d }, grid.Components.Cast<StiComponent>().Take(3).Select(c => c.Left).ToArray());
            Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, grid.Components.Cast<IStiTableCell>().Select(c => c.Column).ToArray());
            ((StiTableCell)grid.Components[1]).Text = new StiExpression("Mid");
            ((StiTableCell)grid.Components[4]).Text = new StiExpression("x");

            grid.InsertRowAbove(1);
            Assert.Equal(3, grid.RowCount);
            Assert.Equal(new[] { 0d, 20d, 40d }, grid.Components.Cast<StiComponent>().Where(c => c.Left == 0).Select(c => c.Top).ToArray());
            Assert.Equal(3, grid.DeleteRows(1, 1).Count);
            Assert.Equal(40, grid.Height);

            grid.DeleteColumns(0, 0);
            Assert.Equal(2, grid.ColumnCount);
            Assert.Equal(200, grid.Width);
            Assert.Equal(grid.Components.Count, grid.Components.Cast<StiComponent>().Select(c => c.Name).Distinct().Count());

            var loaded = SavedAndLoaded(report, table, false);
            var lines = loaded.RenderedPages[0].Components.Cast<StiContainer>()
                .Select(b => string.Join("|", b.Components.Cast<StiText>().OrderBy(c => c.Left).Select(c => c.Text.Value))).ToList();
            Assert.Equal(new[] { "Mid|Amount", "x|2" }, lines);
        }

        /// <summary>
        /// A new table has its 5 × 5 cells; a changed ColumnCount or RowCount adds or removes cells, which stay row
        /// after row and share the table's size; a saved table loads its cells once and prints them.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TableCountsMakeItsCellsRowAfterRow(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Pen");
            var report = ReportWith(table, out var page);

            var grid = new StiTable { Name = "Table1", DataSourceName = "Items" };
            Assert.Equal(25, grid.Components.Count);
            page.Components.Add(grid);
            grid.ClientRectangle = new RectangleD(0, 0, 300, 100);
            grid.CreateCell();

            grid.ColumnCount = 3;
            grid.RowCount = 6;
            Assert.Equal(18, grid.Components.Count);
            Assert.Equal(new[] { 0d, 100d, 200d }, grid.Components.Cast<StiComponent>().Take(3).Select(c => c.Left).ToArray());
            Assert.Equal(new[] { 0, 1, 2 }, grid.Components.Cast<IStiTableCell>().Skip(15).Select(c => c.Column).ToArray());
            Assert.Equal(new[] { 300d, 100d }, new[] { grid.Width, grid.Height });
            grid.ColumnCount = 2;
            grid.RowCount = 1;
            Assert.Equal(new[] { 0d, 150d }, grid.Components.Cast<StiComponent>().Select(c => c.Left).ToArray());
            ((StiTableCell)grid.Components[1]).Text = new StiExpression("{Items.Name}");

            var loaded = SavedAndLoaded(report, table, json);
            Assert.Equal(2, ((StiTable)loaded.GetComponentByName("Table1")).Components.Count);
            Assert.Equal("Pen", loaded.RenderedPages[0].Components.Cast<StiContainer>().Single().Components.Cast<StiText>().Last().Text.Value);
        }

        /// <summary>
        /// A table of contents prints a line a bookmarked text: the text and the page it was printed on.
        /// </summary>
        [Fact]
        public void TableOfContentsListsTheBookmarksWithTheirPages()
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            foreach (var name in new[] { "Apple", "Pear", "Plum" }) table.Rows.Add(name);
            var report = ReportWith(table, out var page);
            page.PageHeight = 1000;
            page.Margins = new StiMargins(0, 0, 0, 0);

            page.Components.Add(new StiTableOfContents(new RectangleD(0, 0, 400, 100)) { Name = "Contents" });
            var dataBand = new StiDataBand(new RectangleD(0, 0, 400, 450)) { DataSourceName = "Items" };
            dataBand.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "{Items.Name}") { Bookmark = new StiBookmarkExpression("{Items.Name}") });
            page.Components.Add(dataBand);
            report.Render();

            var lines = report.RenderedPages[0].Components.Cast<StiContainer>().Take(3)
                .Select(line => string.Join("|", line.Components.Cast<StiText>().Select(t => t.Text.Value.TrimEnd('.', ' '))));
            Assert.Equal(new[] { "1|Apple", "1|Pear", "2|Plum" }, lines);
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

        /// <summary>
        /// The icon set of an icon set condition gives as many icons as its name counts (the designers' conditions editors
        /// split 0..100 by that count), each a real icon; the full set offers every icon.
        /// </summary>
        [Fact]
        public void IconSetsGiveTheIconsTheirNamesCount()
        {
            foreach (StiIconSet set in System.Enum.GetValues(typeof(StiIconSet)))
            {
                var icons = StiIconSetHelper.GetIconSet(set);
                if (set == StiIconSet.None || set == StiIconSet.Full) continue;

                Assert.Equal(set.ToString().Last() - '0', icons.Length);
                Assert.DoesNotContain(StiIcon.None, icons);
                Assert.Equal(icons.Length, icons.Distinct().Count());
            }
            Assert.Equal(System.Enum.GetValues(typeof(StiIcon)).Length, StiIconSetHelper.GetIconSet(StiIconSet.Full).Length);
            Assert.Equal(new[] { StiIcon.ArrowUpGreen, StiIcon.ArrowRightYellow, StiIcon.ArrowDownRed }, StiIconSetHelper.GetIconSet(StiIconSet.ArrowsColored3));
        }

        [Fact]
        public void IntelligentMailBarCodePaintsTheBarsOfTheSpecification()
        {
            var table = new DataTable("Items");
            table.Columns.Add("Routing", typeof(string));
            table.Rows.Add("01234567891");
            var report = ReportWith(table, out var page);

            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 60)) { Name = "Title" };
            band.Components.Add(new StiBarCode(new RectangleD(0, 0, 650, 50))
            {
                Name = "Mail", BarCodeType = new StiIntelligentMail4StateBarCodeType(), AutoScale = true, ShowLabelText = false,
                ShowQuietZones = false, Code = new StiBarCodeExpression("01234567094987654321{Items.Routing}")
            });
            page.Components.Add(band);

            var barCode = Rendered(SavedAndLoaded(report, table, true)).OfType<StiBarCode>().Single();

            // The bars as painted: each run of dark columns is a bar, full (F), ascender (A), descender (D) or tracker (T)
            // by whether it reaches the top and the bottom of the tallest bars.
            var zoom = 2f;
            var bars = new List<int[]>();
            using (var image = (Bitmap)barCode.GetImage(ref zoom, StiExportFormat.ImagePng))
            {
                for (var x = 0; x < image.Width; x++)
                {
                    int top = -1, bottom = -1;
                    for (var y = 0; y < image.Height; y++)
                    {
                        var pixel = image.GetPixel(x, y);
                        if (pixel.A < 128 || pixel.GetBrightness() > 0.5f) continue;
                        if (top < 0) top = y;
                        bottom = y;
                    }
                    if (top < 0) continue;
                    if (bars.Count > 0 && bars[bars.Count - 1][2] == x - 1)
                        bars[bars.Count - 1][2] = x;
                    else
                        bars.Add(new[] { top, bottom, x });
                }
            }
            int highest = bars.Min(b => b[0]), lowest = bars.Max(b => b[1]);
            var states = string.Concat(bars.Select(b => b[0] <= highest + 1 ? (b[1] >= lowest - 1 ? "F" : "A") : b[1] >= lowest - 1 ? "D" : "T"));

            // USPS-B-3200, appendix C: tracking code 01234567094987654321, routing code 01234567891.
            Assert.Equal("AADTFFDFTDADTAADAATFDTDDAAADDTDTTDAFADADDDTFFFDDTTTADFAAADFTDAADA", states);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ElectronicSignatureSavesLoadsAndPaintsItsLineIconAndName(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("x");
            var report = ReportWith(table, out var page);

            byte[] drawn;
            using (var strokes = new Bitmap(20, 10))
            using (var stream = new System.IO.MemoryStream())
            {
                strokes.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                drawn = stream.ToArray();
            }
            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            var signature = new StiElectronicSignature(new RectangleD(0, 0, 400, 90)) { Name = "Sign" };
            signature.Type.FullName = "John Smith";
            signature.Type.Style = Stimulsoft.Base.SignatureFonts.StiSignatureStyle.Heroic;
            signature.Description.Text = "Manager";
            signature.Draw.Image = drawn;
            band.Components.Add(signature);
            page.Components.Add(band);

            var loaded = Rendered(SavedAndLoaded(report, table, json)).OfType<StiElectronicSignature>().Single();
            Assert.Equal(StiSignatureMode.Type, loaded.Mode);
            Assert.Equal("John Smith", loaded.Type.FullName);
            Assert.Equal(Stimulsoft.Base.SignatureFonts.StiSignatureStyle.Heroic, loaded.Type.Style);
            Assert.Equal("Manager", loaded.Description.Text);
            Assert.Equal(drawn, loaded.Draw.Image);

            using (var bmp = new Bitmap(400, 90))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    loaded.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                }
                var rect = loaded.GetPaintRectangle();
                int x0 = (int)rect.X, y0 = (int)rect.Y;

                // The icon (40 square standing on the line at two thirds of the height), the line, and the name right of the icon.
                Assert.Equal(loaded.Icon.Background.ToArgb(), bmp.GetPixel(x0 + 14, y0 + 58).ToArgb());
                Assert.True(bmp.GetPixel(x0 + 200, y0 + 60).GetBrightness() < 0.6f, "the line is not drawn");
                var dark = 0;
                for (var x = x0 + 62; x < x0 + 380; x++)
                    for (var y = y0 + 5; y < y0 + 58; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                Assert.True(dark > 50, "the full name is not drawn");
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PdfDigitalSignaturesAreKeptAndPaintTheirPlaceholderAndImage(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("x");
            var report = ReportWith(table, out var page);

            byte[] picture;
            using (var black = new Bitmap(10, 10))
            using (var stream = new System.IO.MemoryStream())
            {
                using (var g = Graphics.FromImage(black)) g.Clear(Color.Black);
                black.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                picture = stream.ToArray();
            }
            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            band.Components.Add(new StiPdfDigitalSignature(new RectangleD(0, 0, 300, 90)) { Name = "Field", Placeholder = "Sign here" });
            band.Components.Add(new StiPdfDigitalSignatureElement(new RectangleD(350, 0, 90, 90))
            {
                Name = "Look", Appearance = StiPdfDigitalSignatureAppearanceType.Image, SignatureImageBytes = picture
            });
            page.Components.Add(band);

            var rendered = Rendered(SavedAndLoaded(report, table, json));
            var field = rendered.OfType<StiPdfDigitalSignature>().Single();
            var look = rendered.OfType<StiPdfDigitalSignatureElement>().Single();
            Assert.Equal("Sign here", field.Placeholder);
            Assert.Equal(StiPdfDigitalSignatureAppearanceType.Image, look.Appearance);
            Assert.Equal(picture, look.SignatureImageBytes);

            using (var bmp = new Bitmap(700, 100))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    field.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                    look.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                }
                var rect = field.GetPaintRectangle();
                var red = 0;
                for (var x = (int)rect.X; x < (int)rect.Right; x++)
                    for (var y = (int)rect.Y; y < (int)rect.Bottom; y++)
                    {
                        var c = bmp.GetPixel(x, y);
                        if (c.R > 150 && c.G < 100 && c.B < 100) red++;
                    }
                Assert.True(red > 20, "the placeholder is not drawn");

                // The image is fitted into the element's square.
                var area = look.GetPaintRectangle();
                Assert.True(bmp.GetPixel((int)(area.X + area.Width / 2), (int)(area.Y + area.Height / 2)).GetBrightness() < 0.1f);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MathFormulaTakesItsExpressionValuesAndPaintsAFractionOverTwoLines(bool json)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("x");
            var report = ReportWith(table, out var page);
            report.Dictionary.Variables.Add(new StiVariable("", "N", "N", typeof(int), "5", false));

            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            band.Components.Add(new StiMathFormula(new RectangleD(0, 0, 300, 90)) { Name = "Fraction", LaTexExpression = @"\frac{a}{b}={N}" });
            band.Components.Add(new StiMathFormula(new RectangleD(350, 0, 300, 90)) { Name = "Line", LaTexExpression = "ab" });
            page.Components.Add(band);

            var rendered = Rendered(SavedAndLoaded(report, table, json)).OfType<StiMathFormula>().ToList();
            var fraction = rendered.Single(f => f.Name == "Fraction");
            var line = rendered.Single(f => f.Name == "Line");
            Assert.Equal(@"\frac{a}{b}={5}", fraction.Value);

            using (var bmp = new Bitmap(700, 100))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    fraction.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                    line.Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));
                }

                // The rows with ink: the fraction stands over two lines with its bar between, the plain text on one.
                int InkHeight(RectangleD rect)
                {
                    var rows = Enumerable.Range((int)rect.Top + 2, (int)rect.Height - 4)
                        .Where(y => Enumerable.Range((int)rect.Left + 2, (int)rect.Width - 4).Any(x => bmp.GetPixel(x, y).GetBrightness() < 0.5f)).ToList();
                    return rows.Count == 0 ? 0 : rows.Max() - rows.Min() + 1;
                }
                var lineHeight = InkHeight(line.GetPaintRectangle());
                Assert.True(lineHeight > 5, "the formula is not painted");
                Assert.True(InkHeight(fraction.GetPaintRectangle()) > lineHeight * 1.8, "the fraction is not set over two lines");
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CrossTabDataSourceGivesTheRowsOfTheRenderedCrossTab(bool json)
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
            crossTab.Components.Add(new StiCrossRow { Name = "Region", Value = new StiExpression("{Sales.Region}"), TotalGuid = rowTotal.Guid = "r1" });
            crossTab.Components.Add(new StiCrossColumn { Name = "Product", Value = new StiExpression("{Sales.Product}"), TotalGuid = colTotal.Guid = "c1" });
            crossTab.Components.Add(new StiCrossSummary { Name = "Sum", Value = new StiExpression("{Sales.Amount}") });
            crossTab.Components.Add(rowTotal);
            crossTab.Components.Add(colTotal);
            var title = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            title.Components.Add(crossTab);
            page.Components.Add(title);

            // The data source over the cross-tab, its columns built from the cross-tab as the designer does.
            var crossSource = new StiCrossTabDataSource("CrossTab1", "Cross");
            report.Dictionary.DataSources.Add(crossSource);
            report.Dictionary.Connect();
            crossSource.BuildColumnsForDictionaryPanel(crossTab);
            Assert.Equal(new[] { "Region", "A", "B", "Total" }, crossSource.Columns.Cast<StiDataColumn>().Select(c => c.Name));

            var band = new StiDataBand(new RectangleD(0, 100, 700, 20)) { Name = "Rows", DataSourceName = "Cross" };
            band.Components.Add(new StiText(new RectangleD(0, 0, 300, 20)) { Name = "Line", Text = new StiExpression("{Cross.Region}:{Cross.A}:{Cross.Total}") });
            page.Components.Add(band);

            var lines = Rendered(SavedAndLoaded(report, table, json)).OfType<StiText>().Where(t => t.Name == "Line").Select(t => t.Text.Value);
            Assert.Equal(new[] { "East:10:30", "West:35:35", "Total:45:65" }, lines);
        }
    }
}
