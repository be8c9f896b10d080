using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using Stimulsoft.Base;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.TaskScheduler.Logs;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.TaskScheduler.Tests
{
    /// <summary>
    /// The scheduler keeps its jobs and run logs in the local application data folder, which Mono
    /// takes from XDG_DATA_HOME: each test gets a folder of its own.
    /// </summary>
    public abstract class SchedulerFolderTest : IDisposable
    {
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "sti-scheduler-" + Guid.NewGuid().ToString("N"));

        protected SchedulerFolderTest()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
        }

        protected string SchedulerFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Scheduler");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            Directory.Delete(Folder, true);
        }
    }

    public class TaskSaveLoadTests : SchedulerFolderTest
    {
        [Fact]
        public void SavedJobIsFoundAndReadBackWhole()
        {
            var runReport = new StiRunReportActionItem
            {
                Path = "/reports/Invoices.mrx",
                Password = "secret",
                Folder = "/results",
                ResultType = StiFileType.Pdf,
                ResultName = "{ReportName}_{date:yyyyMMdd}",
                OverwriteIfExists = true,
                ExportSettings = new StiPdfExportSettings { ImageQuality = 0.5f },
                ResultDbsType = StiDashboardExportFormat.Excel,
                DbsExportSettings = new StiExcelDashboardExportSettings { RenderSinglePage = true }
            };
            runReport.Parameters.Add(new StiReportParameter("Year", 2024));
            runReport.Parameters.Add(new StiReportParameter("Pages", new IntRange(2, 5)));
            var cities = new StringList();
            cities.AddElement("Paris");
            cities.AddElement("Oslo");
            runReport.Parameters.Add(new StiReportParameter("Cities", cities));

            var sendEmail = new StiSendEmailActionItem
            {
                To = new List<string> { "a@example.com", "b@example.com" },
                Subject = "Invoices",
                Body = "<b>attached</b>",
                Files = new List<string> { runReport.ID }
            };

            var item = new StiTaskSchedulerItem
            {
                ID = Guid.NewGuid().ToString(),
                Name = "Weekly invoices",
                ReportGuid = "report-guid",
                TriggerType = StiQuickTriggerType.Weekly,
                StartBoundary = new DateTime(2024, 3, 4, 8, 30, 0),
                DaysOfWeek = DaysOfTheWeek.Monday | DaysOfTheWeek.Friday,
                RepetitionPattern = new StiRepetitionPatternItem { Interval = TimeSpan.FromHours(1), Duration = TimeSpan.FromHours(8) },
                EndBoundary = new DateTime(2025, 1, 1),
                Enabled = true
            };
            // The text export's settings name their encoding, which is kept as its code page.
            var runText = new StiRunReportActionItem { ExportSettings = new StiTxtExportSettings { Encoding = System.Text.Encoding.Unicode } };

            item.Actions.Add(runReport);
            item.Actions.Add(sendEmail);
            item.Actions.Add(runText);

            item.TrySave();

            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();
            var loaded = Assert.Single(collection);

            Assert.Equal(item.ID, loaded.ID);
            Assert.Equal("Weekly invoices", loaded.Name);
            Assert.Equal("report-guid", loaded.ReportGuid);
            Assert.Equal(StiQuickTriggerType.Weekly, loaded.TriggerType);
            Assert.Equal(item.StartBoundary, loaded.StartBoundary);
            Assert.Equal(DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, loaded.DaysOfWeek);
            Assert.Equal(TimeSpan.FromHours(1), loaded.RepetitionPattern.Interval);
            Assert.Equal(TimeSpan.FromHours(8), loaded.RepetitionPattern.Duration);
            Assert.Null(loaded.Delay);
            Assert.Equal(new DateTime(2025, 1, 1), loaded.EndBoundary);
            Assert.True(loaded.Enabled);
            Assert.Equal("-schedule " + item.ID, loaded.GetArguments());

            Assert.Equal(3, loaded.Actions.Count);
            var loadedRun = Assert.IsType<StiRunReportActionItem>(loaded.Actions[0]);
            Assert.Equal(runReport.ID, loadedRun.ID);
            Assert.Equal("/reports/Invoices.mrx", loadedRun.Path);
            Assert.Equal("secret", loadedRun.Password);
            Assert.Equal("/results", loadedRun.Folder);
            Assert.Equal(StiFileType.Pdf, loadedRun.ResultType);
            Assert.Equal("{ReportName}_{date:yyyyMMdd}", loadedRun.ResultName);
            Assert.True(loadedRun.OverwriteIfExists);
            Assert.Equal(StiExportFormat.Pdf, loadedRun.ExportFormat);
            Assert.Equal(0.5f, Assert.IsType<StiPdfExportSettings>(loadedRun.ExportSettings).ImageQuality);
            Assert.Equal(StiDashboardExportFormat.Excel, loadedRun.ResultDbsType);
            Assert.True(Assert.IsType<StiExcelDashboardExportSettings>(loadedRun.DbsExportSettings).RenderSinglePage);

            Assert.Equal(3, loadedRun.Parameters.Count);
            Assert.Equal("Year", loadedRun.Parameters[0].Name);
            Assert.Equal(2024, loadedRun.Parameters[0].Value);
            var pages = Assert.IsType<IntRange>(loadedRun.Parameters[1].Value);
            Assert.Equal(2, pages.FromObject);
            Assert.Equal(5, pages.ToObject);
            var loadedCities = Assert.IsType<StringList>(loadedRun.Parameters[2].Value);
            Assert.Equal(new[] { "Paris", "Oslo" }, loadedCities.ToArray());

            var loadedEmail = Assert.IsType<StiSendEmailActionItem>(loaded.Actions[1]);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, loadedEmail.To);
            Assert.Equal("Invoices", loadedEmail.Subject);
            Assert.Equal("<b>attached</b>", loadedEmail.Body);
            Assert.Equal(new[] { runReport.ID }, loadedEmail.Files);

            var loadedText = Assert.IsType<StiTxtExportSettings>(Assert.IsType<StiRunReportActionItem>(loaded.Actions[2]).ExportSettings);
            Assert.Equal(System.Text.Encoding.Unicode, loadedText.Encoding);
        }

        [Fact]
        public void AnImageParameterIsReadBackAsTheImage()
        {
            var runReport = new StiRunReportActionItem();
            using (var logo = new System.Drawing.Bitmap(3, 2))
            {
                logo.SetPixel(1, 1, System.Drawing.Color.Red);
                runReport.Parameters.Add(new StiReportParameter("Logo", logo));
                var item = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString(), Name = "Logo" };
                item.Actions.Add(runReport);
                item.TrySave();
            }

            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();
            var loadedRun = Assert.IsType<StiRunReportActionItem>(Assert.Single(Assert.Single(collection).Actions));
            var image = Assert.IsType<System.Drawing.Bitmap>(Assert.Single(loadedRun.Parameters).Value);
            Assert.Equal(new System.Drawing.Size(3, 2), image.Size);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), image.GetPixel(1, 1).ToArgb());
        }

        [Fact]
        public void MissingOrBrokenJobsGiveNullAndSayWhyInTheLog()
        {
            var good = new StiTaskSchedulerItem { ID = "good", Name = "Good" };
            good.TrySave();
            File.WriteAllText(Path.Combine(SchedulerFolder, "broken.scheduler"), "{ not json");

            var startLog = StiStartLogItem.Get("Run:", DateTime.Now);
            Assert.Null(StiTaskSchedulerItem.TryLoadByKey("missing", startLog));
            Assert.Null(StiTaskSchedulerItem.TryLoadByKey("broken", startLog));

            var missing = Assert.IsType<StiActionLogItem>(startLog.Items[0]);
            Assert.Equal("File not found", missing.Exception);
            Assert.False(missing.IsSuccess());
            var broken = Assert.IsType<StiActionLogItem>(startLog.Items[1]);
            Assert.False(string.IsNullOrEmpty(broken.Message));
            Assert.EndsWith("broken.scheduler", broken.Path);

            var collection = new StiTaskSchedulerItemCollection();
            collection.TryLoad();
            Assert.Equal("good", Assert.Single(collection).ID);
        }
    }

    public class RunLogTests : SchedulerFolderTest
    {
        [Fact]
        public void RunLogIsSavedInTheJobsLogFolderAndReadBack()
        {
            var item = new StiTaskSchedulerItem { ID = Guid.NewGuid().ToString() };

            var startLog = StiStartLogItem.Get("Run:", new DateTime(2024, 5, 6, 7, 8, 9));
            var group = StiGroupActionsLogItem.Get("Begin Action", "1. RunReport");
            group.Items.Add(StiActionLogItem.Get("Check Report", "/reports/a.mrt"));
            var export = StiActionLogItem.Get("Export Report");
            export.Message = "Disk full";
            group.Items.Add(export);
            startLog.Items.Add(group);
            startLog.EndTime = new DateTime(2024, 5, 6, 7, 9, 0);

            var log = new StiSchedulerLog(item.ID) { StartItem = startLog };
            log.Save();

            var file = Assert.Single(Directory.GetFiles(item.GetLogFolder(), "*.schedulerlog"));
            var loaded = StiSchedulerLog.Load(file);

            Assert.Equal("Run:", loaded.StartItem.Text);
            Assert.Equal(startLog.StartTime, loaded.StartItem.StartTime);
            Assert.Equal(startLog.EndTime, loaded.StartItem.EndTime);
            var loadedGroup = Assert.IsType<StiGroupActionsLogItem>(Assert.Single(loaded.StartItem.Items));
            Assert.Equal("1. RunReport", loadedGroup.Description);
            Assert.Equal(2, loadedGroup.Items.Count);
            var check = Assert.IsType<StiActionLogItem>(loadedGroup.Items[0]);
            Assert.Equal("/reports/a.mrt", check.Path);
            Assert.True(check.IsSuccess());
            var loadedExport = Assert.IsType<StiActionLogItem>(loadedGroup.Items[1]);
            Assert.Equal("Disk full", loadedExport.Message);
            Assert.False(loadedExport.IsSuccess());
        }
    }

    public class SnapshotTests : SchedulerFolderTest
    {
        /// <summary>
        /// A job that asks for the dashboards of a report as a report saves it with its data (StiReport.SaveSnapshot):
        /// the saved template renders the same rows without the data that was registered for it.
        /// </summary>
        [Fact]
        public void TheReportSavedWithItsDataRendersItWithoutItsDataSource()
        {
            var orders = new System.Data.DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("Smith", 10.5m);
            orders.Rows.Add("Jones", 20m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            var band = new Stimulsoft.Report.Components.StiDataBand(new Stimulsoft.Base.Drawing.RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders", Name = "OrdersBand" };
            band.Components.Add(new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(0, 0, 10, 1), "{Orders.Name}:{Orders.Amount}") { Name = "Line" });
            report.Pages[0].Components.Add(band);

            var path = Path.Combine(Folder, "Orders.mrt");
            report.SaveSnapshot(path);

            var loaded = new StiReport();
            loaded.Load(path);
            loaded.Render(false);
            var stream = new MemoryStream();
            loaded.ExportDocument(StiExportFormat.Text, stream);
            var text = System.Text.Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains("Smith:10.5", text);
            Assert.Contains("Jones:20", text);
        }
    }
}
