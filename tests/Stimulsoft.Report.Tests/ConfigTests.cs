using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ServicesFormConfigurationKeepsTheEnabledStateOfItsServices()
        {
            // The services form switches the PDF export off and saves; opening the file again
            // gives the same services with PDF still off.
            var path = Path.GetTempFileName();
            var pdf = StiConfig.Services.OfType<StiPdfExportService>().First();
            var count = StiConfig.Services.Count;
            try
            {
                pdf.ServiceEnabled = false;
                StiConfig.Save(path);

                pdf.ServiceEnabled = true;
                StiConfig.Services.Clear();
                StiConfig.Load(path);

                Assert.Equal(count, StiConfig.Services.Count);
                Assert.False(StiConfig.Services.OfType<StiPdfExportService>().Single().ServiceEnabled);
                Assert.True(StiConfig.Services.OfType<StiHtmlExportService>().First().ServiceEnabled);

                // Without its file the configuration gives the default services, all enabled.
                File.Delete(path);
                StiConfig.Load(path);
                Assert.Equal(count, StiConfig.Services.Count);
                Assert.True(StiConfig.Services.OfType<StiPdfExportService>().Single().ServiceEnabled);
            }
            finally
            {
                pdf.ServiceEnabled = true;
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportSettingsEditorAddsTheSettingsOfTheChosenExport()
        {
            var settings = StiExportServiceHelper.GetSettingsFromService(new StiPdfExportService());
            Assert.IsType<StiPdfExportSettings>(settings);

            // The data export writes every data format: its settings are the data ones, not CSV's.
            Assert.IsType<StiDataExportSettings>(StiExportServiceHelper.GetSettingsFromService(new StiDataExportService()));
        }

        [Fact]
        public void CheckerCompilesThePackedScriptAndThrowsTheErrorOfABadOne()
        {
            // The checker compiles the report, then packs its script: the generated region keeps
            // its lines and loses its code, which the next compile writes again.
            var report = new StiReport();
            report.ScriptUpdate();
            var unpacked = report.Script;
            report.ScriptPack();
            Assert.True(report.Script.Length < unpacked.Length);
            Assert.Contains("StiReport Designer generated code", report.Script);
            report.Compile("", StiOutputType.ClassLibrary, true, true);
            Assert.NotNull(report.CompiledReport);

            report.Script = report.Script.Replace("public class", "publik class");

            var ex = Assert.ThrowsAny<System.Exception>(() => report.Compile("", StiOutputType.ClassLibrary, true, true));
            Assert.Contains("(", ex.Message);
            Assert.Null(report.CompiledReport);
        }

        [Fact]
        public void LoadedServiceListsKeepWhatIsRegisteredAndTakeTheAdaptersFromTheConfiguration()
        {
            // The SL designer registers its undo/redo service once and takes it back from the same list later.
            var undoRedo = StiConfig.GetServices(StiLoadServiceType.UndoRedo);
            var service = new StiPdfExportService();
            undoRedo.Add(service);
            try
            {
                Assert.Same(undoRedo, StiConfig.GetServices(StiLoadServiceType.UndoRedo));
                Assert.Contains(service, StiConfig.GetServices(StiLoadServiceType.UndoRedo));
                Assert.Empty(StiConfig.GetServices(StiLoadServiceType.DatabaseList));

                // The data adapters are those of the configuration.
                var adapters = StiConfig.GetServices(StiLoadServiceType.DataAdapters);
                Assert.NotEmpty(adapters);
                Assert.All(adapters, adapter => Assert.IsAssignableFrom<Stimulsoft.Report.Dictionary.StiDataAdapterService>(adapter));
            }
            finally
            {
                undoRedo.Remove(service);
            }
        }
    }
}
