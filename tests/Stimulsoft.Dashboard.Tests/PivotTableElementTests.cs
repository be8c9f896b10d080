using System.Data;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Painters.PivotTable;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class PivotTableElementTests
    {
        [Fact]
        public void PivotTableElementDrawsItsGroupsAndSummaries()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Year", typeof(int));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 2020, 10m);
            sales.Rows.Add("North", 2021, 15m);
            sales.Rows.Add("South", 2020, 30m);
            sales.Rows.Add("South", 2021, 20m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1", Zoom = 1 };
            report.Pages.Add(dashboard);
            var pivot = new StiPivotTableElement { Name = "Pivot1", Left = 0, Top = 0, Width = 8, Height = 4 };
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region"));
            pivot.Columns.Add(new StiPivotColumn("Sales.Year", "Year"));
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(pivot);

            StiElementDataCache.CleanCache();
            new StiPivotTableCreator().Create(pivot, StiElementDataCache.GetOrCreate(pivot));
            var container = (StiPivotTableContainer)StiPivotToContainerCache.Get(pivot);

            // The regions head the rows, the years the columns, the sums fill the cells between them.
            var texts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.SelectMany(
                StiPivotTableToCrossTabCache.Get(pivot).CrossTabInfo.Cross.Cells, c => c), c => c.Text));
            Assert.Contains("North", texts);
            Assert.Contains("2021", texts);
            Assert.Contains(texts, t => t != null && t.StartsWith("30"));

            using (var bitmap = new System.Drawing.Bitmap(600, 300))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    container.GridPaint(new System.Windows.Forms.PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, 600, 300)), false);
                }

                var drawn = 0;
                for (var x = 0; x < bitmap.Width; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.9f) drawn++;
                Assert.True(drawn > 200, $"{drawn} drawn pixels");

                // The sums are written in the body cells (white, their texts dark) inside the cells' margins.
                var written = 0;
                for (var x = 60; x < 146; x++)
                    for (var y = 52; y < 100; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) written++;
                Assert.True(written > 20, $"{written} text pixels");
            }
        }

        /// <summary>
        /// A pivot table with rows and a summary but no columns draws each row's sum and their total (the cross-tab's
        /// one column stands for all the data).
        /// </summary>
        [Fact]
        public void PivotTableWithRowsAndNoColumnsDrawsTheSumOfEachRow()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("North", 15m);
            sales.Rows.Add("South", 30m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var pivot = new StiPivotTableElement { Name = "Pivot1", Width = 8, Height = 4 };
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region") { ShowTotal = true });
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(pivot);

            StiElementDataCache.CleanCache();
            new StiPivotTableCreator().Create(pivot, StiElementDataCache.GetOrCreate(pivot));

            // Cells[column][row]: the regions and the total down the first column, their sums beside them.
            var cells = StiPivotTableToCrossTabCache.Get(pivot).CrossTabInfo.Cross.Cells;
            var rows = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, cells[0].Length),
                y => cells[0][y].Text + "=" + cells[cells.Length - 1][y].Text));
            Assert.Contains("North=25", rows);
            Assert.Contains("South=30", rows);
            Assert.Contains(rows, r => r.EndsWith("=55"));
        }

        /// <summary>
        /// A pivot table painted before it has fields (its cross-tab is made in a report of its own that shares the
        /// report's data sources) leaves the sources to the report's data: the fields given it afterwards show their sums.
        /// </summary>
        [Fact]
        public void APivotTablePaintedEmptyShowsTheSumsOfTheFieldsGivenItAfterwards()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var pivot = new StiPivotTableElement { Name = "Pivot1", Width = 8, Height = 4 };
            dashboard.Components.Add(pivot);

            StiElementDataCache.CleanCache();
            StiElementDataCache.GetOrCreatePivot(pivot, new StiPivotTableCreator());
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region"));
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            StiElementDataCache.GetOrCreatePivot(pivot, new StiPivotTableCreator());

            var texts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.SelectMany(
                StiPivotTableToCrossTabCache.Get(pivot).CrossTabInfo.Cross.Cells, c => c), c => c.Text));
            Assert.Contains("South", texts);
            Assert.Contains("30", texts);
        }

            /// <summary>
        /// The pivot table exported to PDF by the dashboard export writes its headers and sums (its tool renders the
        /// cross-tab that the pivot converts to).
        /// </summary>
        [Fact]
        public void PivotTableExportsItsGroupsAndSummariesToPdf()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Year", typeof(int));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 2020, 10m);
            sales.Rows.Add("North", 2021, 15m);
            sales.Rows.Add("South", 2020, 30m);
            sales.Rows.Add("South", 2021, 20m);

            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var pivot = new StiPivotTableElement { Name = "Pivot1", Width = 600, Height = 300 };
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region"));
            pivot.Columns.Add(new StiPivotColumn("Sales.Year", "Year"));
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(pivot);
            StiElementDataCache.CleanCache();

            var file = System.IO.Path.GetTempFileName();
            try
            {
                Assert.True(Export.StiDashboardExportTools.ExportToFile(pivot, file, new Export.Settings.StiPdfDashboardExportSettings(), true));
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(file))
                {
                    var words = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(
                        System.Linq.Enumerable.SelectMany(pdf.GetPages(), p => p.GetWords()), w => w.Text));
                    Assert.Contains("North", words);
                    Assert.Contains("South", words);
                    Assert.Contains("2021", words);
                    Assert.Contains(words, w => w.StartsWith("30"));
                }
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
