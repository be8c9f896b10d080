using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.TaskScheduler.Logs;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Xunit;

namespace Stimulsoft.TaskScheduler.Tests
{
    /// <summary>
    /// A job as the scheduler saves it, run as the designer's start runs "-schedule &lt;id&gt;": through
    /// StiTaskSchedulerSettings, which loads Stimulsoft.TaskScheduler by name and calls its runner.
    /// </summary>
    public class RunnerTests : SchedulerFolderTest
    {
        private StiTaskSchedulerItem SaveJob(string reportPath)
        {
            var item = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString(), Name = "Greeting" };
            item.Actions.Add(new StiRunReportActionItem
            {
                Path = reportPath,
                Folder = Path.Combine(Folder, "results"),
                ResultType = StiFileType.Text,
                ExportSettings = new StiTxtExportSettings()
            });
            item.TrySave();
            return item;
        }

        [Fact]
        public void ScheduleRendersTheJobsReportAndExportsItInTheJobsFormat()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 10, 1), "Hello from the scheduler") { Name = "Greeting" });
            var reportPath = Path.Combine(Folder, "Greeting.mrt");
            report.Save(reportPath);
            var item = SaveJob(reportPath);

            StiTaskSchedulerSettings.Run(item.ID);

            var result = Path.Combine(Folder, "results", "Greeting.txt");
            Assert.Contains("Hello from the scheduler", File.ReadAllText(result));
        }

        [Fact]
        public void AnHtml5ResultIsWrittenAsAZipArchiveNamedZip()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 10, 1), "Hello from the scheduler") { Name = "Greeting" });
            var reportPath = Path.Combine(Folder, "Greeting.mrt");
            report.Save(reportPath);
            var item = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString(), Name = "Greeting" };
            item.Actions.Add(new StiRunReportActionItem { Path = reportPath, Folder = Path.Combine(Folder, "results"), ResultType = StiFileType.Html5 });
            item.TrySave();

            StiTaskSchedulerSettings.Run(item.ID);

            var result = Assert.Single(Directory.GetFiles(Path.Combine(Folder, "results")));
            Assert.Equal("Greeting.zip", Path.GetFileName(result));
            Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(result), 0, 2));
        }

        [Fact]
        public void TheLogViewerReadsTheLogOfAFailedRunAndTheJobKeepsItsStatus()
        {
            var item = SaveJob(Path.Combine(Folder, "Missing.mrt"));

            StiTaskSchedulerSettings.Run(item.ID);

            // The viewer of "x.schedulerlog" (StiLogsWindow, WPF) shows what StiSchedulerLog.Load reads.
            var log = StiSchedulerLog.Load(Assert.Single(Directory.GetFiles(item.GetLogFolder(), "*.schedulerlog")));
            Assert.Equal(2, log.StartItem.Items.Count);
            Assert.True(Assert.IsType<StiActionLogItem>(log.StartItem.Items[0]).IsSuccess(), "the job is read back");
            var group = Assert.IsType<StiGroupActionsLogItem>(log.StartItem.Items[1]);
            Assert.Equal("1. RunReport", group.Description);
            var check = Assert.IsType<StiActionLogItem>(Assert.Single(group.Items));
            Assert.Equal("Error - File not exists", check.Exception);
            Assert.NotEqual(DateTime.MinValue, log.StartItem.EndTime);

            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();
            Assert.Equal(StiTaskSchedulerRunStatus.Failed, Assert.Single(collection).RunStatus);
        }
    }
}
