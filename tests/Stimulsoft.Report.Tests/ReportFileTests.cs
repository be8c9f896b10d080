using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Report.Tests
{
    public class ReportFileTests
    {
        private static StiReport MakeReport()
        {
            var report = new StiReport { ReportName = "Orders" };
            var page = report.Pages[0];

            var band = new StiDataBand(new RectangleD(0, 1, page.Width, 1)) { Name = "DataOrders", DataSourceName = "Orders", FilterMode = StiFilterMode.Or };
            band.Filters.Add(new StiFilter(StiFilterItem.Value, "Name", StiFilterCondition.NotEqualTo, "Zed", "", StiFilterDataType.String, ""));
            band.Border = new StiAdvancedBorder { BottomSide = new StiBorderSide(Color.Red, 2, StiPenStyle.Dash) };
            page.Components.Add(band);
            page.Components.Add(new StiDataBand(new RectangleD(0, 2, page.Width, 1)) { Name = "DataLines", DataSourceName = "Lines", MasterComponent = band });

            var text = new StiText(new RectangleD(0, 0, 4, 0.6), "{Orders.Name}") { Name = "TextName", HorAlignment = StiTextHorAlignment.Right };
            text.Font = new Font("Arial", 12, FontStyle.Bold);
            text.Brush = new StiSolidBrush(Color.LightGray);
            text.Border = new StiBorder(StiBorderSides.All, Color.Black, 1, StiPenStyle.Solid);
            text.Conditions.Add(new StiCondition { Column = "Name", Value1 = "Anna", TextColor = Color.Blue, BorderSides = StiConditionBorderSides.Top });
            band.Components.Add(text);

            page.Components.Add(new StiShape(new RectangleD(0, 3, 1, 1)) { Name = "Mark", ShapeType = new StiArrowShapeType { Direction = StiShapeDirection.Left } });
            page.Components.Add(new StiImage(new RectangleD(2, 3, 1, 1)) { Name = "Logo", Image = new Bitmap(3, 2) });

            return report;
        }

        private static void AssertSameTemplate(StiReport report)
        {
            Assert.Equal("Orders", report.ReportName);
            Assert.Equal(1, report.Pages.Count);

            var band = report.GetComponentByName("DataOrders") as StiDataBand;
            Assert.NotNull(band);
            Assert.Equal("Orders", band.DataSourceName);
            Assert.Equal(StiFilterMode.Or, band.FilterMode);
            var filter = Assert.Single(band.Filters);
            Assert.Equal("Name", filter.Column);
            Assert.Equal(StiFilterCondition.NotEqualTo, filter.Condition);
            Assert.Equal("Zed", filter.Value1);
            Assert.Equal(2d, Assert.IsType<StiAdvancedBorder>(band.Border).BottomSide.Size);
            Assert.Same(band, ((StiDataBand)report.GetComponentByName("DataLines")).MasterComponent);

            var text = report.GetComponentByName("TextName") as StiText;
            Assert.NotNull(text);
            Assert.Same(band, text.Parent);
            Assert.Equal("{Orders.Name}", text.Text.Value);
            Assert.Equal(StiTextHorAlignment.Right, text.HorAlignment);
            Assert.Equal(12f, text.Font.Size);
            Assert.True(text.Font.Bold);
            Assert.Equal(4d, text.Width, 3);
            Assert.Equal(Color.LightGray.ToArgb(), Assert.IsType<StiSolidBrush>(text.Brush).Color.ToArgb());
            Assert.Equal(StiBorderSides.All, text.Border.Side);
            Assert.Equal(Color.Black.ToArgb(), text.Border.Color.ToArgb());
            var shape = Assert.IsType<StiArrowShapeType>((report.GetComponentByName("Mark") as StiShape)?.ShapeType);
            Assert.Equal(StiShapeDirection.Left, shape.Direction);
            Assert.Equal(new Size(3, 2), (report.GetComponentByName("Logo") as StiImage)?.Image?.Size);
            var condition = Assert.IsType<StiCondition>(Assert.Single(text.Conditions));
            Assert.Equal("Anna", condition.Value1);
            Assert.Equal(Color.Blue.ToArgb(), condition.TextColor.ToArgb());
            Assert.Equal(StiConditionBorderSides.Top, condition.BorderSides);
        }

        [Fact]
        public void TemplateRoundTripsThroughMrt()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mrt");
            try
            {
                MakeReport().Save(path);

                var report = new StiReport();
                report.Load(path);

                AssertSameTemplate(report);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Where the system draws another family for a font (Mono: DejaVu Sans or Nimbus Sans for Arial), the template,
        /// its JSON and the rendered document still name the font it was given.
        /// </summary>
        [Fact]
        public void SavedTemplateAndDocumentKeepTheFontNamesTheyHold()
        {
            var report = new StiReport();
            var font = new Font("Arial", 12, FontStyle.Bold);
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 4, 1), "Title") { Name = "Title", Font = font });
            report.Render(false);

            foreach (var saved in new[] { report.SaveToString(), report.SaveToJsonString(), report.SaveDocumentToString() })
            {
                Assert.Contains("Arial", saved);
                if (font.Name != "Arial") Assert.DoesNotContain(font.Name, saved);
            }
        }

        [Fact]
        public void TemplateRoundTripsThroughJson()
        {
            var report = new StiReport();
            report.LoadFromJson(MakeReport().SaveToJsonString());

            AssertSameTemplate(report);
        }

        [Fact]
        public void TemplateRoundTripsThroughPackedMrz()
        {
            var bytes = MakeReport().SavePackedReportToByteArray();

            var report = new StiReport();
            report.LoadPackedReport(bytes);

            AssertSameTemplate(report);
        }

        [Fact]
        public void EncryptedMrxNeedsItsPassword()
        {
            var bytes = MakeReport().SaveEncryptedReportToByteArray("secret");

            var report = new StiReport();
            report.LoadEncryptedReport(bytes, "secret");
            AssertSameTemplate(report);

            Assert.ThrowsAny<Exception>(() => new StiReport().LoadEncryptedReport(bytes, "wrong"));
            Assert.ThrowsAny<Exception>(() => new StiReport().Load(bytes));
        }

        [Fact]
        public void SavedTemplateOpensAgainInTheFormatItWasSavedIn()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                var services = Stimulsoft.Report.SaveLoad.StiSLService.GetReportSLServices(Stimulsoft.Report.SaveLoad.StiSLActions.Save);
                var saved = new[]
                {
                    (Path.Combine(dir, "a.mrt"), Stimulsoft.Report.SaveLoad.StiReportSaveFormatId.XmlTemplate, (Action<string>)(path => MakeReport().Save(services.OfType<Stimulsoft.Report.SaveLoad.StiXmlReportSLService>().First(), path))),
                    (Path.Combine(dir, "b.mrt"), Stimulsoft.Report.SaveLoad.StiReportSaveFormatId.JsonTemplate, path => MakeReport().Save(services.OfType<Stimulsoft.Report.SaveLoad.StiJsonReportSLService>().First(), path)),
                    (Path.Combine(dir, "c.mrz"), Stimulsoft.Report.SaveLoad.StiReportSaveFormatId.PackedTemplate, path => MakeReport().Save(services.OfType<Stimulsoft.Report.SaveLoad.CydeRoedReportSLService>().First(), path)),
                    (Path.Combine(dir, "d.mrx"), Stimulsoft.Report.SaveLoad.StiReportSaveFormatId.EncryptedTemplate, path => MakeReport().SaveEncryptedReport(path, "secret"))
                };

                foreach (var (path, format, save) in saved)
                {
                    save(path);

                    // The designer opens the file as its open dialog does and offers the same format on the next save.
                    var report = new StiReport();
                    var encrypted = StiReport.IsEncryptedFile(path);
                    if (encrypted) report.LoadEncryptedReport(path, "secret");
                    else report.Load(path);
                    report.SaveFormat = Stimulsoft.Report.SaveLoad.StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, encrypted);

                    AssertSameTemplate(report);
                    Assert.Equal(format, report.SaveFormat);
                    Assert.Equal(format, Stimulsoft.Report.SaveLoad.StiReportSaveFormatHelper.GetDefaultFormatId(new StiDesignerInfo(report), report, false));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The open dialog's filter of the templates pairs each format with its files' pattern (no language file ships, so
        /// the format's name is its key).
        /// </summary>
        [Fact]
        public void TheTemplatesFilterGivesEachFormatItsPattern()
        {
            var parts = Stimulsoft.Report.SaveLoad.StiSLService.GetReportFilters(Stimulsoft.Report.SaveLoad.StiSLActions.Open).Split('|');
            Assert.Equal(new[] { "*.mrt", "*.mrt", "*.mrz", "*.mrx" }, parts.Where((part, index) => index % 2 == 1));
        }

        [Fact]
        public void SavedPageIsAddedToAnotherReportInItsUnit()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pg");
            try
            {
                var source = MakeReport();
                var page = source.Pages[0];
                page.ReportUnit = page.Unit;
                page.Save(Stimulsoft.Report.SaveLoad.StiSLService.GetPageSLServices(Stimulsoft.Report.SaveLoad.StiSLActions.Save)[0], path);

                // The other report measures in inches: the page read back is converted from centimetres.
                var report = new StiReport { ReportUnit = StiReportUnitType.Inches };
                var loaded = new StiPage(report);
                report.Pages.Add(loaded);
                loaded.Load(Stimulsoft.Report.SaveLoad.StiSLService.GetPageSLServices(Stimulsoft.Report.SaveLoad.StiSLActions.Open)[0], path);
                Assert.IsType<Stimulsoft.Report.Units.StiCentimetersUnit>(loaded.ReportUnit);
                loaded.Convert(loaded.ReportUnit, report.Unit);

                var text = report.GetComponentByName("TextName") as StiText;
                Assert.NotNull(text);
                Assert.Equal("{Orders.Name}", text.Text.Value);
                Assert.Equal(4 / 2.54, text.Width, 3);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TemplateSavedWithItsDataRendersWithoutTheData()
        {
            var orders = new System.Data.DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Rows.Add("Anna");
            orders.Rows.Add("Boris");

            var report = MakeReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            // The designer saves "with data" from a copy, so the report keeps reading its own data.
            var copy = (StiReport)report.Clone();
            Stimulsoft.Report.Helpers.StiDataResourceHelper.SaveSnapshot(copy);
            Assert.Empty(report.Dictionary.Resources.Cast<Stimulsoft.Report.Dictionary.StiResource>());

            var loaded = new StiReport();
            loaded.Load(copy.SaveToByteArray());
            loaded.Render();

            var texts = loaded.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value);
            Assert.Equal(new[] { "Anna", "Boris" }, texts);
        }

        [Fact]
        public void RenderedDocumentRoundTripsThroughMdcMdzMdx()
        {
            var orders = new System.Data.DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Rows.Add("Anna");
            orders.Rows.Add("Boris");

            var report = MakeReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            // A calculated value of a property typed object keeps its type in a document.
            ((StiDataBand)report.GetComponentByName("DataOrders")).Components.Add(new StiCheckBox(new RectangleD(5, 0, 0.5, 0.5)) { Checked = new StiCheckedExpression("{Orders.Name == \"Boris\"}") });
            report.Render();

            var packed = report.SavePackedDocumentToByteArray();
            var encrypted = report.SaveEncryptedDocumentToByteArray("secret");
            var loaded = new[] { new StiReport(), new StiReport(), new StiReport() };
            loaded[0].LoadDocument(report.SaveDocumentToByteArray());
            loaded[1].LoadPackedDocument(packed);
            loaded[2].LoadEncryptedDocument(encrypted, "secret");

            foreach (var document in loaded)
            {
                Assert.True(document.IsDocument);
                Assert.Equal(report.RenderedPages.Count, document.RenderedPages.Count);
                var texts = document.RenderedPages[0].GetComponents().OfType<StiText>().ToList();
                Assert.Equal(new[] { "Anna", "Boris" }, texts.Select(t => t.Text.Value));
                // Boris's: Anna's brush is the condition's
                Assert.Equal(Color.LightGray.ToArgb(), Assert.IsType<StiSolidBrush>(texts[1].Brush).Color.ToArgb());
                Assert.Equal(new object[] { false, true }, document.RenderedPages[0].GetComponents().OfType<StiCheckBox>().Select(c => c.CheckedValue));
            }
            Assert.ThrowsAny<Exception>(() => new StiReport().LoadEncryptedDocument(encrypted, "wrong"));
        }

        [Fact]
        public void StyleFileLoads()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sts");
            try
            {
                var source = new StiReport();
                source.Styles.Add(new StiStyle("Header") { Font = new Font("Arial", 14), Brush = new StiSolidBrush(Color.Navy) });
                source.Styles.Save(path);

                var report = new StiReport();
                report.Styles.Load(path);

                var style = report.Styles["Header"] as StiStyle;
                Assert.NotNull(style);
                Assert.Equal(14f, style.Font.Size);
                Assert.Equal(Color.Navy.ToArgb(), ((StiSolidBrush)style.Brush).Color.ToArgb());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
