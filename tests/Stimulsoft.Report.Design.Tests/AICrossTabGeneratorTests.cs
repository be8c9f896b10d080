using System.Data;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.DraleBex.Helpers;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class AICrossTabGeneratorTests
    {
        /// <summary>
        /// The AI assistant's generator adds a row, a column and a summary of a data source to a cross-tab: they get their
        /// totals and titles and their places in the designer's grid (rows left of the summaries, columns above them), and
        /// the cross-tab renders its cells from the data.
        /// </summary>
        [Fact]
        public void GeneratorBuildsACrossTabThatRenders()
        {
            var table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Product", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("West", "A", 30m);
            table.Rows.Add("East", "B", 20m);
            table.Rows.Add("East", "A", 10m);
            table.Rows.Add("West", "A", 5m);
            var report = new StiReport();
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            report.RegData("Sales", table);
            report.Dictionary.Synchronize();

            var crossTab = new StiCrossTab(new RectangleD(10, 10, 400, 100)) { Name = "CrossTab1", DataSourceName = "Sales" };
            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            band.Components.Add(crossTab);
            report.Pages[0].Components.Add(band);

            var generator = new StiAICrossTabGenerator(crossTab);
            generator.AddRow("Region", "{Sales.Region}");
            generator.AddColumn("Product", "{Sales.Product}");
            generator.AddSummary("Amount", "{Sales.Amount}");

            var row = crossTab.Components.OfType<StiCrossRow>().Single();
            var column = crossTab.Components.OfType<StiCrossColumn>().Single();
            var sum = crossTab.Components.OfType<StiCrossSummary>().Single();
            Assert.Equal(new[] { "CrossTab1_Row1", "CrossTab1_Column1", "CrossTab1_Sum1" }, new[] { row.Name, column.Name, sum.Name });
            Assert.NotNull(row.Total);
            Assert.NotNull(column.Total);
            var titles = crossTab.Components.OfType<StiCrossTitle>().ToDictionary(t => t.TypeOfComponent, t => t.Text.Value);
            Assert.Equal("Sales", titles["LeftTitle"]);
            Assert.Equal("Product", titles["RightTitle"]);
            Assert.Equal("Region", titles["Row:CrossTab1_Row1"]);
            Assert.True(row.Right <= sum.Left && column.Bottom <= sum.Top && column.Left == sum.Left && row.Top == sum.Top);
            // Within a rounding of the sums of the measured widths (with Liberation Sans for Arial, 90.20834 + 92.375 is a hair
            // over the total's 182.58334).
            Assert.True(column.Total.Left >= column.Right - 0.001 && row.Total.Top >= row.Bottom - 0.001);
            Assert.Equal(new[] { 10d, 10d }, new[] { crossTab.Left, crossTab.Top });

            report.Render();
            var rendered = report.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponentsList().Cast<StiComponent>())
                .OfType<StiCrossTab>().Single();
            var lines = rendered.Components.Cast<StiText>().GroupBy(c => c.Top).OrderBy(g => g.Key)
                .Select(g => string.Join("|", g.OrderBy(c => c.Left).Select(c => c.Text.Value))).ToList();
            Assert.Equal(new[] { "Region|A|B|Total", "East|10|20|30", "West|35|0|35", "Total|45|20|65" }, lines);
        }

        /// <summary>
        /// After rows and columns are swapped, the right title names the new columns.
        /// </summary>
        [Fact]
        public void SwapRebuildsTheRightTitle()
        {
            var report = new StiReport();
            var crossTab = new StiCrossTab(new RectangleD(0, 0, 400, 100)) { Name = "CrossTab1" };
            report.Pages[0].Components.Add(crossTab);
            var generator = new StiAICrossTabGenerator(crossTab);
            generator.AddRow("Region", "{Sales.Region}");
            generator.AddColumn("Product", "{Sales.Product}");
            generator.AddSummary("Amount", "{Sales.Amount}");

            generator.SwapRowsColumns();

            var title = crossTab.Components.OfType<StiCrossTitle>().Single(t => t.TypeOfComponent == "RightTitle");
            Assert.Equal("Region", title.Text.Value);
        }
    }
}
