using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class ChartTests
    {
        private static StiReport SalesReport(out StiPage page)
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Year", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", "2024", 10m);
            sales.Rows.Add("South", "2024", 30m);
            sales.Rows.Add("East", "2024", 20m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            page = report.Pages[0];
            return report;
        }

        private static Bitmap PaintPage(StiPage page)
        {
            page.Zoom = 1;
            var unit = page.Unit;
            var bmp = new Bitmap((int)unit.ConvertToHInches(page.Width) + 1, (int)unit.ConvertToHInches(page.Height) + 1);
            using (var g = Graphics.FromImage(bmp))
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            return bmp;
        }

        /// <summary>
        /// The pixel rectangle of a rendered component on the painted page (zoom 1: a pixel a hundredth of an inch),
        /// inside the page margins.
        /// </summary>
        private static Rectangle PixelRect(StiComponent comp)
        {
            var rect = comp.GetPaintRectangle(true, true);
            var unit = comp.Page.Unit;
            var left = (int)unit.ConvertToHInches(comp.Page.Margins.Left);
            var top = (int)unit.ConvertToHInches(comp.Page.Margins.Top);
            return Rectangle.FromLTRB(left + (int)rect.Left, top + (int)rect.Top, left + (int)rect.Right, top + (int)rect.Bottom);
        }

        private static bool Near(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) < 12 && Math.Abs(a.G - b.G) < 12 && Math.Abs(a.B - b.B) < 12;
        }

        /// <summary>
        /// The runs of columns of the color along the row y: the left edge, width and top of each.
        /// </summary>
        private static List<int[]> Columns(Bitmap bmp, Rectangle area, Color color, int y)
        {
            var runs = new List<int[]>();
            for (var x = area.Left; x < area.Right; x++)
            {
                if (!Near(bmp.GetPixel(x, y), color)) continue;
                var start = x;
                while (x < area.Right && Near(bmp.GetPixel(x, y), color)) x++;
                var middle = (start + x) / 2;
                var top = y;
                while (top > area.Top && Near(bmp.GetPixel(middle, top - 1), color)) top--;
                runs.Add(new[] { start, x - start, top });
            }
            return runs;
        }

        [Fact]
        public void ColumnChartOverThreeRowsDrawsThreeBarsFollowingTheValues()
        {
            var report = SalesReport(out var page);
            var chart = new StiChart(new RectangleD(1, 1, 15, 10))
            {
                Name = "Chart1",
                DataSourceName = "Sales"
            };
            chart.Legend.Visible = false;
            chart.SeriesLabels = new StiNoneLabels();
            var series = new StiClusteredColumnSeries { ValueDataColumn = "Sales.Amount", ArgumentDataColumn = "Sales.Region", Title = "Amount" };
            chart.Series.Add(series);
            page.Components.Add(chart);

            report.Render();

            var rendered = report.RenderedPages[0].Components.OfType<StiChart>().Single();
            var renderedSeries = rendered.Series[0];
            Assert.Equal(new double?[] { 10, 30, 20 }, renderedSeries.Values);
            Assert.Equal(new object[] { "North", "South", "East" }, renderedSeries.Arguments);

            var color = rendered.Style.Core.GetColorBySeries(renderedSeries);
            using (var bmp = PaintPage(report.RenderedPages[0]))
            {
                var area = PixelRect(rendered);
                // Just above the base of the columns (the bottom axis, under which the labels stand).
                var baseY = Enumerable.Range(area.Top, area.Height).Last(y => Enumerable.Range(area.Left, area.Width).Count(x => Near(bmp.GetPixel(x, y), color)) > 20);
                var bars = Columns(bmp, area, color, baseY);

                Assert.Equal(3, bars.Count);
                var heights = bars.Select(b => baseY - b[2]).ToArray();
                // 10 : 30 : 20, the middle one the highest, the first a third of it, the last two thirds.
                Assert.True(heights[1] > heights[2] && heights[2] > heights[0]);
                Assert.InRange(heights[0] * 3.0 / heights[1], 0.85, 1.15);
                Assert.InRange(heights[2] * 1.5 / heights[1], 0.85, 1.15);
                Assert.True(bars[0][0] < bars[1][0] && bars[1][0] < bars[2][0]);
            }
        }
    

        [Fact]
        public void SeriesFromDataAreFilteredSortedAndColoredByTheirConditions()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Year", typeof(int));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 2023, 10m);
            sales.Rows.Add("South", 2023, 30m);
            sales.Rows.Add("North", 2024, 15m);
            sales.Rows.Add("East", 2023, 20m);
            sales.Rows.Add("South", 2024, 5m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var chart = new StiChart(new RectangleD(1, 1, 15, 10)) { Name = "Chart1", DataSourceName = "Sales" };
            var series = new StiClusteredColumnSeries
            {
                ValueDataColumn = "Sales.Amount",
                ArgumentDataColumn = "Sales.Region",
                AutoSeriesKeyDataColumn = "Sales.Year",
                SortBy = StiSeriesSortType.Value,
                SortDirection = StiSeriesSortDirection.Descending
            };
            series.Filters.Add(new StiChartFilter { Condition = StiFilterCondition.GreaterThan, Value = "6" });
            series.Conditions.Add(new StiChartCondition { Condition = StiFilterCondition.GreaterThanOrEqualTo, Value = "30", Color = Color.Red });
            chart.Series.Add(series);
            report.Pages[0].Components.Add(chart);

            report.Render();

            var rendered = report.RenderedPages[0].Components.OfType<StiChart>().Single();
            Assert.Equal(new[] { "2023", "2024" }, rendered.Series.ToList().Select(s => s.Title).ToArray());
            Assert.Equal(new double?[] { 30, 20, 10 }, rendered.Series[0].Values);
            Assert.Equal(new object[] { "South", "East", "North" }, rendered.Series[0].Arguments);
            // 5 is filtered out.
            Assert.Equal(new double?[] { 15 }, rendered.Series[1].Values);

            var brush = new StiSolidBrush(Color.Blue);
            Assert.Equal(Color.Red, ((StiSolidBrush)rendered.Series[0].ProcessSeriesBrushes(0, brush)).Color);
            Assert.Same(brush, rendered.Series[0].ProcessSeriesBrushes(1, brush));
        }

        [Fact]
        public void TrendLinesFitTheValuesByLeastSquares()
        {
            var x = new double[] { 1, 2, 3, 4 };
            var linear = new StiTrendLineLinear().Fit(x, new double[] { 3, 5, 7, 9 });
            Assert.Equal(11, linear(5), 6);
            var exponential = new StiTrendLineExponential().Fit(x, x.Select(v => 2 * Math.Exp(0.5 * v)).ToArray());
            Assert.Equal(2 * Math.Exp(3), exponential(6), 6);
            var logarithmic = new StiTrendLineLogarithmic().Fit(x, x.Select(v => 1 + 3 * Math.Log(v)).ToArray());
            Assert.Equal(1 + 3 * Math.Log(10), logarithmic(10), 6);
            Assert.Null(new StiTrendLineLinear().Fit(new double[] { 2, 2 }, new double[] { 1, 5 }));
        }

        [Fact]
        public void PieChartDrawsItsSlicesInTheirShareOfTheCircle()
        {
            var report = SalesReport(out var page);
            var chart = new StiChart(new RectangleD(1, 1, 10, 10)) { Name = "Pie", DataSourceName = "Sales", Area = new StiPieArea() };
            chart.Legend.Visible = false;
            chart.SeriesLabels = new StiNoneLabels();
            chart.Series.Add(new StiPieSeries { ValueDataColumn = "Sales.Amount", ArgumentDataColumn = "Sales.Region" });
            page.Components.Add(chart);

            report.Render();

            var rendered = report.RenderedPages[0].Components.OfType<StiChart>().Single();
            var colors = rendered.Style.Core.GetColors(3);
            using (var bmp = PaintPage(report.RenderedPages[0]))
            {
                var rect = PixelRect(rendered);
                var center = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
                var radius = Math.Min(rect.Width, rect.Height) / 4f;
                Color At(double degrees) => bmp.GetPixel((int)(center.X + Math.Cos(degrees * Math.PI / 180) * radius), (int)(center.Y + Math.Sin(degrees * Math.PI / 180) * radius));

                // 10, 30 and 20 of 60 from the top clockwise: 60, 180 and 120 degrees.
                Assert.True(Near(At(-60), colors[0]), "the first slice");
                Assert.True(Near(At(-40), colors[0]), "the first slice spans 60 degrees");
                Assert.True(Near(At(-20), colors[1]), "the second slice starts after 60 degrees ");
                Assert.True(Near(At(140), colors[1]), "the second slice spans 180 degrees");
                Assert.True(Near(At(160), colors[2]), "the third slice");
                Assert.True(Near(At(260), colors[2]), "the third slice closes the circle");
            }
        }

        [Fact]
        public void ChartIsKeptInTemplatesAndDocuments()
        {
            var report = SalesReport(out var page);
            var chart = new StiChart(new RectangleD(1, 1, 15, 10)) { Name = "Chart1", DataSourceName = "Sales", Area = new StiClusteredBarArea() };
            chart.Title.Text = "Sales";
            chart.Title.Visible = true;
            chart.Series.Add(new StiClusteredBarSeries { ValueDataColumn = "Sales.Amount", ArgumentDataColumn = "Sales.Region", Title = "Amount", Width = 0.5f });
            chart.Series.Add(new StiLineSeries { ListOfValues = new StiListOfValuesExpression("1;2;3"), ListOfArguments = new StiListOfArgumentsExpression("North;South;East") });
            page.Components.Add(chart);

            foreach (var json in new[] { false, true })
            {
                var loaded = new StiReport();
                if (json) loaded.LoadFromJson(report.SaveToJsonString());
                else loaded.LoadFromString(report.SaveToString());

                var loadedChart = loaded.Pages[0].Components.OfType<StiChart>().Single();
                Assert.IsType<StiClusteredBarArea>(loadedChart.Area);
                Assert.Equal("Sales", loadedChart.Title.Text);
                Assert.True(loadedChart.Title.Visible);
                var bar = Assert.IsType<StiClusteredBarSeries>(loadedChart.Series[0]);
                Assert.Equal("Sales.Amount", bar.ValueDataColumn);
                Assert.Equal(0.5f, bar.Width);
                Assert.Same(loadedChart, bar.Chart);
                Assert.Equal("1;2;3", Assert.IsType<StiLineSeries>(loadedChart.Series[1]).ListOfValues.Value);
            }

            // The rendered document keeps the values the data gave.
            report.Render();
            var document = new StiReport();
            document.LoadDocument(report.SaveDocumentToByteArray());
            var renderedChart = document.RenderedPages[0].Components.OfType<StiChart>().Single();
            Assert.Equal(new double?[] { 10, 30, 20 }, renderedChart.Series[0].Values);
            Assert.Equal(new object[] { "North", "South", "East" }, renderedChart.Series[0].Arguments);
            Assert.Equal(new double?[] { 1, 2, 3 }, renderedChart.Series[1].Values);
        }
    

        /// <summary>
        /// Lays the chart out in a bitmap of its own (white) through the chart's core and draws it; gives the geom of its area.
        /// </summary>
        private static StiAreaGeom DrawChart(StiChart chart, Bitmap bmp)
        {
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                var rect = new RectangleF(0, 0, bmp.Width, bmp.Height);
                var context = new Stimulsoft.Base.Context.StiContext(new Stimulsoft.Report.Painters.StiGdiContextPainter(g), true, false, false, 1f);
                var geom = chart.Core.Render(context, rect, false);
                geom.DrawGeom(context);
                context.Render(rect);
                return geom.ChildGeoms.OfType<StiAreaGeom>().Single();
            }
        }

        [Fact]
        public void EachColumnSeriesIsFilledWithItsOwnBrush()
        {
            var chart = new StiChart(new RectangleD(1, 1, 15, 10)) { Name = "Chart1" };
            chart.Series.Add(new StiClusteredColumnSeries { Values = new double?[] { 10, 30 }, Brush = new StiSolidBrush(Color.Blue) });
            chart.Series.Add(new StiClusteredColumnSeries { Values = new double?[] { 20, 40 }, Brush = new StiSolidBrush(Color.Orange) });

            using (var bmp = new Bitmap(400, 300))
            {
                var columns = DrawChart(chart, bmp).ChildGeoms.OfType<StiColumnSeriesElementGeom>().ToList();
                Assert.Equal(4, columns.Count);
                foreach (var column in columns)
                    Assert.Equal(((StiSolidBrush)((StiClusteredColumnSeries)column.Series).Brush).Color, ((StiSolidBrush)column.SeriesBrush).Color);
            }
        }

        private static bool IsRed(Color color)
        {
            return color.R > 200 && color.G < 140 && color.B < 140;
        }

        [Fact]
        public void TopAndRightAxesAndTheRightGridLinesAreDrawnWhenVisibleAndKeptInTheReport()
        {
            var report = SalesReport(out var page);
            var chart = new StiChart(new RectangleD(1, 1, 15, 10)) { Name = "Chart1" };
            chart.Legend.Visible = false;
            chart.SeriesLabels = new StiNoneLabels();
            chart.Series.Add(new StiClusteredColumnSeries { Values = new double?[] { 10, 30, 20 }, Arguments = new object[] { "North", "South", "East" } });
            var area = (StiAxisArea)chart.Area;
            area.GridLinesHor.Visible = false;
            area.GridLinesHorRight.Visible = true;
            area.GridLinesHorRight.AllowApplyStyle = false;
            area.GridLinesHorRight.Color = Color.Red;
            area.XTopAxis.Visible = true;
            area.YRightAxis.Visible = true;
            page.Components.Add(chart);

            foreach (var json in new[] { false, true })
            {
                var loaded = new StiReport();
                if (json) loaded.LoadFromJson(report.SaveToJsonString());
                else loaded.LoadFromString(report.SaveToString());
                var loadedChart = loaded.Pages[0].Components.OfType<StiChart>().Single();
                var loadedArea = (StiAxisArea)loadedChart.Area;
                Assert.True(loadedArea.GridLinesHorRight.Visible, "the right grid lines kept visible");
                Assert.Equal(Color.Red.ToArgb(), loadedArea.GridLinesHorRight.Color.ToArgb());
                Assert.True(loadedArea.XTopAxis.Visible && loadedArea.YRightAxis.Visible, "the top and right axes kept visible");

                loadedChart.Series[0].Values = new double?[] { 10, 30, 20 };
                loadedChart.Series[0].Arguments = new object[] { "North", "South", "East" };
                using (var bmp = new Bitmap(400, 300))
                {
                    var geom = (StiAxisAreaGeom)DrawChart(loadedChart, bmp);
                    var axes = geom.ChildGeoms.OfType<StiAxisGeom>().ToList();
                    Assert.Contains(axes, a => a.IsOpposite && !a.IsLeft && a.Axis == loadedArea.XTopAxis);
                    Assert.Contains(axes, a => a.IsOpposite && a.IsLeft && a.Axis == loadedArea.YRightAxis);

                    // A red line across the plot at each step of the right axis (left of the first column).
                    var plot = geom.Core.PlotRect;
                    var inner = geom.RightPositions.Where(y => y > plot.Top + 2 && y < plot.Bottom - 2).ToList();
                    Assert.NotEmpty(inner);
                    foreach (var y in inner)
                        Assert.Contains(Enumerable.Range((int)y - 1, 3), row => IsRed(bmp.GetPixel((int)plot.Left + 3, row)));

                    // Hidden, the top axis leaves its room and the right grid lines are not drawn.
                    loadedArea.XTopAxis.Visible = false;
                    loadedArea.GridLinesHorRight.Visible = false;
                    var hidden = (StiAxisAreaGeom)DrawChart(loadedChart, bmp);
                    Assert.True(hidden.Core.PlotRect.Top < plot.Top, "the plot takes the room of the hidden top axis");
                    Assert.DoesNotContain(hidden.ChildGeoms.OfType<StiAxisGeom>(), a => a.Axis == loadedArea.XTopAxis);
                    Assert.False(Enumerable.Range(0, bmp.Height).Any(row => IsRed(bmp.GetPixel((int)hidden.Core.PlotRect.Left + 3, row))));
                }
            }
        }

        [Fact]
        public void RadarInterlacingFillsEverySecondRingAndIsKeptInTheReport()
        {
            var report = SalesReport(out var page);
            var chart = new StiChart(new RectangleD(1, 1, 10, 10)) { Name = "Radar", Area = new StiRadarLineArea(), AllowApplyStyle = false };
            chart.Legend.Visible = false;
            chart.SeriesLabels = new StiNoneLabels();
            chart.Series.Add(new StiRadarLineSeries { Values = new double?[] { 40, 40, 40, 40 }, Arguments = new object[] { "A", "B", "C", "D" } });
            var area = (StiRadarArea)chart.Area;
            area.RadarStyle = StiRadarStyle.Circle;
            area.GridLinesHor.Visible = false;
            area.GridLinesVert.Visible = false;
            area.YAxis.Visible = false;
            area.XAxis.Visible = false;
            area.InterlacingHor.Visible = true;
            area.InterlacingHor.InterlacedBrush = new StiSolidBrush(Color.Red);
            page.Components.Add(chart);

            foreach (var json in new[] { false, true })
            {
                var loaded = new StiReport();
                if (json) loaded.LoadFromJson(report.SaveToJsonString());
                else loaded.LoadFromString(report.SaveToString());
                var loadedChart = loaded.Pages[0].Components.OfType<StiChart>().Single();
                loadedChart.Series[0].Values = new double?[] { 40, 40, 40, 40 };
                loadedChart.Series[0].Arguments = new object[] { "A", "B", "C", "D" };

                using (var bmp = new Bitmap(300, 300))
                {
                    var geom = (StiRadarAreaGeom)DrawChart(loadedChart, bmp);
                    var core = geom.Core;
                    // Rings of 10 up to 40: the second (10 to 20) and the fourth (30 to 40) filled, the first and third not.
                    Assert.Equal(10, core.Info.Step);
                    Color At(double value) => bmp.GetPixel((int)core.Center.X - (int)(value / core.Info.Maximum * core.Radius), (int)core.Center.Y + 5);
                    Assert.False(IsRed(At(5)), "the first ring");
                    Assert.True(IsRed(At(15)), "the second ring");
                    Assert.False(IsRed(At(25)), "the third ring");
                    Assert.True(IsRed(At(35)), "the fourth ring");
                }
            }
        }

        [Fact]
        public void ChartOnAMasterBandTakesTheRelatedRowsThatPassItsFiltersInTheOrderOfItsSort()
        {
            var data = new DataSet();
            var categories = data.Tables.Add("Categories");
            categories.Columns.Add("Category", typeof(string));
            categories.Rows.Add("A");
            categories.Rows.Add("B");
            var orders = data.Tables.Add("Orders");
            orders.Columns.Add("Category", typeof(string));
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("A", "x", 10m);
            orders.Rows.Add("B", "y", 20m);
            orders.Rows.Add("A", "z", 3m);
            orders.Rows.Add("A", "w", 7m);
            orders.Rows.Add("B", "v", 1m);
            data.Relations.Add("CategoryOrders", categories.Columns[0], orders.Columns[0]);

            var report = new StiReport();
            report.RegData(data);
            report.Dictionary.Synchronize();
            var master = new StiDataBand(new RectangleD(0, 0, 15, 10)) { Name = "MasterData", DataSourceName = "Categories" };
            var chart = new StiChart(new RectangleD(0, 0, 15, 10))
            {
                Name = "Chart1",
                DataSourceName = "Orders",
                MasterComponent = master,
                DataRelationName = "CategoryOrders",
                Sort = new[] { "ASC", "Amount" }
            };
            chart.Filters.Add(new StiFilter(StiFilterItem.Value, "Amount", StiFilterCondition.GreaterThan, "5", "", StiFilterDataType.Numeric, null));
            chart.Series.Add(new StiClusteredColumnSeries { ValueDataColumn = "Orders.Amount", ArgumentDataColumn = "Orders.Name" });
            master.Components.Add(chart);
            report.Pages[0].Components.Add(master);

            // The template read back (XML and JSON) keeps the master, relation, filters and sort of the chart.
            foreach (var json in new[] { false, true })
            {
                var loaded = new StiReport();
                if (json) loaded.LoadFromJson(report.SaveToJsonString());
                else loaded.LoadFromString(report.SaveToString());
                loaded.RegData(data);
                loaded.Render();

                var charts = loaded.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponents().OfType<StiChart>()).ToList();
                Assert.Equal(2, charts.Count);
                Assert.Equal(new double?[] { 7, 10 }, charts[0].Series[0].Values);
                Assert.Equal(new object[] { "w", "x" }, charts[0].Series[0].Arguments);
                Assert.Equal(new double?[] { 20 }, charts[1].Series[0].Values);
            }
        }

        [Fact]
        public void RadialGaugeDrawsItsNeedleAtTheValue()
        {
            var report = SalesReport(out var page);
            var gauge = new StiGauge(new RectangleD(1, 1, 10, 10)) { Name = "Gauge1" };
            StiGaugeV2InitHelper.Init(gauge, StiGaugeType.FullCircular);
            ((StiRadialScale)gauge.Scales[0]).Center = new PointF(0.5f, 0.55f);
            var needle = gauge.Scales[0].Items.OfType<StiNeedle>().Single();
            needle.Value = new StiValueExpression("{Sales.Amount * 2.5}");
            page.Components.Add(gauge);

            report.Render();

            var rendered = report.RenderedPages[0].Components.OfType<StiGauge>().Single();
            var renderedNeedle = rendered.Scales[0].Items.OfType<StiNeedle>().Single();
            // The first row: 10 * 2.5.
            Assert.Equal(25f, renderedNeedle.ValueObj);

            var scale = (StiRadialScale)rendered.Scales[0];
            var color = ((StiSolidBrush)renderedNeedle.Brush).Color;
            using (var bmp = PaintPage(report.RenderedPages[0]))
            {
                var rect = PixelRect(rendered);
                var center = new PointF(rect.X + rect.Width * scale.Center.X, rect.Y + rect.Height * scale.Center.Y);
                var length = renderedNeedle.RelativeWidth * scale.Radius * Math.Min(rect.Width, rect.Height);
                bool NeedleAt(float value)
                {
                    var angle = (scale.StartAngle + (value - scale.Minimum) / (scale.Maximum - scale.Minimum) * scale.SweepAngle) * Math.PI / 180;
                    var point = new PointF(center.X + (float)Math.Cos(angle) * length * 0.7f, center.Y + (float)Math.Sin(angle) * length * 0.7f);
                    return Near(bmp.GetPixel((int)point.X, (int)point.Y), color);
                }

                Assert.True(NeedleAt(25), "the needle points at 25");
                Assert.False(NeedleAt(50), "the needle does not point at the middle");
                Assert.False(NeedleAt(75), "the needle does not point at 75");
            }

            // Kept in the template: the scale, its elements and the needle's expression.
            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            var loadedGauge = loaded.Pages[0].Components.OfType<StiGauge>().Single();
            Assert.Equal(StiScaleMode.V2, loadedGauge.Mode);
            var loadedScale = Assert.IsType<StiRadialScale>(loadedGauge.Scales[0]);
            Assert.Equal(300f, loadedScale.SweepAngle);
            Assert.Equal(new PointF(0.5f, 0.55f), loadedScale.Center);
            Assert.Equal("{Sales.Amount * 2.5}", loadedScale.Items.OfType<StiNeedle>().Single().Value.Value);
            Assert.Same(loadedScale, loadedScale.Items[0].Scale);

            var json = new StiReport();
            json.LoadFromJson(report.SaveToJsonString());
            var jsonScale = Assert.IsType<StiRadialScale>(json.Pages[0].Components.OfType<StiGauge>().Single().Scales[0]);
            Assert.Equal(gauge.Scales[0].Items.Count, jsonScale.Items.Count);
            Assert.Equal(new PointF(0.5f, 0.55f), jsonScale.Center);
            Assert.IsType<StiNeedle>(jsonScale.Items[jsonScale.Items.Count - 1]);
        }
    

        [Fact]
        public void MapColoursTheRegionsItsDataNames()
        {
            var states = new DataTable("States");
            states.Columns.Add("Code", typeof(string));
            states.Columns.Add("Sales", typeof(double));
            states.Rows.Add("CO", 10);
            states.Rows.Add("WY", 30);
            states.Rows.Add("UT", 20);

            var report = new StiReport();
            report.RegData("States", states);
            report.Dictionary.Synchronize();
            var map = new StiMap(new RectangleD(0, 0, 18, 12))
            {
                Name = "Map1",
                MapType = StiMapType.Heatmap,
                DataFrom = StiMapSource.DataColumns,
                DataSourceName = "States",
                KeyDataColumn = "States.Code",
                ValueDataColumn = "States.Sales",
                DisplayNameType = StiDisplayNameType.None,
                ShowValue = false
            };
            report.Pages[0].Components.Add(map);

            report.Render();

            var rendered = report.RenderedPages[0].Components.OfType<StiMap>().Single();
            Assert.Equal(new[] { "CO", "WY", "UT" }, rendered.GetMapData().Select(d => d.Key).ToArray());

            var shapes = StiMapLoader.LoadResource(report, "USA", null);
            using (var bmp = PaintPage(report.RenderedPages[0]))
            {
                var rect = PixelRect(rendered);
                var scale = Math.Min(rect.Width / shapes.Width, rect.Height / shapes.Height);
                Color At(string key)
                {
                    var bounds = shapes.HashPaths[key].Rect;
                    var x = rect.X + (rect.Width - shapes.Width * scale) / 2 + (bounds.X + bounds.Width / 2) * scale;
                    var y = rect.Y + (rect.Height - shapes.Height * scale) / 2 + (bounds.Y + bounds.Height / 2) * scale;
                    return bmp.GetPixel((int)x, (int)y);
                }

                var empty = At("KS");
                Assert.True(Math.Abs(empty.R - empty.B) < 10, "a region without data is grey");
                foreach (var key in new[] { "CO", "WY", "UT" })
                    Assert.False(Near(At(key), empty), key + " is colored");

                // A heatmap: the greatest value the deepest color.
                Assert.True(At("WY").GetBrightness() < At("UT").GetBrightness() && At("UT").GetBrightness() < At("CO").GetBrightness());
            }
        }
    }
}
