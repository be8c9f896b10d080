using System.Linq;
using Avalonia.Controls.Shapes;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Visuals;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;
using Xunit;

namespace Stimulsoft.Report.Viewer.Avalonia.Tests
{
    /// <summary>
    /// A page of a report rendered by the engine, shown as the viewer shows it (StiPageVisual).
    /// </summary>
    public class PageVisualTests
    {
        private static StiPage RenderPage()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 2));
            title.Components.Add(new StiShape(new RectangleD(0, 0, 2, 1)) { Name = "Shape1" });
            title.Components.Add(new StiCheckBox(new RectangleD(3, 0, 1, 1)) { Name = "CheckBox1" });
            page.Components.Add(title);
            report.Render(false);
            return report.RenderedPages[0];
        }

        [AvaloniaFact]
        public void ThePageShowsItsComponentsAtTheirPlacesAndMarksTheFoundOne()
        {
            var page = RenderPage();
            var pageInfo = new StiPageInfo(page, 10);
            var visual = new StiPageVisual(null, pageInfo, 10);

            visual.RenderPageContent();

            var shape = page.GetComponents().OfType<StiShape>().Single();
            var check = page.GetComponents().OfType<StiCheckBox>().Single();
            Assert.IsType<StiShapeVisual>(visual.Visuals[shape]);
            Assert.IsType<StiCheckBoxVisual>(visual.Visuals[check]);
            // Each visual stands where its component does: the check box to the right of the shape.
            var shapeX = ((global::Avalonia.Media.TranslateTransform)visual.Visuals[shape].RenderTransform).X;
            var checkX = ((global::Avalonia.Media.TranslateTransform)visual.Visuals[check].RenderTransform).X;
            Assert.Equal(page.Unit.ConvertToHInches(3d), checkX - shapeX, 0);

            // The zoom scales the sheet.
            visual.UpdateZoomAndPosition(0.5, 10);
            Assert.Equal(pageInfo.Width * 0.5, visual.Width, 3);

            // The find helper marks the components it found; the page draws a mark over each.
            check.HighlightState = StiHighlightState.Active;
            visual.ShowFindResults();
            Assert.Single(visual.GetVisualDescendants().OfType<Rectangle>(), r => (string)r.Tag == "find");
            visual.RemoveFindResults();
            Assert.DoesNotContain(visual.GetVisualDescendants().OfType<Rectangle>(), r => (string)r.Tag == "find");
        }

        [AvaloniaFact]
        public void ADataBarGrowsFromTheZeroLineLeftForANegativeValueAndRightForAPositiveOne()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 2));
            title.Components.Add(new StiText(new RectangleD(0, 0, 4, 1)) { Name = "Negative" });
            title.Components.Add(new StiText(new RectangleD(5, 0, 4, 1)) { Name = "Positive" });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];
            var texts = page.GetComponents().OfType<StiText>().ToList();
            texts[0].Indicator = new StiDataBarIndicator { Minimum = -100, Maximum = 100, Value = -50 };
            texts[1].Indicator = new StiDataBarIndicator { Minimum = -100, Maximum = 100, Value = 50 };

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();

            foreach (var text in texts)
            {
                var textVisual = visual.Visuals[text];
                var bar = textVisual.GetVisualDescendants().OfType<Rectangle>().Single(r => r.Fill is global::Avalonia.Media.LinearGradientBrush);
                var barCenter = ((global::Avalonia.Media.TranslateTransform)bar.RenderTransform).X + bar.Width / 2;
                if (text.Name == "Negative")
                    Assert.True(barCenter < textVisual.Width / 2);
                else
                    Assert.True(barCenter > textVisual.Width / 2);
            }
        }

        [AvaloniaFact]
        public void AnIconOfAnIconSetStandsAtTheLeftOfItsTextAndTheTextAfterIt()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 2));
            title.Components.Add(new StiText(new RectangleD(0, 0, 4, 1), "Up") { Name = "Text1" });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];
            var text = page.GetComponents().OfType<StiText>().Single();
            // The indicator's alignment is left of the middle unless set otherwise.
            text.Indicator = new StiIconSetIndicator { Icon = StiIcon.ArrowUpGreen };

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();

            var textVisual = visual.Visuals[text];
            var icon = Assert.Single(textVisual.GetVisualDescendants().OfType<global::Avalonia.Controls.Image>());
            var label = Assert.Single(textVisual.GetVisualDescendants().OfType<global::Avalonia.Controls.TextBlock>());
            Assert.Equal(0, ((global::Avalonia.Media.TranslateTransform)icon.RenderTransform).X, 0);
            Assert.Equal(17, ((global::Avalonia.Media.TranslateTransform)label.RenderTransform).X, 0);
        }

        [AvaloniaFact]
        public void ASparklineDrawsAColumnForEachValueOfItsDataInTheColorOfItsSign()
        {
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Value", typeof(double));
            foreach (var value in new[] { 3d, -2d, 5d })
                table.Rows.Add(value);
            var sparklineVisual = RenderSparkline(table, new StiSparkline(new RectangleD(0, 0, 4, 1)) { Type = StiSparklineType.Column });
            var columns = sparklineVisual.GetVisualDescendants().OfType<Rectangle>()
                .Where(r => r.Fill is global::Avalonia.Media.ISolidColorBrush).OrderBy(global::Avalonia.Controls.Canvas.GetLeft).ToList();
            Assert.Equal(3, columns.Count);
            var colors = columns.Select(r => ((global::Avalonia.Media.ISolidColorBrush)r.Fill).Color).ToList();
            Assert.Equal(colors[0], colors[2]);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), (int)colors[1].ToUInt32());
            Assert.True(columns[2].Height > columns[0].Height);
        }

        [AvaloniaFact]
        public void ALineSparklineDrawsOneLineThroughItsValuesAndMarksItsFirstAndLastPoints()
        {
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Value", typeof(double));
            foreach (var value in new[] { 3d, -2d, 5d })
                table.Rows.Add(value);

            var sparklineVisual = RenderSparkline(table, new StiSparkline(new RectangleD(0, 0, 4, 1)) { Type = StiSparklineType.Line, ShowFirstLastPoints = true });

            var line = Assert.Single(sparklineVisual.GetVisualDescendants().OfType<Path>());
            Assert.Null(line.Fill);
            Assert.Equal(sparklineVisual.Width, line.Data.Bounds.Width, 0);
            Assert.Equal(2, sparklineVisual.GetVisualDescendants().OfType<Ellipse>().Count());
        }

        [AvaloniaFact]
        public void AChartAndAGaugeAreDrawnAsPicturesOnceTheirPageIsShown()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 4));
            var chart = new Stimulsoft.Report.Chart.StiChart(new RectangleD(0, 0, 4, 3)) { Name = "Chart1" };
            chart.Series.Add(new Stimulsoft.Report.Chart.StiClusteredColumnSeries { Values = new double?[] { 1, 3, 2 } });
            var gauge = new Stimulsoft.Report.Gauge.StiGauge(new RectangleD(5, 0, 3, 3)) { Name = "Gauge1" };
            gauge.Scales.Add(new Stimulsoft.Report.Gauge.StiRadialScale());
            title.Components.AddRange(new StiComponent[] { chart, gauge });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();
            new global::Avalonia.Controls.Window { Content = visual }.Show();

            var drawn = page.GetComponents().Cast<StiComponent>().Where(c => c is Stimulsoft.Report.Chart.StiChart || c is Stimulsoft.Report.Gauge.StiGauge).ToList();
            Assert.Equal(2, drawn.Count);
            foreach (var comp in drawn)
            {
                var picture = Assert.Single(visual.Visuals[comp].GetVisualDescendants().OfType<global::Avalonia.Controls.Image>());
                Assert.Equal(visual.Visuals[comp].Width, picture.Width, 0);
            }
        }

        [AvaloniaFact]
        public void AMapDrawsTheRegionsOfItsMapAsFilledOutlines()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 4));
            var map = new Stimulsoft.Report.Maps.StiMap(new RectangleD(0, 0, 6, 4)) { Name = "Map1", MapIdent = "USA" };
            map.SetMapData(new System.Collections.Generic.List<Stimulsoft.Report.Maps.StiMapData> { new("CA") { Value = "10" } });
            title.Components.Add(map);
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();
            new global::Avalonia.Controls.Window { Content = visual }.Show();

            // The regions come in batches of ten (the first at once, the next ones by a timer), each a path of its
            // outline, within the visual.
            var mapVisual = visual.Visuals[page.GetComponents().OfType<Stimulsoft.Report.Maps.StiMap>().Single()];
            var regions = mapVisual.GetVisualDescendants().OfType<Path>().ToList();
            Assert.Equal(10, regions.Count);
            Assert.All(regions, region => Assert.True(region.Data.Bounds.Width > 0 && region.Fill != null));
        }

        [AvaloniaFact]
        public void AStretchedPictureThatKeepsItsProportionsStandsInTheMiddleOfItsBoxWhenCentered()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 5));
            title.Components.Add(new StiImage(new RectangleD(0, 0, 4, 1)) { Name = "Wide" });
            title.Components.Add(new StiImage(new RectangleD(5, 0, 1, 4)) { Name = "Tall" });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];
            var images = page.GetComponents().OfType<StiImage>().ToList();
            foreach (var image in images)
            {
                image.Image = new System.Drawing.Bitmap(10, 10);
                image.Stretch = true;
                image.AspectRatio = true;
                image.HorAlignment = StiHorAlignment.Center;
                image.VertAlignment = StiVertAlignment.Center;
            }

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();

            // The square picture fills the height of the wide box and the width of the tall one, with equal room on
            // both of its other sides.
            Assert.Equal(2, images.Count);
            foreach (var image in images)
            {
                var box = visual.Visuals[image];
                var picture = Assert.Single(box.GetVisualDescendants().OfType<global::Avalonia.Controls.Image>());
                var place = (global::Avalonia.Media.TranslateTransform)picture.RenderTransform;
                Assert.Equal(box.Width - picture.Width, 2 * place.X, 1);
                Assert.Equal(box.Height - picture.Height, 2 * place.Y, 1);
            }
        }

        [AvaloniaFact]
        public void ABarCodeTurnedByNinetyDegreesKeepsItsBarsInsideItsBox()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 5));
            title.Components.Add(new Stimulsoft.Report.BarCodes.StiBarCode(new RectangleD(0, 0, 1, 4)) { Name = "BarCode1", Angle = StiAngle.Angle90 });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();
            new global::Avalonia.Controls.Window { Content = visual }.Show();

            var barCodeVisual = visual.Visuals[page.GetComponents().OfType<Stimulsoft.Report.BarCodes.StiBarCode>().Single()];
            var bars = barCodeVisual.GetVisualDescendants().OfType<Rectangle>().ToList();
            Assert.NotEmpty(bars);
            foreach (var bar in bars)
            {
                foreach (var corner in new[] { new global::Avalonia.Point(0, 0), new global::Avalonia.Point(bar.Width, bar.Height) })
                {
                    var point = global::Avalonia.VisualExtensions.TranslatePoint(bar, corner, barCodeVisual).Value;
                    Assert.InRange(point.X, -0.5, barCodeVisual.Width + 0.5);
                    Assert.InRange(point.Y, -0.5, barCodeVisual.Height + 0.5);
                }
            }
        }

        [AvaloniaFact]
        public void AnOffPageConnectorPointsItsTipToTheLeftOrDownAsItsDirectionSays()
        {
            var report = new StiReport();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 2));
            title.Components.Add(new StiShape(new RectangleD(0, 0, 4, 2)) { Name = "Left", ShapeType = new StiFlowchartOffPageConnectorShapeType(StiShapeDirection.Left) });
            title.Components.Add(new StiShape(new RectangleD(5, 0, 4, 2)) { Name = "Down", ShapeType = new StiFlowchartOffPageConnectorShapeType(StiShapeDirection.Down) });
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();

            foreach (var shape in page.GetComponents().OfType<StiShape>())
            {
                var shapeVisual = visual.Visuals[shape];
                var figure = ((global::Avalonia.Media.PathGeometry)Assert.Single(shapeVisual.GetVisualDescendants().OfType<Path>()).Data).Figures[0];
                var points = figure.Segments.Cast<global::Avalonia.Media.LineSegment>().Select(segment => segment.Point).ToList();
                // The tip is the one corner in the middle of a side: of the left side, or of the bottom.
                var tip = shape.Name == "Left"
                    ? new global::Avalonia.Point(0, shapeVisual.Height / 2)
                    : new global::Avalonia.Point(shapeVisual.Width / 2, shapeVisual.Height);
                Assert.Contains(tip, points);
            }
        }

        private static StiComponentVisual RenderSparkline(System.Data.DataTable table, StiSparkline sparkline)
        {
            var report = new StiReport();
            report.RegData(table);
            report.Dictionary.Synchronize();
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 2));
            sparkline.Name = "Sparkline1";
            sparkline.ValueDataColumn = "Sales.Value";
            title.Components.Add(sparkline);
            report.Pages[0].Components.Add(title);
            report.Render(false);
            var page = report.RenderedPages[0];

            var visual = new StiPageVisual(null, new StiPageInfo(page, 10), 10);
            visual.RenderPageContent();
            return visual.Visuals[page.GetComponents().OfType<StiSparkline>().Single()];
        }
    }
}
