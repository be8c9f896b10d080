using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class StyleTests
    {
        /// <summary>
        /// A cross-tab style kept in a styles file (.sts) opens again, and applied to a cross-tab it names the style
        /// and colors the fields, whose colors the rendered cells take; a field added later takes them too.
        /// </summary>
        /// <summary>
        /// ApplyStyles (the style designer's OK) gives each component the settings of the style it names.
        /// </summary>
        [Fact]
        public void ApplyStylesGivesAComponentItsStylesSettings()
        {
            var report = new StiReport();
            report.Styles.Add(new StiStyle("Title") { TextBrush = new StiSolidBrush(Color.Red) });
            var text = new StiText { Name = "Heading", ComponentStyle = "Title" };
            report.Pages[0].Components.Add(text);

            report.ApplyStyles();

            Assert.Equal(Color.Red.ToArgb(), ((StiSolidBrush)text.TextBrush).Color.ToArgb());
        }

        /// <summary>
        /// ApplyStyleCollection (the invoice wizards' theme) gives each component the style of the collection whose
        /// conditions it meets (the band it stands in, its kind) and a data band the collection's odd-row style; styles
        /// of other collections are not taken.
        /// </summary>
        [Fact]
        public void ApplyStyleCollectionGivesComponentsTheStylesWhoseConditionsTheyMeet()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var header = new StiHeaderBand { Name = "Header" };
            var headerText = new StiText { Name = "HeaderText" };
            header.Components.Add(headerText);
            var data = new StiDataBand { Name = "Data" };
            var dataText = new StiText { Name = "DataText" };
            data.Components.Add(dataText);
            page.Components.Add(header);
            page.Components.Add(data);

            StiStyle Style(string name, string collection, StiStyleComponentPlacement placement)
            {
                var style = new StiStyle(name) { CollectionName = collection };
                style.Conditions.Add(new StiStyleCondition
                {
                    Type = StiStyleConditionType.Placement | StiStyleConditionType.ComponentType,
                    Placement = placement,
                    ComponentType = StiStyleComponentType.Text
                });
                return style;
            }
            report.Styles.Add(Style("OtherHeader", "Other", StiStyleComponentPlacement.Header));
            report.Styles.Add(Style("BlueHeader", "Blue", StiStyleComponentPlacement.Header));
            report.Styles.Add(Style("BlueData", "Blue", StiStyleComponentPlacement.Data));
            var odd = new StiStyle("BlueOdd") { CollectionName = "Blue" };
            odd.Conditions.Add(new StiStyleCondition { Type = StiStyleConditionType.Placement, Placement = StiStyleComponentPlacement.OddStyle });
            report.Styles.Add(odd);

            report.ApplyStyleCollection("Blue");

            Assert.Equal("BlueHeader", headerText.ComponentStyle);
            Assert.Equal("BlueData", dataText.ComponentStyle);
            Assert.Equal("BlueOdd", data.OddStyle);
            Assert.True(string.IsNullOrEmpty(header.ComponentStyle));
        }

        [Fact]
        public void ACrossTabStyleFromAStylesFileColorsTheCellsOfItsCrossTab()
        {
            var path = Path.GetTempFileName();
            var styles = new StiStylesCollection();
            try
            {
                var saved = new StiStylesCollection { new StiCrossTabStyle("Blue") { Color = Color.Navy } };
                new StiStylesSheet(saved).Save(path);
                new StiStylesSheet(styles).Load(path);
            }
            finally
            {
                File.Delete(path);
            }
            var style = Assert.IsType<StiCrossTabStyle>(styles["Blue"]);
            Assert.Equal(Color.Navy.ToArgb(), style.Color.ToArgb());

            var table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("West", 30m);
            table.Rows.Add("East", 20m);
            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            report.RegData(table.TableName, table);
            report.Dictionary.Synchronize();
            report.Styles.Add(style);

            var crossTab = new StiCrossTab(new RectangleD(0, 0, 400, 100)) { Name = "CrossTab1", DataSourceName = "Sales" };
            var rowTotal = new StiCrossRowTotal { Name = "RowTotal" };
            crossTab.Components.Add(new StiCrossRow { Name = "Row", Value = new StiExpression("{Sales.Region}"), TotalGuid = rowTotal.Guid = "r1" });
            crossTab.Components.Add(new StiCrossSummary { Name = "Sum", Value = new StiExpression("{Sales.Amount}") });
            crossTab.Components.Add(rowTotal);
            var band = new StiReportTitleBand(new RectangleD(0, 0, 700, 100)) { Name = "Title" };
            band.Components.Add(crossTab);
            report.Pages[0].Components.Add(band);

            style.SetStyleToComponent(crossTab);
            Assert.Equal("Blue", crossTab.CrossTabStyle);

            var title = new StiCrossTitle { Name = "Title1" };
            crossTab.ApplyFieldStyle(title, true);
            Assert.Equal(StiColorUtils.Light(Color.Navy, 50).ToArgb(), StiBrush.ToColor(title.Brush).ToArgb());

            report.Render(false);
            var cells = report.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponentsList().Cast<StiComponent>())
                .OfType<StiCrossTab>().Single().Components.Cast<StiText>().ToList();
            var totalCell = cells.Single(c => c.Text.Value == "Total");
            Assert.Equal(Color.Navy.ToArgb(), StiBrush.ToColor(totalCell.Brush).ToArgb());
            Assert.Equal(Color.White.ToArgb(), StiBrush.ToColor(cells.Single(c => c.Text.Value == "30").Brush).ToArgb());
        }

        /// <summary>
        /// The gauge, map, progress and cards styles of a report are kept in its .mrt and in JSON with their settings.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GaugeMapProgressAndCardsStylesAreKeptInTheReport(bool json)
        {
            var report = new StiReport();
            report.Styles.Add(new StiGaugeStyle("Gauge") { Brush = new StiSolidBrush(Color.Navy), TickLabelMajorTextBrush = new StiSolidBrush(Color.Gold) });
            report.Styles.Add(new StiMapStyle("Map") { Colors = new[] { Color.Red, Color.Blue }, BorderSize = 2 });
            report.Styles.Add(new StiProgressStyle("Progress") { BandColor = Color.Green });
            report.Styles.Add(new StiCardsStyle("Cards") { LineColor = Color.Purple });

            var loaded = new StiReport();
            if (json)
                loaded.LoadFromJson(report.SaveToJsonString());
            else
            {
                using (var stream = new MemoryStream())
                {
                    report.Save(stream);
                    loaded.Load(stream.ToArray());
                }
            }

            var gauge = Assert.IsType<StiGaugeStyle>(loaded.Styles["Gauge"]);
            Assert.Equal(Color.Navy.ToArgb(), StiBrush.ToColor(gauge.Brush).ToArgb());
            Assert.Equal(Color.Gold.ToArgb(), StiBrush.ToColor(gauge.TickLabelMajorTextBrush).ToArgb());
            var map = Assert.IsType<StiMapStyle>(loaded.Styles["Map"]);
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, map.Colors.Select(c => c.ToArgb()).ToArray());
            Assert.Equal(2d, map.BorderSize);
            Assert.Equal(Color.Green.ToArgb(), Assert.IsType<StiProgressStyle>(loaded.Styles["Progress"]).BandColor.ToArgb());
            Assert.Equal(Color.Purple.ToArgb(), Assert.IsType<StiCardsStyle>(loaded.Styles["Cards"]).LineColor.ToArgb());
        }

        /// <summary>
        /// A built-in gauge style that the designers list, applied to a gauge, gives the gauge, its scale and needle
        /// its colors; the report's .mrt (and JSON) keeps the style and the colors.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ABuiltInGaugeStyleColorsItsGaugeAndIsKeptInTheReport(bool json)
        {
            var report = new StiReport();
            var gauge = new StiGauge(new RectangleD(1, 1, 10, 10)) { Name = "Gauge1" };
            StiGaugeV2InitHelper.Init(gauge, StiGaugeType.FullCircular);
            report.Pages[0].Components.Add(gauge);

            var dark = StiOptions.Services.GaugeStyles.OfType<StiGaugeStyleXF27>().Single();
            dark.SetStyleToComponent(gauge);

            var orange = Color.FromArgb(255, 163, 72).ToArgb();
            Assert.NotSame(dark, gauge.Style);
            Assert.Equal(Color.FromArgb(51, 51, 51).ToArgb(), StiBrush.ToColor(gauge.Brush).ToArgb());
            Assert.Equal(orange, StiBrush.ToColor(gauge.Scales[0].Items.OfType<StiNeedle>().Single().Brush).ToArgb());

            var loaded = new StiReport();
            if (json)
                loaded.LoadFromJson(report.SaveToJsonString());
            else
            {
                using (var stream = new MemoryStream())
                {
                    report.Save(stream);
                    loaded.Load(stream.ToArray());
                }
            }

            var loadedGauge = loaded.Pages[0].Components.OfType<StiGauge>().Single();
            Assert.IsType<StiGaugeStyleXF27>(loadedGauge.Style);
            Assert.Equal(Color.FromArgb(51, 51, 51).ToArgb(), StiBrush.ToColor(loadedGauge.Brush).ToArgb());
            Assert.Equal(orange, StiBrush.ToColor(loadedGauge.Scales[0].Items.OfType<StiNeedle>().Single().Brush).ToArgb());
        }

        /// <summary>
        /// One of the chart styles of the chart form's styles tab, applied to a chart, colors its series in turn with
        /// the style's colors; the report's .mrt (and JSON) keeps the style, which colors a series added later.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AChartStyleOfTheStylesTabColorsTheSeriesAndIsKeptInTheReport(bool json)
        {
            var report = new StiReport();
            var chart = new StiChart(new RectangleD(1, 1, 10, 8)) { Name = "Chart1" };
            chart.Series.Add(new StiClusteredColumnSeries());
            chart.Series.Add(new StiClusteredColumnSeries());
            report.Pages[0].Components.Add(chart);

            var style = StiOptions.Services.ChartStyles.OfType<StiStyle31>().Single();
            style.SetStyleToComponent(chart);

            var colors = style.Core.StyleColors;
            Color SeriesColor(StiChart c, int index) => ((StiSolidBrush)((StiClusteredColumnSeries)c.Series[index]).Brush).Color;
            Assert.Equal(colors[0], SeriesColor(chart, 0));
            Assert.Equal(colors[1], SeriesColor(chart, 1));

            var loaded = new StiReport();
            if (json)
                loaded.LoadFromJson(report.SaveToJsonString());
            else
                loaded.LoadFromString(report.SaveToString());

            var loadedChart = loaded.Pages[0].Components.OfType<StiChart>().Single();
            Assert.IsType<StiStyle31>(loadedChart.Style);
            Assert.True(loadedChart.Style.CompareChartStyle(style));
            loadedChart.Series.Add(new StiClusteredColumnSeries());
            loadedChart.ApplyStyle();
            Assert.Equal(colors[1], SeriesColor(loadedChart, 1));
            Assert.Equal(colors[2], SeriesColor(loadedChart, 2));
        }
    }
}
