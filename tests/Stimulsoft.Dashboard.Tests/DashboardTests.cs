using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using System.IO;
using System.Linq;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Engine;
using UglyToad.PdfPig;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// A report with a dashboard page holding a table element over the "Sales" data: a dimension
        /// column (the region) and a measure column (the sum of the amounts).
        /// </summary>
        private static StiReport SalesDashboard(out StiDashboard dashboard, out StiTableElement table)
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);
            sales.Rows.Add("North", 15m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();

            dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);

            table = new StiTableElement
            {
                Name = "Table1",
                Left = 40,
                Top = 40,
                Width = 480,
                Height = 240
            };
            table.Columns.Add(new StiDimensionColumn("Sales.Region", "Region"));
            table.Columns.Add(new StiMeasureColumn("Sum(Sales.Amount)", "Total"));
            dashboard.Components.Add(table);

            return report;
        }

        /// <summary>
        /// A table's data transformation, as its editor keeps it (the table's columns named by their labels), filters and
        /// sorts the rows of the table's data.
        /// </summary>
        [Fact]
        public void ATablesDataTransformationFiltersAndSortsItsRows()
        {
            SalesDashboard(out _, out var table);
            table.TransformFilters.Add(new StiDataFilterRule { Path = "Total", Condition = StiDataFilterCondition.GreaterThan, Value = "20" });
            table.TransformSorts.Add(new StiDataSortRule("Total", StiDataSortDirection.Descending));
            Assert.Equal(new object[] { "South", "North" }, StiElementDataCache.Create(table).Rows.Select(r => r[0]));

            table.TransformFilters[0].Value = "26";
            Assert.Equal(new object[] { "South" }, StiElementDataCache.Create(table).Rows.Select(r => r[0]));
        }

        /// <summary>
        /// A table's data is made of its own columns (the viewer finds each column's values by its column), also where a copy
        /// of it under the same key (a rendered page's) asked for its data first.
        /// </summary>
        /// <summary>
        /// A new table's data is made of its own columns also where an old table with the same data is gone and the new
        /// one took its hash code (Mono gives a new object the address, and so the hash, of a collected one).
        /// </summary>
        [Fact]
        public void ANewTablesDataIsMadeOfItsOwnColumnsAfterAnOldTableIsGone()
        {
            for (var i = 0; i < 20; i++)
            {
                SalesDashboard(out _, out var table);
                Assert.Same(table.Columns[0], StiElementDataCache.GetOrCreate(table).Meters[0]);
                System.GC.Collect();
            }
        }

        [Fact]
        public void ATablesDataIsMadeOfItsOwnColumnsAfterItsCopysData()
        {
            SalesDashboard(out var dashboard, out var table);
            table.GetKey();
            var copy = (StiTableElement)((StiDashboard)dashboard.Clone(true, true)).Components[0];

            Assert.Same(copy.Columns[0], StiElementDataCache.GetOrCreate(copy).Meters[0]);
            Assert.Same(table.Columns[0], StiElementDataCache.GetOrCreate(table).Meters[0]);
        }

        [Fact]
        public void TableElementDataIsGroupedAndTheDashboardExportsToPdfAndImage()
        {
            var report = SalesDashboard(out var dashboard, out var table);

            var data = StiElementDataCache.GetOrCreate(table);
            Assert.Equal(2, data.Rows.Count);
            Assert.Equal(25m, data.Rows.Single(r => (string)r[0] == "North")[1]);

            var pdfFile = Path.GetTempFileName();
            var pngFile = Path.GetTempFileName();
            try
            {
                Assert.True(StiDashboardExportTools.ExportToFile(dashboard, pdfFile, new StiPdfDashboardExportSettings(), true));
                using (var pdf = PdfDocument.Open(pdfFile))
                {
                    var text = string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
                    Assert.Contains("Region", text);
                    Assert.Contains("North", text);
                    Assert.Contains("30", text);
                }

                Assert.True(StiDashboardExportTools.ExportToFile(dashboard, pngFile, new StiImageDashboardExportSettings(), true));
                using (var image = System.Drawing.Image.FromFile(pngFile))
                    Assert.True(image.Width > 0);
            }
            finally
            {
                File.Delete(pdfFile);
                File.Delete(pngFile);
            }
        }

        /// <summary>
        /// The PDF that its export window scales to the paper (A4, landscape) is on that paper, turned, with the dashboard's
        /// elements scaled to fit it.
        /// </summary>
        [Fact]
        public void PdfScaledToThePaperIsOnThePaperTurnedByItsOrientation()
        {
            SalesDashboard(out var dashboard, out var table);
            dashboard.Width = dashboard.Height = 2000;
            StiOptions.Print.CustomPaperSizes = new System.Drawing.Printing.PrinterSettings.PaperSizeCollection(new[]
                { new System.Drawing.Printing.PaperSize("A4", 827, 1169) { RawKind = (int)System.Drawing.Printing.PaperKind.A4 } });
            try
            {
                var report = StiDashboardExportTools.ExportToReport(dashboard, new StiPdfDashboardExportSettings
                {
                    PaperSize = System.Drawing.Printing.PaperKind.A4,
                    Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape,
                    ScaleMode = StiDashboardScaleMode.PaperSize
                });
                var page = report.RenderedPages[0];
                Assert.Equal(new[] { 1169d, 827d }, new[] { page.PageWidth, page.PageHeight });
                var background = page.GetComponentsList().Single(c => c.Name == "Table1_Background");
                Assert.Equal(table.ClientRectangle.Multiply(827 / 2000d), background.ClientRectangle);
            }
            finally
            {
                StiOptions.Print.CustomPaperSizes = null;
            }
        }

        /// <summary>
        /// A dashboard saved to its .mrt and loaded again reads its data from the XML database the file names (as the
        /// report's own render does): its table exports the rows.
        /// </summary>
        [Fact]
        public void ADashboardLoadedFromItsFileExportsTheRowsOfItsDatabase()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                var shop = new DataSet("Shop");
                var sales = shop.Tables.Add("Sales");
                sales.Columns.Add("Region", typeof(string));
                sales.Columns.Add("Amount", typeof(decimal));
                sales.Rows.Add("North", 10m);
                sales.Rows.Add("South", 30m);
                string xsd = Path.Combine(dir, "shop.xsd"), xml = Path.Combine(dir, "shop.xml"), mrt = Path.Combine(dir, "shop.mrt");
                shop.WriteXmlSchema(xsd);
                shop.WriteXml(xml);

                var report = new StiReport();
                report.Dictionary.Databases.Add(new Stimulsoft.Report.Dictionary.StiXmlDatabase("Shop", xsd, xml));
                report.RegData("Shop", shop);
                report.Dictionary.Synchronize();
                var dashboard = new StiDashboard { Name = "Dashboard1" };
                report.Pages.Add(dashboard);
                var table = new StiTableElement { Name = "Table1", Width = 240, Height = 160 };
                table.Columns.Add(new StiDimensionColumn("Sales.Region", "Region"));
                table.Columns.Add(new StiMeasureColumn("Sum(Sales.Amount)", "Total"));
                dashboard.Components.Add(table);
                report.Save(mrt);

                var loaded = new StiReport();
                loaded.Load(mrt);
                StiElementDataCache.CleanCache();
                var pdf = Path.Combine(dir, "shop.pdf");
                Assert.True(StiDashboardExportTools.ExportToFile(loaded.Pages.OfType<StiDashboard>().Single(), pdf, new StiPdfDashboardExportSettings(), true));
                using (var document = PdfDocument.Open(pdf))
                {
                    var text = string.Join(" ", document.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
                    Assert.Contains("North", text);
                    Assert.Contains("30", text);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The meters that a list box holds alone (its key, saved as a reference) are kept in its .mrt and in the code of
        /// its compiled report.
        /// </summary>
        [Fact]
        public void AListBoxKeepsItsKeyInItsFileAndItsCompiledReport()
        {
            var report = SalesDashboard(out var dashboard, out _);
            var listBox = new Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement { Name = "ListBox1", Width = 6, Height = 4 };
            listBox.KeyMeter = new Stimulsoft.Dashboard.Components.ListBox.StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);

            var loaded = new StiReport();
            loaded.Load(report.SaveToByteArray());
            Assert.Equal("Sales.Region", ((Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement)loaded.GetComponentByName("ListBox1")).KeyMeter?.Expression);

            report.Compile();
            Assert.Equal("Sales.Region", ((Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement)report.CompiledReport.GetComponentByName("ListBox1")).KeyMeter?.Expression);
        }

        [Fact]
        public void CalculatedMeasureAndDimensionAreEvaluatedOverTheGroups()
        {
            SalesDashboard(out _, out var table);
            table.Columns[0].Expression = "Sales.Region + '!'";
            table.Columns[1].Expression = "Sum(Sales.Amount * 2) / Count(Sales.Amount)";

            var data = StiElementDataCache.GetOrCreate(table);
            Assert.Equal(2, data.Rows.Count);
            Assert.Equal(25m, Convert.ToDecimal(data.Rows.Single(r => (string)r[0] == "North!")[1]));
            Assert.Equal(60m, Convert.ToDecimal(data.Rows.Single(r => (string)r[0] == "South!")[1]));
        }

        [Fact]
        public void ComboBoxSelectionFiltersTheTableOfItsDashboard()
        {
            SalesDashboard(out var dashboard, out var table);
            var comboBox = new Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement { Name = "ComboBox1" };
            comboBox.KeyMeter = new Stimulsoft.Dashboard.Components.ComboBox.StiKeyComboBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(comboBox);

            // The combo box lists the regions of the data.
            var items = Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxHelper.FetchItems(comboBox, StiElementDataCache.GetOrCreate(comboBox), false);
            Assert.Equal(new[] { "North", "South" }, items.Select(i => i.ToString()));

            // The user picks "South": the combo box sets its filter, and the table shows only that region.
            comboBox.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(items[1].Value, "Sales.Region", comboBox).ToList();
            var data = StiElementDataCache.GetOrCreate(table);
            Assert.Equal("South", Assert.Single(data.Rows)[0]);
            Assert.Equal(30m, data.Rows[0][1]);

            // The combo box exported alone writes the value it filters by.
            var report = StiDashboardExportTools.ExportToReport(comboBox, new StiPdfDashboardExportSettings());
            var texts = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>()
                .SelectMany(p => p.GetComponentsList()).OfType<Stimulsoft.Report.Components.StiText>().Select(t => t.Text?.ToString());
            Assert.Contains("South", texts);
        }

        /// <summary>
        /// Two values picked in a list box (a rule of its column each) leave the table the rows of both; a table over other
        /// data keeps its rows, as the list box's rules name no column of its data.
        /// </summary>
        [Fact]
        public void TwoPickedValuesFilterTheTableToBothAndATableOverOtherDataKeepsItsRows()
        {
            var report = SalesDashboard(out var dashboard, out var table);
            var goals = new DataTable("Goals");
            goals.Columns.Add("Region", typeof(string));
            goals.Rows.Add("East");
            report.RegData("Goals", goals);
            report.Dictionary.Synchronize();
            var other = new StiTableElement { Name = "Table2" };
            other.Columns.Add(new StiDimensionColumn("Goals.Region", "Region"));
            dashboard.Components.Add(other);
            var listBox = new Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement { Name = "ListBox1" };
            listBox.KeyMeter = new Stimulsoft.Dashboard.Components.ListBox.StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);

            listBox.UserFilters = new[] { "North", "South" }.Select(v => StiDataFilterCreator.CreateEqualBasedOnValue(v, "Sales.Region", listBox)).ToList();
            Assert.Equal(new object[] { "North", "South" }, StiElementDataCache.GetOrCreate(table).Rows.Select(r => r[0]));
            Assert.Equal("East", Assert.Single(StiElementDataCache.GetOrCreate(other).Rows)[0]);
        }

        /// <summary>
        /// A combo box that sets no color of its own (Transparent) is exported in the text color of its style.
        /// </summary>
        [Fact]
        public void ComboBoxExportWritesItsValueInTheColorOfItsStyle()
        {
            SalesDashboard(out var dashboard, out _);
            var comboBox = new Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement { Name = "ComboBox1" };
            comboBox.KeyMeter = new Stimulsoft.Dashboard.Components.ComboBox.StiKeyComboBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(comboBox);

            var report = StiDashboardExportTools.ExportToReport(comboBox, new StiPdfDashboardExportSettings());
            var text = report.RenderedPages[0].GetComponentsList().OfType<Stimulsoft.Report.Components.StiText>().Single(t => t.Name == "ComboBox1_Content");
            Assert.Equal(255, ((StiSolidBrush)text.TextBrush).Color.A);
        }

        [Fact]
        public void ListBoxExportWritesItsItemsOverThePagesItNeeds()
        {
            SalesDashboard(out var dashboard, out _);
            var listBox = new Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement { Name = "ListBox1", Width = 6, Height = 1 };
            listBox.KeyMeter = new Stimulsoft.Dashboard.Components.ListBox.StiKeyListBoxMeter("Sales.Region", "Region");
            listBox.SelectionMode = Stimulsoft.Report.Dashboard.StiItemSelectionMode.Multiple;
            dashboard.Components.Add(listBox);
            listBox.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue("South", "Sales.Region", listBox).ToList();

            // Each region of the data is written as an item; the items that the short element cannot hold go on to the next page.
            var report = StiDashboardExportTools.ExportToReport(listBox, new StiPdfDashboardExportSettings());
            Assert.True(report.RenderedPages.Count > 1);
            var components = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>().SelectMany(p => p.GetComponentsList()).ToList();
            var texts = components.OfType<Stimulsoft.Report.Components.StiText>().Select(t => t.Text?.ToString()).ToList();
            Assert.Contains("North", texts);
            Assert.Contains("South", texts);
        }

        [Fact]
        public void WebContentExportCarriesItsAddressIntoTheReport()
        {
            SalesDashboard(out var dashboard, out _);
            var web = new Stimulsoft.Dashboard.Components.WebContent.DorlaRelContentElement { Name = "Web1", Width = 6, Height = 4, URL = "https://example.com/" };
            dashboard.Components.Add(web);

            var report = StiDashboardExportTools.ExportToReport(web, new StiPdfDashboardExportSettings());
            var content = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>().SelectMany(p => p.GetComponentsList())
                .OfType<Stimulsoft.Report.Components.DorlaRelContent>().Single();
            Assert.Equal("https://example.com/", content.URL);
        }

        [Fact]
        public void PanelExportDrawsThePanelInItsBackColor()
        {
            SalesDashboard(out var dashboard, out _);
            var panel = new Stimulsoft.Dashboard.Components.Panel.StiPanelElement { Name = "Panel1", Width = 6, Height = 4, BackColor = Color.LightYellow };
            dashboard.Components.Add(panel);

            var report = StiDashboardExportTools.ExportToReport(panel, new StiPdfDashboardExportSettings());
            var container = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>().SelectMany(p => p.GetComponentsList())
                .OfType<Stimulsoft.Report.Components.StiContainer>().Single(c => c.Name == "Panel1_Content");
            Assert.Equal(Color.LightYellow.ToArgb(), ((StiSolidBrush)container.Brush).Color.ToArgb());
        }

        [Fact]
        public void RegionMapExportsAsAMapInTheStyleOfTheElement()
        {
            SalesDashboard(out var dashboard, out _);
            var regionMap = new Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement { Name = "Map1", Width = 6, Height = 4, MapIdent = "USA", Style = StiElementStyleIdent.Dark,
                DataFrom = Stimulsoft.Report.Maps.StiMapSource.DataColumns, KeyMeter = new Stimulsoft.Dashboard.Components.RegionMap.StiKeyMapMeter("Sales.Region", "Region"),
                ValueMeter = new Stimulsoft.Dashboard.Components.RegionMap.StiValueMapMeter("Sum(Sales.Amount)", "Amount") };
            dashboard.Components.Add(regionMap);

            // The map reads the element's data and takes the map style that stands for the element's Dark style.
            var report = StiDashboardExportTools.ExportToReport(regionMap, new StiPdfDashboardExportSettings());
            var map = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>().SelectMany(p => p.GetComponentsList())
                .OfType<Stimulsoft.Report.Maps.StiMap>().Single();
            Assert.Equal("USA", map.MapIdent);
            Assert.Equal(Stimulsoft.Report.Maps.StiMapStyleIdent.Style27, map.MapStyle);
            Assert.Equal(2, map.DataTable.Rows.Count);
        }

        [Fact]
        public void DateDimensionsRowCountsAndMediansFollowTheDataFunctions()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Date", typeof(DateTime));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add(new DateTime(2023, 3, 5), 10m);
            orders.Rows.Add(new DateTime(2023, 11, 20), 40m);
            orders.Rows.Add(new DateTime(2024, 1, 2), 7m);
            orders.Rows.Add(new DateTime(2023, 6, 1), 20m);
            orders.Rows.Add(new DateTime(2023, 6, 9), 30m);
            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            var data = Stimulsoft.Data.Engine.StiDataCreator.Create(report.Dictionary, new System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter>
            {
                new StiDimensionColumn("Year(Orders.Date)", "Year"),
                new StiMeasureColumn("Count()", "Rows"),
                new StiMeasureColumn("Median(Orders.Amount)", "Median")
            });

            // 2023 has four orders (median of 10, 20, 30, 40 is 25), 2024 one.
            Assert.Equal(new object[] { 2023, 4, 25m }, data.Rows[0]);
            Assert.Equal(new object[] { 2024, 1, 7m }, data.Rows[1]);

            // A month dimension rounds each date to the first day of its month.
            var months = Stimulsoft.Data.Engine.StiDataCreator.Create(report.Dictionary, new System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter>
            {
                new StiDimensionColumn("MonthYear(Orders.Date)", "Month"),
                new StiMeasureColumn("Sum(Orders.Amount)", "Total")
            });
            Assert.Equal(50m, months.Rows.Single(r => (DateTime)r[0] == new DateTime(2023, 6, 1))[1]);

            // A data source that the dictionary lacks is reported by name.
            var error = Assert.Throws<StiDataException>(() => Stimulsoft.Data.Engine.StiDataCreator.Create(report.Dictionary,
                new System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter> { new StiMeasureColumn("Sum(Invoices.Amount)", "Total") }));
            Assert.Contains("Invoices", error.Message);
        }

        [Fact]
        public void MeterExpressionErrorsNameTheSyntaxAndTheUnknownColumn()
        {
            var report = SalesDashboard(out _, out var table);
            var dictionary = (IStiAppDictionary)report.Dictionary;

            Assert.Null(Stimulsoft.Report.Dashboard.Helpers.StiElementExpressionValidator.GetMeterError(table.Columns[1], dictionary));

            table.Columns[1].Expression = "Sum(Sales.Amount +)";
            Assert.NotNull(Stimulsoft.Report.Dashboard.Helpers.StiElementExpressionValidator.GetMeterError(table.Columns[1], dictionary));

            table.Columns[1].Expression = "Sum(Sales.Price)";
            Assert.Contains("Sales.Price", Stimulsoft.Report.Dashboard.Helpers.StiElementExpressionValidator.GetMeterError(table.Columns[1], dictionary));
        }

        [Fact]
        public void TableHeaderRightClickHandlerGetsTheStoredPoint()
        {
            // A handler of the header's right click reads the point stored for the click; it is cleared afterwards.
            var table = new StiTableElement { Name = "Table1" };
            PointD? seen = null;
            StiTableElementClickEventHandler handler = (sender, e) => seen = Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.GetPointClick(table);
            Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.TableHeaderClickRight += handler;
            try
            {
                Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.SetPointClick(table, new PointD(10, 20));
                Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.InvokeTableHeaderClickRight(table, null, "c", new RectangleD(0, 0, 10, 10));
            }
            finally
            {
                Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.TableHeaderClickRight -= handler;
            }

            Assert.NotNull(seen);
            Assert.Null(Stimulsoft.Report.Dashboard.Helpers.StiTableElementClickRightHelper.GetPointClick(table));
        }

        [Fact]
        public void TableElementIsPaintedByItsPainterWithItsHeaderAndRows()
        {
            SalesDashboard(out var dashboard, out var table);
            dashboard.Zoom = 1;

            var painter = StiPainter.GetPainter(typeof(StiTableElement), StiGuiMode.Gdi);
            Assert.Equal("StiTableElementGdiPainter", painter?.GetType().Name);

            var rect = table.GetPaintRectangle();
            using (var bitmap = new Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = Graphics.FromImage(bitmap))
                    painter.Paint(table, new StiPaintEventArgs(g, RectangleD.Empty));

                // The text of the header and of the two rows is drawn in black inside the element.
                var dark = 0;
                for (var x = (int)rect.Left; x < (int)rect.Right; x++)
                    for (var y = (int)rect.Top; y < (int)rect.Bottom; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.3f) dark++;

                Assert.True(dark > 100, $"{dark} dark pixels");
            }
        }

        private static Bitmap PaintElement(Stimulsoft.Report.Components.StiComponent element, out RectangleD rect)
        {
            rect = element.GetPaintRectangle();
            var bitmap = new Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1);
            using (var g = Graphics.FromImage(bitmap))
                StiPainter.GetPainter(element.GetType(), StiGuiMode.Gdi).Paint(element, new StiPaintEventArgs(g, RectangleD.Empty));
            return bitmap;
        }

        [Fact]
        public void ShapeAndComboBoxAreDrawnByTheirPaintersWithTheirData()
        {
            SalesDashboard(out var dashboard, out _);
            dashboard.Zoom = 1;
            var shape = new Stimulsoft.Dashboard.Components.Shape.StiShapeElement
            {
                Name = "Shape1", Left = 40, Top = 320, Width = 40, Height = 24,
                Fill = new StiSolidBrush(Color.Red)
            };
            var comboBox = new Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement { Name = "ComboBox1", Left = 120, Top = 320, Width = 80, Height = 16 };
            comboBox.KeyMeter = new Stimulsoft.Dashboard.Components.ComboBox.StiKeyComboBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(shape);
            dashboard.Components.Add(comboBox);

            // The shape's atom fills the shape in its color.
            using (var bitmap = PaintElement(shape, out var rect))
            {
                var center = bitmap.GetPixel((int)rect.Left + (int)rect.Width / 2, (int)rect.Top + (int)rect.Height / 2);
                Assert.Equal(Color.Red.ToArgb(), center.ToArgb());
            }

            // The combo box and the tree view box write their first value of the data and their drop-down button in
            // dark ink.
            var treeViewBox = new Stimulsoft.Dashboard.Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", Left = 120, Top = 360, Width = 80, Height = 16 };
            treeViewBox.KeyMeters.Add(new Stimulsoft.Dashboard.Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            dashboard.Components.Add(treeViewBox);
            foreach (var control in new Stimulsoft.Report.Components.StiComponent[] { comboBox, treeViewBox })
                using (var bitmap = PaintElement(control, out var rect))
                {
                    var dark = 0;
                    for (var x = (int)rect.Left; x < (int)rect.Right; x++)
                        for (var y = (int)rect.Top; y < (int)rect.Bottom; y++)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.4f) dark++;
                    Assert.True(dark > 20, $"{control.Name}: {dark} dark pixels");
                }
        }

        [Fact]
        public void TextElementWritesTheValuesOfItsMeasures()
        {
            SalesDashboard(out var dashboard, out _);
            dashboard.Zoom = 1;
            var text = new Stimulsoft.Dashboard.Components.Text.StiTextElement
            {
                Name = "Text1", Left = 40, Top = 320, Width = 160, Height = 40,
                Text = "<b>Total:</b> {Total}"
            };
            text.Measures.Add(new Stimulsoft.Dashboard.Components.Text.StiTextMeasureMeter("Sum(Sales.Amount)", "Total"));
            dashboard.Components.Add(text);

            // Exported, the text holds the sum of the amounts in place of its block.
            var report = StiDashboardExportTools.ExportToReport(text, new StiPdfDashboardExportSettings());
            var texts = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>()
                .SelectMany(p => p.GetComponentsList()).OfType<Stimulsoft.Report.Components.StiText>().Select(t => t.Text?.ToString());
            Assert.Contains("Total: 55", texts);

            // Drawn by its painter, the text is written in dark ink.
            using (var bitmap = PaintElement(text, out var rect))
            {
                var dark = 0;
                for (var x = (int)rect.Left; x < (int)rect.Right; x++)
                    for (var y = (int)rect.Top; y < (int)rect.Bottom; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.4f) dark++;
                Assert.True(dark > 20, $"{dark} dark pixels");
            }
        }

        /// <summary>
        /// A text without measures whose block is an expression of the data ("{Sum(Sales.Amount)}") shows its value, under
        /// the filter that a list box of its dashboard sets.
        /// </summary>
        [Fact]
        public void TextElementWritesTheValuesOfItsExpressionsUnderTheDashboardFilters()
        {
            SalesDashboard(out var dashboard, out _);
            var text = new Stimulsoft.Dashboard.Components.Text.StiTextElement { Name = "Text1", Width = 160, Height = 40, Text = "Total {Sum(Sales.Amount)}" };
            var listBox = new Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement { Name = "ListBox1", Width = 160, Height = 80 };
            listBox.KeyMeter = new Stimulsoft.Dashboard.Components.ListBox.StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(text);
            dashboard.Components.Add(listBox);

            string Written() => StiDashboardExportTools.ExportToReport(text, new StiPdfDashboardExportSettings()).RenderedPages[0]
                .GetComponentsList().OfType<Stimulsoft.Report.Components.StiText>().Single(t => t.Name == "Text1_Content").Text?.ToString();
            Assert.Equal("Total 55", Written());

            listBox.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue("South", "Sales.Region", listBox).ToList();
            Assert.Equal("Total 30", Written());
        }

        [Fact]
        public void DashboardIsSavedInMrtAndLoadsAgain()
        {
            var report = SalesDashboard(out _, out _);

            var stream = new MemoryStream();
            report.Save(stream);
            stream.Position = 0;

            var loaded = new StiReport();
            loaded.Load(stream);

            var dashboard = loaded.Pages.OfType<StiDashboard>().Single();
            var table = dashboard.Components.OfType<StiTableElement>().Single();
            Assert.Equal(new[] { "Sales.Region", "Sum(Sales.Amount)" }, table.Columns.Select(c => c.Expression));
            Assert.Equal("Total", table.Columns[1].Label);
            Assert.Equal(480, table.Width);
        }

        [Fact]
        public void ElementTakingTheDashboardStyleGetsItsDarkColorsInTheViewer()
        {
            SalesDashboard(out var dashboard, out var table);
            table.Style = StiElementStyleIdent.Auto;
            dashboard.Style = StiElementStyleIdent.Dark;

            var dark = StiControlColorCollection.GetActionColors(table);
            Assert.True(dark.IsDarkMode);
            Assert.Equal(StiElementStyleIdent.Dark, dark.StyleIdent);
            Assert.True(dark.HotBackColor.GetBrightness() < 0.3f);

            table.Style = StiElementStyleIdent.Blue;
            var light = StiControlColorCollection.GetActionColors(table);
            Assert.False(light.IsDarkMode);
            Assert.True(light.HotBackColor.GetBrightness() > 0.7f);
        }

        /// <summary>The designer's property grid: it drops the editor of an element's property down and the user picks.</summary>
        private class PropertyGridHost : IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            public Action<Control> User { get; set; }

            public void DropDownControl(Control control) => User(control);
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        private static object EditInDesigner(object element, string propertyName, Action<Control> user)
        {
            var property = TypeDescriptor.GetProperties(element)[propertyName];
            var host = new PropertyGridHost { Instance = element, User = user };
            // The designer's grid shows the element (its editors find the designer's controls by name).
            using (new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid { SelectedObject = element })
            {
                var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
                var value = editor.EditValue(host, host, property.GetValue(element));
                property.SetValue(element, value);
                return value;
            }
        }

        private static void ClickItem(Control list, int index)
        {
            if (list is ListBox listBox) listBox.SelectedIndex = index;
            else ((StiListBox)list).SelectedIndex = index;
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TheDesignersEditorsOfElementPropertiesSetThePickedValues()
        {
            // A color: the swatch clicked in the palette of the color popup form.
            var shape = new StiShapeElement();
            EditInDesigner(shape, "Stroke", control =>
                control.Controls.OfType<StiSignatureColorSelectionControlUX>().Single().SelectedColor = Color.Red);
            Assert.Equal(Color.Red, shape.Stroke);
            // A color that names the base color editor (a constant line of a chart element), the same palette.
            var line = new Stimulsoft.Dashboard.Components.Chart.StiChartConstantLines();
            EditInDesigner(line, "LineColor", control =>
                control.Controls.OfType<StiSignatureColorSelectionControlUX>().Single().SelectedColor = Color.Red);
            Assert.Equal(Color.Red, line.LineColor);

            // Series colors: the first set under "Predefined", copied.
            var cards = new StiCardsElement();
            EditInDesigner(cards, "SeriesColors", list => ClickItem(list, 5));
            Assert.Equal(StiStyleColorCollection.StyleColors[0], cards.SeriesColors);
            Assert.NotSame(StiStyleColorCollection.StyleColors[0], cards.SeriesColors);

            // The page turn time of a table: "30 Seconds".
            var table = new StiTableElement();
            EditInDesigner(table, "PageTurnTime", list => ClickItem(list, 3));
            Assert.Equal(30, table.PageTurnTime);
        }

        /// <summary>
        /// The property grid finds the dashboards' expression editor for the expression of a table's column.
        /// </summary>
        [Fact]
        public void TheExpressionOfAColumnNamesTheDashboardsExpressionEditor()
        {
            var property = TypeDescriptor.GetProperties(new StiDimensionColumn())["Expression"];
            Assert.IsType<Stimulsoft.Report.Components.Design.StiDashboardExpressionEditor>(property.GetEditor(typeof(UITypeEditor)));
        }
    }
}
