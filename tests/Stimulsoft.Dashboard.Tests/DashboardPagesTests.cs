using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Xunit;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;

namespace Stimulsoft.Dashboard.Tests
{
    public class DashboardPagesTests
    {
        [Fact]
        public void DashboardPageIsPaintedInItsColorAndItsWatermarkTakesTheVariables()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Company", "Company", typeof(string), "ACME", false));
            var dashboard = new StiDashboard { Name = "Dashboard1", BackColor = Color.Gold, Zoom = 1 };
            report.Pages.Add(dashboard);

            var painter = StiPainter.GetPainter(typeof(StiDashboard), StiGuiMode.Gdi) as StiPageGdiPainter;
            Assert.Equal("StiDashboardElementGdiPainter", painter?.GetType().Name);

            using (var bitmap = new Bitmap(200, 150))
            {
                using (var g = Graphics.FromImage(bitmap))
                    painter.PaintBackground(new StiPaintEventArgs(g, RectangleD.Empty), g, dashboard, 200, 150);
                Assert.Equal(Color.Gold.ToArgb(), bitmap.GetPixel(3, 3).ToArgb());
            }

            // The {…} blocks of a watermark's text take the values of the dictionary; a block that cannot be evaluated
            // stays as written.
            Assert.Equal("Made by ACME", Stimulsoft.Data.Helpers.StiExpressionHelper.ParseText(dashboard, "Made by {Company}"));
            Assert.Equal("Sum: 5, {Unknown}", Stimulsoft.Data.Helpers.StiExpressionHelper.ParseText(dashboard, "Sum: {2 + 3}, {Unknown}"));
        }

        [Fact]
        public void RegionMapElementIsPaintedWithTheRegionsOfItsMap()
        {
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1", Zoom = 1 };
            report.Pages.Add(dashboard);
            var regionMap = new Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement
            {
                Name = "RegionMap1", Left = 0, Top = 0, Width = 240, Height = 160, MapIdent = "USA"
            };
            dashboard.Components.Add(regionMap);

            var painter = StiPainter.GetPainter(regionMap.GetType(), StiGuiMode.Gdi);
            Assert.Equal("StiRegionMapElementGdiPainter", painter?.GetType().Name);

            var rect = regionMap.GetPaintRectangle();
            using (var bitmap = new Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = Graphics.FromImage(bitmap))
                    painter.Paint(regionMap, new StiPaintEventArgs(g, RectangleD.Empty));

                // The regions without data are filled in gray.
                var regions = 0;
                for (var x = (int)rect.Left; x < (int)rect.Right; x++)
                    for (var y = (int)rect.Top; y < (int)rect.Bottom; y++)
                    {
                        var pixel = bitmap.GetPixel(x, y);
                        if (pixel.A == 255 && pixel.R == pixel.G && pixel.G == pixel.B && pixel.R > 120 && pixel.R < 230) regions++;
                    }

                Assert.True(regions > rect.Width * rect.Height / 10, $"{regions} region pixels");
            }
        }

        [Fact]
        public void PagesOfSubReportsAndDrillDownsAreNotPagesOfTheirOwn()
        {
            var report = new StiReport();
            report.Pages.Clear();
            var main = new StiPage(report) { Name = "Main" };
            var detail = new StiPage(report) { Name = "Detail" };
            var drillDown = new StiPage(report) { Name = "DrillDown", Guid = System.Guid.NewGuid().ToString("N") };
            report.Pages.AddRange(new[] { main, detail, drillDown });

            main.Components.Add(new StiSubReport(new RectangleD(0, 0, 5, 1)) { Name = "SubReport1", SubReportPage = detail });
            var text = new StiText(new RectangleD(0, 2, 5, 1)) { Name = "Text1" };
            text.Interaction.DrillDownEnabled = true;
#pragma warning disable CS0618
            text.Interaction.DrillDownPageGuid = drillDown.Guid;
#pragma warning restore CS0618
            main.Components.Add(text);

            Assert.Equal(new[] { "Main" }, StiReportPagesHelper.FetchAllPages(report).Select(p => p.Name).ToArray());
            Assert.True(Stimulsoft.Report.Engine.StiRenderProviderV2.IsUsedAsDrillDownPage(drillDown));
            Assert.False(Stimulsoft.Report.Engine.StiRenderProviderV2.IsUsedAsDrillDownPage(detail));
            // The marks of the preparation are taken off again.
            Assert.All(report.Pages.Cast<StiPage>(), p => Assert.False(p.Skip));
        }
    }
}
