using System.Data;
using System.Linq;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Helpers;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class IndicatorProgressRangeTests
    {
        private static StiReport SalesReport(out StiDashboard dashboard)
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Columns.Add("Plan", typeof(decimal));
            sales.Rows.Add("North", 10m, 20m);
            sales.Rows.Add("South", 30m, 25m);
            sales.Rows.Add("North", 15m, 20m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            return report;
        }

        [Fact]
        public void IndicatorWithManuallyEnteredDataSumsTheValuesOfEachSeries()
        {
            var report = SalesReport(out var dashboard);

            var entered = new DataTable();
            entered.Columns.Add("Series");
            entered.Columns.Add("Value");
            entered.Columns.Add("Target");
            entered.Rows.Add("A", "10", "5");
            entered.Rows.Add("A", "4", "");
            entered.Rows.Add("B", "7", "");

            var indicator = new StiIndicatorElement
            {
                Name = "Indicator1",
                DataMode = StiDataMode.ManuallyEnteringData,
                ManuallyEnteredData = StiStringsTableHelper.SaveDataTableToPackedString(entered)
            };
            dashboard.Components.Add(indicator);

            var data = StiElementDataCache.GetOrCreate(indicator);

            Assert.Equal(2, data.Rows.Count);
            var a = data.Rows.Single(r => (string)r[2] == "A");
            Assert.Equal(14m, a[0]);
            Assert.Equal(5m, a[1]);
            Assert.Null(data.Rows.Single(r => (string)r[2] == "B")[1]);
        }

        [Fact]
        public void ProgressAndRangeSelectorOverDataFieldsGroupTheirValues()
        {
            var report = SalesReport(out var dashboard);

            var progress = new StiProgressElement
            {
                Name = "Progress1",
                Value = new StiValueProgressMeter("Sum(Sales.Amount)", "Amount"),
                Target = new StiTargetProgressMeter("Max(Sales.Plan)", "Plan"),
                Series = new StiSeriesProgressMeter("Sales.Region", "Region")
            };
            dashboard.Components.Add(progress);

            var selector = new StiRangeSelectorElement
            {
                Name = "RangeSelector1",
                Arguments = new StiArgumentRangeSelectorMeter("Sales.Region", "Region")
            };
            selector.Values.Add(new StiValueRangeSelectorMeter("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(selector);

            var progressData = StiElementDataCache.GetOrCreate(progress);
            var north = progressData.Rows.Single(r => r.Contains("North"));
            Assert.Contains(25m, north);
            Assert.Contains(20m, north);

            var selectorData = StiElementDataCache.GetOrCreate(selector);
            Assert.Equal(2, selectorData.Rows.Count);
            Assert.Contains(30m, selectorData.Rows.Single(r => r.Contains("South")));
        }
    
        [Fact]
        public void RangeSelectorIsPaintedByItsPainterAsTheAreaOfItsValues()
        {
            SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var selector = new StiRangeSelectorElement
            {
                Name = "RangeSelector1",
                Width = 300,
                Height = 150,
                Arguments = new StiArgumentRangeSelectorMeter("Sales.Region", "Region")
            };
            selector.Values.Add(new StiValueRangeSelectorMeter("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(selector);

            var painter = Stimulsoft.Report.Painters.StiPainter.GetPainter(typeof(StiRangeSelectorElement), Stimulsoft.Base.StiGuiMode.Gdi);
            Assert.Equal("StiRangeSelectorElementGdiPainter", painter?.GetType().Name);

            var rect = selector.GetPaintRectangle();
            using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    painter.Paint(selector, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));

                // The area of the two regions' sums is filled in the style's accent, a colored (not gray) tint.
                var tinted = 0;
                for (var x = (int)rect.Left; x < (int)rect.Right; x++)
                    for (var y = (int)rect.Top; y < (int)rect.Bottom; y++)
                        if (bitmap.GetPixel(x, y).GetSaturation() > 0.2f) tinted++;

                Assert.True(tinted > 1000, $"{tinted} tinted pixels");
            }
        }

        [Fact]
        public void RangeSelectorExportsAsThePictureItsPainterDraws()
        {
            SalesReport(out var dashboard);
            var selector = new StiRangeSelectorElement
            {
                Name = "RangeSelector1",
                Width = 300,
                Height = 150,
                Arguments = new StiArgumentRangeSelectorMeter("Sales.Region", "Region")
            };
            selector.Values.Add(new StiValueRangeSelectorMeter("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(selector);

            var report = Stimulsoft.Dashboard.Export.StiDashboardExportTools.ExportToReport(selector, new Stimulsoft.Dashboard.Export.Settings.StiPdfDashboardExportSettings());
            var image = report.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>().SelectMany(p => p.GetComponentsList())
                .OfType<Stimulsoft.Report.Components.StiImage>().Single(i => i.Name == "RangeSelector1_Content");

            // The area of the regions' sums is painted in the style's accent, a colored (not gray) tint.
            using (var bitmap = (System.Drawing.Bitmap)image.TakeImage())
            {
                var tinted = 0;
                for (var x = 0; x < bitmap.Width; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetSaturation() > 0.2f) tinted++;

                Assert.True(tinted > 1000, $"{tinted} tinted pixels");
            }
        }

        [Fact]
        public void GaugeTakesItsValueAndItsScaleFromTheData()
        {
            var report = SalesReport(out var dashboard);

            var gauge = new Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement
            {
                Name = "Gauge1",
                Width = 200,
                Height = 200,
                CalculationMode = StiGaugeCalculationMode.MinMax,
                Value = new StiValueGaugeMeter("Sum(Sales.Amount)", "Amount")
            };
            dashboard.Components.Add(gauge);

            var scale = gauge.GetGaugeComponent().Scales.Cast<StiScaleBase>().Single();

            Assert.Equal(10f, scale.Minimum);
            Assert.Equal(30f, scale.Maximum);
            Assert.Equal(55f, scale.Items.OfType<StiIndicatorBase>().First().ValueObj);
        }
    
        [Fact]
        public void ButtonRaisesCheckedChangedAndKeepsItsEventScriptInTheReport()
        {
            var report = SalesReport(out var dashboard);
            var button = new StiButtonElement { Name = "Button1" };
            button.CheckedChangedEvent = new Stimulsoft.Report.Events.StiCheckedChangedEvent("Text1.Text = \"on\";");
            dashboard.Components.Add(button);

            var raised = 0;
            button.CheckedChanged += (sender, e) => raised++;
            button.InvokeCheckedChanged(button, System.EventArgs.Empty);
            Assert.Equal(1, raised);

            var stream = new System.IO.MemoryStream();
            report.Save(stream);
            stream.Position = 0;
            var loaded = new StiReport();
            loaded.Load(stream);

            var loadedButton = loaded.Pages.OfType<StiDashboard>().Single().Components.OfType<StiButtonElement>().Single();
            Assert.Equal("Text1.Text = \"on\";", loadedButton.CheckedChangedEvent.Script);
        }

        [Fact]
        public void ProgressIsDrawnAsABarOfItsValueOverItsTarget()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var progress = new StiProgressElement
            {
                Name = "Progress1", Left = 0, Top = 0, Width = 320, Height = 160,
                Mode = StiProgressElementMode.Linear,
                Value = new StiValueProgressMeter("Sum(Sales.Amount)", "Amount"),
                Target = new StiTargetProgressMeter("Sum(Sales.Plan)", "Plan")
            };
            dashboard.Components.Add(progress);

            var painter = Stimulsoft.Report.Painters.StiPainter.GetPainter(typeof(StiProgressElement), Stimulsoft.Base.StiGuiMode.Gdi);
            var rect = progress.GetPaintRectangle();
            using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    painter.Paint(progress, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));

                // The band (55 of 65) is drawn in the style's band color from the left, the rest of the row in its
                // track color.
                var band = Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.GetProgressStyle(progress).BandColor.ToArgb();
                var row = Enumerable.Range((int)rect.Left, (int)rect.Width).Select(x => bitmap.GetPixel(x, (int)(rect.Top + rect.Height / 2)).ToArgb()).ToList();
                var bandPixels = row.Count(c => c == band);
                Assert.InRange(bandPixels / (double)row.Count, 0.6, 0.9);
            }
        }

        [Fact]
        public void ButtonIsExportedWithItsText()
        {
            var report = SalesReport(out var dashboard);
            var button = new StiButtonElement { Name = "Button1", Left = 0, Top = 0, Width = 200, Height = 40, Text = "Apply" };
            dashboard.Components.Add(button);

            var exported = Stimulsoft.Dashboard.Export.StiDashboardExportTools.ExportToReport(button, new Stimulsoft.Dashboard.Export.Settings.StiPdfDashboardExportSettings());
            var texts = exported.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>()
                .SelectMany(p => p.GetComponentsList()).OfType<Stimulsoft.Report.Components.StiText>().Select(t => t.Text?.ToString());
            Assert.Contains("Apply", texts);
        }

        [Fact]
        public void GaugeIsExportedAsAGaugeAtItsValue()
        {
            var report = SalesReport(out var dashboard);
            var gauge = new Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement
            {
                Name = "Gauge1", Width = 200, Height = 200,
                CalculationMode = StiGaugeCalculationMode.Custom, MinimumValue = "0", MaximumValue = "100",
                Value = new StiValueGaugeMeter("Sum(Sales.Amount)", "Amount")
            };
            dashboard.Components.Add(gauge);

            var exported = Stimulsoft.Dashboard.Export.StiDashboardExportTools.ExportToReport(gauge, new Stimulsoft.Dashboard.Export.Settings.StiPdfDashboardExportSettings());
            var exportedGauge = exported.RenderedPages.Cast<Stimulsoft.Report.Components.StiPage>()
                .SelectMany(p => p.GetComponentsList()).OfType<Stimulsoft.Report.Gauge.StiGauge>().Single();
            var scale = exportedGauge.Scales.Cast<StiScaleBase>().Single();
            Assert.Equal(55f, scale.Items.OfType<StiIndicatorBase>().First().ValueObj);
        }

        [Fact]
        public void GaugeIsDrawnWithTheNeedleAtItsValue()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var gauge = new Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement
            {
                Name = "Gauge1", Left = 0, Top = 0, Width = 200, Height = 200,
                CalculationMode = StiGaugeCalculationMode.Custom, MinimumValue = "0", MaximumValue = "100",
                Value = new StiValueGaugeMeter("Sum(Sales.Amount)", "Amount")
            };
            dashboard.Components.Add(gauge);

            System.Drawing.Bitmap Paint()
            {
                StiElementDataCache.CleanCache();
                var rect = gauge.GetPaintRectangle();
                var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1);
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    Stimulsoft.Report.Painters.StiPainter.GetPainter(gauge.GetType(), Stimulsoft.Base.StiGuiMode.Gdi)
                        .Paint(gauge, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));
                return bitmap;
            }

            // The needle at 55 and at 65 (another value) is drawn at other places of the scale.
            using (var at55 = Paint())
            {
                gauge.Value = new StiValueGaugeMeter("Sum(Sales.Plan)", "Plan");
                using (var at65 = Paint())
                {
                    var differ = 0;
                    for (var x = 0; x < at55.Width; x++)
                        for (var y = 0; y < at55.Height; y++)
                            if (at55.GetPixel(x, y) != at65.GetPixel(x, y)) differ++;
                    Assert.True(differ > 50, $"{differ} pixels differ");
                }
            }
        }

        [Fact]
        public void IndicatorArrowRisesWhereTheValueReachesItsTarget()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var indicator = new StiIndicatorElement
            {
                Name = "Indicator1", Left = 0, Top = 0, Width = 240, Height = 120,
                Value = new StiValueIndicatorMeter("Sum(Sales.Amount)", "Amount"),
                Target = new StiTargetIndicatorMeter("Sum(Sales.Plan)", "Plan")
            };
            dashboard.Components.Add(indicator);

            int CountPixels(System.Drawing.Color color)
            {
                StiElementDataCache.CleanCache();
                var rect = indicator.GetPaintRectangle();
                using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
                {
                    using (var g = System.Drawing.Graphics.FromImage(bitmap))
                        Stimulsoft.Report.Painters.StiPainter.GetPainter(indicator.GetType(), Stimulsoft.Base.StiGuiMode.Gdi)
                            .Paint(indicator, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));
                    var count = 0;
                    for (var x = 0; x < bitmap.Width; x++)
                        for (var y = 0; y < bitmap.Height; y++)
                            if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) count++;
                    return count;
                }
            }

            // 55 against the plan of 65 falls (red); against the largest plan, 25, it rises (green).
            var positive = Stimulsoft.Dashboard.Visuals.Indicator.StiIndicatorVisual.PositiveColor;
            var negative = Stimulsoft.Dashboard.Visuals.Indicator.StiIndicatorVisual.NegativeColor;
            Assert.True(CountPixels(negative) > 20 && CountPixels(positive) == 0);

            indicator.Target = new StiTargetIndicatorMeter("Max(Sales.Plan)", "Plan");
            Assert.True(CountPixels(positive) > 20 && CountPixels(negative) == 0);
        }

        [Fact]
        public void NumberBoxIsDrawnWithItsValue()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var numberBox = new Stimulsoft.Dashboard.Components.NumberBox.StiNumberBoxElement
            {
                Name = "NumberBox1", Left = 0, Top = 0, Width = 200, Height = 40, InitialValue = "20"
            };
            numberBox.ValueMeter = new Stimulsoft.Dashboard.Components.NumberBox.StiValueNumberBoxMeter("Sales.Amount", "Amount");
            dashboard.Components.Add(numberBox);

            var rect = numberBox.GetPaintRectangle();
            using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    Stimulsoft.Report.Painters.StiPainter.GetPainter(numberBox.GetType(), Stimulsoft.Base.StiGuiMode.Gdi)
                        .Paint(numberBox, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));
                }

                // The value is written in dark ink in the box, left of its drop-down arrow (thin faces give fewer pixels).
                var dark = 0;
                for (var x = 0; x < bitmap.Width - 30; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                Assert.True(dark > 10, $"{dark} dark pixels");
            }
        }

        [Fact]
        public void DatePickerIsDrawnWithTheDateOfItsFilter()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Zoom = 1;
            var datePicker = new Stimulsoft.Dashboard.Components.DatePicker.StiDatePickerElement { Name = "DatePicker1", Left = 0, Top = 0, Width = 240, Height = 40 };
            datePicker.UserFilters.Add(new StiDataFilterRule { Condition = StiDataFilterCondition.EqualTo, Value = "01/15/2024" });
            dashboard.Components.Add(datePicker);

            var rect = datePicker.GetPaintRectangle();
            using (var bitmap = new System.Drawing.Bitmap((int)rect.Right + 1, (int)rect.Bottom + 1))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    Stimulsoft.Report.Painters.StiPainter.GetPainter(datePicker.GetType(), Stimulsoft.Base.StiGuiMode.Gdi)
                        .Paint(datePicker, new Stimulsoft.Report.Events.StiPaintEventArgs(g, Stimulsoft.Base.Drawing.RectangleD.Empty));
                }

                // The date is written in dark ink at the left of the box, before its button.
                var dark = 0;
                for (var x = 0; x < bitmap.Width / 2; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.4f) dark++;
                Assert.True(dark > 20, $"{dark} dark pixels");
            }
        }

        [Fact]
        public void DatePickerOnARangeVariableGivenByExpressionsTakesTheirRange()
        {
            var report = SalesReport(out var dashboard);
            report.Dictionary.Variables.Add(new Stimulsoft.Report.Dictionary.StiVariable("", "Period", "Period", "", typeof(DateTimeRange), "", false,
                Stimulsoft.Report.Dictionary.StiVariableInitBy.Expression, false)
            {
                InitByExpressionFrom = "DateTime.Parse(\"2026-02-01\")",
                InitByExpressionTo = "DateTime.Parse(\"2026-02-28\")"
            });
            var datePicker = new Stimulsoft.Dashboard.Components.DatePicker.StiDatePickerElement
            {
                ValueMeter = new Stimulsoft.Dashboard.Components.DatePicker.StiValueDatePickerMeter("Period", "Period")
            };
            dashboard.Components.Add(datePicker);

            var range = (DateTimeRange)Stimulsoft.Dashboard.Components.DatePicker.StiDatePickerHelper.GetDefaultValue(datePicker);
            Assert.Equal((new System.DateTime(2026, 2, 1), new System.DateTime(2026, 2, 28)), (range.FromDate, range.ToDate));
        }

        [Fact]
        public void RangeSelectorStartsAtItsInitialRangeInsideTheData()
        {
            SalesReport(out var dashboard);
            var selector = new StiRangeSelectorElement
            {
                Name = "RangeSelector1",
                Arguments = new StiArgumentRangeSelectorMeter("Sales.Amount", "Amount"),
                InitialValue = "12",
                InitialToValue = "20"
            };
            dashboard.Components.Add(selector);

            var range = StiRangeSelectorHelper.GetRangeInitialValue(selector);
            Assert.Equal(12m, range.From);
            Assert.Equal(20m, range.To);

            // Without an initial range the selection spans the data (10 to 30).
            selector.InitialValue = selector.InitialToValue = "";
            range = StiRangeSelectorHelper.GetRangeInitialValue(selector);
            Assert.Equal(10m, range.From);
            Assert.Equal(30m, range.To);
        }

        [Fact]
        public void IndicatorOfSeveralSeriesIsPaintedIntoAZeroSizedViewWithoutHanging()
        {
            SalesReport(out var dashboard);
            var indicator = new StiIndicatorElement
            {
                Name = "Indicator1",
                Value = new StiValueIndicatorMeter("Sum(Sales.Amount)", "Amount"),
                Series = new StiSeriesIndicatorMeter("Sales.Region", "Region")
            };
            dashboard.Components.Add(indicator);
            var data = StiElementDataCache.GetOrCreate(indicator);

            // The viewer lays the atom out over its control, here one of no size yet.
            var painted = System.Threading.Tasks.Task.Run(() =>
            {
                using (var bitmap = new System.Drawing.Bitmap(1, 1))
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    Stimulsoft.Dashboard.Drawing.Atoms.StiElementAtom.PaintElement(g, new Stimulsoft.Base.Drawing.RectangleD(0, 0, 0, 0), indicator, data);
            });
            Assert.True(painted.Wait(20000), "the layout of the indicators does not end");
        }

        [Fact]
        public void IndicatorKeepsAGeneralTargetFormatInJson()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Components.Add(new StiIndicatorElement
            {
                Name = "Indicator1",
                TargetFormat = new Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService()
            });

            var loaded = new StiReport();
            loaded.LoadFromJson(report.SaveToJsonString());

            var indicator = (StiIndicatorElement)loaded.GetComponentByName("Indicator1");
            Assert.IsType<Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService>(indicator.TargetFormat);
        }

        /// <summary>
        /// An element of an application screen asked for its summary and then for its full data gets the rows that its
        /// transformation's filter keeps the second time.
        /// </summary>
        [Fact]
        public void ScreenElementAskedForItsSummaryThenItsFullDataGetsItsTransformFilters()
        {
            SalesReport(out var dashboard);
            var progress = new ScreenProgressElement
            {
                Name = "Progress1",
                Value = new StiValueProgressMeter("Sum(Sales.Amount)", "Amount"),
                Series = new StiSeriesProgressMeter("Sales.Region", "Region")
            };
            progress.TransformFilters.Add(new StiDataFilterRule { Path = "Sales.Region", Condition = StiDataFilterCondition.EqualTo, Value = "North" });
            dashboard.Components.Add(progress);
            Stimulsoft.Report.App.StiElementUIDataCache.CleanCache(null);

            Assert.Equal(2, Stimulsoft.Report.App.StiElementUIDataCache.GetOrCreate(progress, StiDataRequestOption.Summary).Rows.Count);
            Assert.Single(Stimulsoft.Report.App.StiElementUIDataCache.GetOrCreate(progress, StiDataRequestOption.All).Rows);
        }

        private class ScreenProgressElement : StiProgressElement, Stimulsoft.Report.App.IStiElementUI
        {
        }
    }
}
