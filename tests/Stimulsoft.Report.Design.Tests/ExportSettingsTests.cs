using System.IO;
using System.Linq;
using Stimulsoft.Report.Export;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ExportSettingsTests
    {
        private static StiExportSettingsList NewSettings()
        {
            return new StiExportSettingsList
            {
                new StiPdfExportSettings { ImageQuality = 0.5f, EmbeddedFonts = false },
                new StiTxtExportSettings { DrawBorder = false }
            };
        }

        private static void AssertSame(StiExportSettingsList settings)
        {
            Assert.Equal(2, settings.Count);
            var pdf = Assert.IsType<StiPdfExportSettings>(settings[0]);
            Assert.Equal(0.5f, pdf.ImageQuality);
            Assert.False(pdf.EmbeddedFonts);
            Assert.False(Assert.IsType<StiTxtExportSettings>(settings[1]).DrawBorder);
        }

        [Fact]
        public void TheReportsExportSettingsAreKeptInItsFileAndInAJsonFile()
        {
            var report = new StiReport { ExportSettings = NewSettings() };
            report.PreviewSettings &= ~(int)StiPreviewSettings.HideUnlistedExportsInTheViewer;

            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            AssertSame(loaded.ExportSettings);
            Assert.Equal(0, loaded.PreviewSettings & (int)StiPreviewSettings.OnlyExportSettings);

            var fromJson = new StiReport();
            fromJson.LoadFromJson(report.SaveToJsonString());
            AssertSame(fromJson.ExportSettings);

            var path = Path.GetTempFileName();
            try
            {
                report.ExportSettings.SaveToFile(path);
                var list = new StiExportSettingsList { new StiRtfExportSettings() };
                list.LoadFromFile(path);
                AssertSame(list);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal(string.Empty, new StiReport().ExportSettingsString);
        }
    }
}
