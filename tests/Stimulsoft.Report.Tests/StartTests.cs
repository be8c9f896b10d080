using System;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// What the designer programs' starts ask of the engine.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void ReportSavedAfterAFailureIsListedForRestoring()
        {
            // The user's local application data folder (XDG_DATA_HOME under Mono) is a folder of the test.
            var oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var folder = Path.Combine(Path.GetTempPath(), "sti-unsaved-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                // As the designer start's unhandled-exception handler saves the open report.
                var report = new StiReport { ReportName = "Invoices" };
                report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 4, 1), "Kept") { Name = "TextKept" });
                report.Save(StiUnsaveReportRepository.GetReportPath(report.ReportName));

                var path = Assert.Single(StiUnsaveReportRepository.GetReportPaths());
                Assert.Equal("Invoices.mrt", Path.GetFileName(path));

                var restored = new StiReport();
                restored.Load(path);
                Assert.NotNull(restored.GetComponentByName("TextKept"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BlankDashboardWithoutTheDashboardsAssemblyIsNotSupported()
        {
            // "-runwizard=blankdashboard": the start answers this exception with its "not supported" form.
            Assert.Throws<StiDashboardNotSupportedException>(() => StiReport.CreateNewDashboard());
        }

        [Fact]
        public void DesignWithoutTheDesignerAssemblySaysSo()
        {
            // The reports browser's Design button: the engine finds the designer window by its type name.
            var error = Assert.Throws<Exception>(() => new StiReport().Design());
            Assert.Equal("Assembly 'Stimulsoft.Report.Design' is not found", error.Message);
        }
    }
}
