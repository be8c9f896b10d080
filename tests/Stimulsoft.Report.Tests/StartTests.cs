using System;
using System.IO;
using System.Linq;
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
            // As the designer start's unhandled-exception handler saves the open report.
            var report = new StiReport { ReportName = "Unsaved " + Guid.NewGuid().ToString("N") };
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 4, 1), "Kept") { Name = "TextKept" });
            var path = StiUnsaveReportRepository.GetReportPath(report.ReportName);
            try
            {
                report.Save(path);

                Assert.Equal(path, StiUnsaveReportRepository.GetReportPaths().First());

                var restored = new StiReport();
                restored.Load(StiUnsaveReportRepository.GetReportPaths().First());
                Assert.NotNull(restored.GetComponentByName("TextKept"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BlankDashboardWithoutTheDashboardsAssemblyIsNotSupported()
        {
            // "-runwizard=blankdashboard": the start answers this exception with its "not supported" form.
            Assert.Throws<StiDashboardNotSupportedException>(() => StiReport.CreateNewDashboard());
        }
    }
}
