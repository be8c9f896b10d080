using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Viewer.Elements.Indicator;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    /// <summary>
    /// The elements drawn by their GDI painters where they stand (the design view) and in the rectangle given (the
    /// export's picture of an element), and exported where they name no export tool.
    /// </summary>
    public class ElementPaintExportTests
    {
        private static StiDashboard Dashboard()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Columns.Add("Plan", typeof(decimal));
            foreach (var region in new[] { "North", "South", "East", "West" })
                sales.Rows.Add(region, 30m, 20m);

            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1", Zoom = 1 };
            report.Pages.Add(dashboard);
            return dashboard;
        }

        private static StiIndicatorElement Indicator(StiDashboard dashboard)
        {
            var indicator = new StiIndicatorElement
            {
                Name = "Indicator1", Left = 100, Top = 100, Width = 200, Height = 100,
                Value = new StiValueIndicatorMeter("Sum(Sales.Amount)", "Amount"),
                Target = new StiTargetIndicatorMeter("Sum(Sales.Plan)", "Plan")
            };
            dashboard.Components.Add(indicator);
            return indicator;
        }

        private static Bitmap Paint(StiComponent element, int width, int height, RectangleD rect)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
                StiPainter.GetPainter(element.GetType(), StiGuiMode.Gdi).Paint(element, new StiPaintEventArgs(g, rect));
            return bitmap;
        }

        /// <summary>
        /// The colored pixels (the indicator's arrow, the chart's bars) of the bitmap's part.
        /// </summary>
        private static int Colored(Bitmap bitmap, Rectangle part)
        {
            var count = 0;
            for (var x = part.Left; x < part.Right; x++)
                for (var y = part.Top; y < part.Bottom; y++)
                    if (bitmap.GetPixel(x, y).GetSaturation() > 0.3f && bitmap.GetPixel(x, y).A > 0) count++;
            return count;
        }

        [Fact]
        public void IndicatorAwayFromTheCornerIsDrawnInItsPlace()
        {
            var indicator = Indicator(Dashboard());

            using (var bitmap = Paint(indicator, 400, 300, RectangleD.Empty))
                Assert.True(Colored(bitmap, new Rectangle(100, 100, 200, 100)) > 200);
        }

        [Fact]
        public void ElementIsDrawnInTheRectangleItIsGiven()
        {
            var indicator = Indicator(Dashboard());

            using (var bitmap = Paint(indicator, 200, 100, new RectangleD(0, 0, 200, 100)))
                Assert.True(Colored(bitmap, new Rectangle(0, 0, 200, 100)) > 200);
        }

        [Fact]
        public void ListBoxDrawsARowForEachItem()
        {
            var dashboard = Dashboard();
            var listBox = new StiListBoxElement { Name = "ListBox1", Width = 180, Height = 200 };
            listBox.KeyMeter = new StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);

            using (var bitmap = Paint(listBox, 180, 200, RectangleD.Empty))
            {
                var background = bitmap.GetPixel(179, 199);
                var rowHeight = (int)(StiElementConsts.ListBox.ItemHeight * StiScale.Factor);
                for (var row = 0; row < 4; row++)
                    Assert.Contains(Enumerable.Range(0, 180 * rowHeight),
                        i => bitmap.GetPixel(i % 180, row * rowHeight + i / 180) != background);
            }
        }

        [Fact]
        public void DashboardExportShowsTheChartWhichNamesNoExportTool()
        {
            var dashboard = Dashboard();
            var chart = new StiChartElement { Name = "Chart1", Width = 300, Height = 200 };
            chart.Arguments.Add(new StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            dashboard.Components.Add(chart);

            var report = StiDashboardExportTools.ExportToReport(dashboard, new StiPdfDashboardExportSettings());
            var image = report.RenderedPages[0].GetComponentsList().OfType<StiImage>().Single(i => i.Name == "Chart1_Content");
            using (var bitmap = (Bitmap)image.TakeImage())
                Assert.True(Colored(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height)) > 1000);
        }

        private class HoveredIndicatorControl : StiIndicatorControl
        {
            public HoveredIndicatorControl(StiIndicatorElement element) : base(element)
            {
            }

            public void Hover() => OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
        }

        [Fact]
        public void MouseOverTheViewersIndicatorReadsItsInteraction()
        {
            var indicator = Indicator(Dashboard());
            using (var control = new HoveredIndicatorControl(indicator) { Size = new Size(200, 100) })
            {
                control.RefreshChild(StiElementDataCache.GetOrCreate(indicator));
                control.Hover();
            }
        }
    }
}
