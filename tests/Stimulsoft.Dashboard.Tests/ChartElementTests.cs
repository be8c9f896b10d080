using System.Data;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class ChartElementTests
    {
        private static StiDashboard SalesDashboard()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);
            sales.Rows.Add("East", 20m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1", Zoom = 1 };
            report.Pages.Add(dashboard);
            return dashboard;
        }

        /// <summary>
        /// Paints the element through the painter the engine finds for it; counts the pixels that are neither white
        /// nor gray (drawn in the style's colors).
        /// </summary>
        private static int ColoredPixels(Stimulsoft.Report.Components.StiComponent element, System.Type painterType)
        {
            StiElementDataCache.CleanCache();
            var rect = element.GetPaintRectangle();
            using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    var painter = Stimulsoft.Report.Painters.StiPainter.GetPainter(element.GetType(), Stimulsoft.Base.StiGuiMode.Gdi);
                    Assert.IsType(painterType, painter);
                    painter.Paint(element, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));
                }

                var colored = 0;
                for (var x = 0; x < bitmap.Width; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                    {
                        var c = bitmap.GetPixel(x, y);
                        if (System.Math.Max(c.R, System.Math.Max(c.G, c.B)) - System.Math.Min(c.R, System.Math.Min(c.G, c.B)) > 40) colored++;
                    }
                return colored;
            }
        }

        [Fact]
        public void ChartElementDrawsTheColumnsOfItsData()
        {
            var chart = new StiChartElement { Name = "Chart1", Left = 0, Top = 0, Width = 320, Height = 200 };
            chart.Arguments.Add(new StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            SalesDashboard().Components.Add(chart);

            var colored = ColoredPixels(chart, typeof(Stimulsoft.Dashboard.Drawing.Painters.StiChartElementGdiPainter));
            Assert.True(colored > 200, $"{colored} colored pixels");
        }

        [Fact]
        public void ChartElementKeepsItsMetersAndTitleInMrtAndJson()
        {
            var dashboard = SalesDashboard();
            var chart = new StiChartElement { Name = "Chart1", Width = 8, Height = 5 };
            chart.Arguments.Add(new StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.Pie));
            chart.Title.Text = "Sales";
            dashboard.Components.Add(chart);

            var fromMrt = new StiReport();
            fromMrt.LoadFromString(dashboard.Report.SaveToString());
            var fromJson = new StiReport();
            fromJson.LoadFromJson(dashboard.Report.SaveToJsonString());

            foreach (var loaded in new[] { fromMrt, fromJson })
            {
                var copy = (StiChartElement)loaded.GetComponentByName("Chart1");
                Assert.Equal("Sales.Region", copy.Arguments[0].Expression);
                Assert.Equal(StiChartSeriesType.Pie, copy.Values[0].SeriesType);
                Assert.Equal("Sales", copy.Title.Text);
            }
        }

        [Fact]
        public void CardsElementDrawsTheDataBarsOfItsCards()
        {
            var cards = new StiCardsElement { Name = "Cards1", Left = 0, Top = 0, Width = 320, Height = 200 };
            cards.Columns.Add(new StiDimensionCardsColumn { Expression = "Sales.Region", Label = "Region" });
            cards.Columns.Add(new StiDataBarsCardsColumn { Expression = "Sum(Sales.Amount)", Label = "Amount" });
            SalesDashboard().Components.Add(cards);

            var colored = ColoredPixels(cards, typeof(Stimulsoft.Dashboard.Drawing.Painters.StiCardsElementGdiPainter));
            Assert.True(colored > 50, $"{colored} colored pixels");
        }
    }
}
