using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.Viewer;
using Xunit;

namespace Designer.Tests
{
    /// <summary>
    /// The designer program's start (023) as its Main runs it with the keys of the command line.
    /// </summary>
    public class StartTests
    {
        private static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "start");

        /// <summary>
        /// Runs the start's Main with the arguments (its flags as a new process has them); once a window of the start is
        /// open, hands the open windows to the check and closes them, which ends Main.
        /// </summary>
        private static void RunStart(Func<Form, bool> isWindow, Action<List<Form>> check, params string[] args) =>
            RunStart(typeof(StiStart), isWindow, check, args);

        private static void RunStart(Type start, Func<Form, bool> isWindow, Action<List<Form>> check, params string[] args)
        {
            foreach (var field in start.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                field.SetValue(null, field.Name == "isStartScreen" ? (object)true :
                    field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);

            Exception failure = null;
            var checkedWindows = false;
            var timedOut = false;
            var ticks = 0;
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (sender, e) =>
                {
                    var open = Application.OpenForms.Cast<Form>().ToList();
                    if (!checkedWindows && !timedOut)
                    {
                        // Another window that stays (an error box) would keep Main waiting: after a minute it is closed.
                        if (!open.Any(isWindow))
                        {
                            timedOut = ++ticks > 200;
                            if (timedOut) failure = new Exception("open: " + string.Join(", ", open.Select(f => f.GetType().Name + " '" + f.Text + "'")));
                            return;
                        }
                        try { check(open); }
                        catch (Exception ex) { failure = ex; }
                        checkedWindows = true;
                    }
                    // The last window first: a modal one ends its loop, then the window under it closes at the next tick.
                    open.LastOrDefault()?.Close();
                };
                timer.Start();
                start.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            }

            if (failure != null) throw new Exception(failure.Message, failure);
            Assert.True(checkedWindows, "no window of the start opened");
        }

        private static StiReport SampleReport()
        {
            var report = new StiReport { ReportName = "Sample" };
            report.Pages[0].Components.Add(new StiText(new Stimulsoft.Base.Drawing.RectangleD(1, 1, 8, 1)) { Name = "Text1", Text = "Sample text" });
            return report;
        }

        /// <summary>
        /// A rendered document given to the start (".mdc") opens in the viewer, not in the designer.
        /// </summary>
        [Fact]
        public void DocumentOpensTheViewerAndNotTheDesigner()
        {
            Directory.CreateDirectory(Folder);
            var path = Path.Combine(Folder, "Sample.mdc");
            var report = SampleReport();
            report.Render(false);
            report.SaveDocument(path);

            RunStart(f => f is StiViewerForm, open =>
            {
                var viewer = open.OfType<StiViewerForm>().Single();
                Assert.Equal(1, viewer.ViewerControl.Report.RenderedPages.Count);
                Assert.DoesNotContain(open, f => f is IStiDesigner);
            }, path);
        }

        /// <summary>
        /// "-data=" with a folder of CSV files registers their data and makes a data source of each file in the report that
        /// the start opens ("-run" renders it and opens the viewer).
        /// </summary>
        [Fact]
        public void DataFolderRegistersADataSourceOfEachCsvFile()
        {
            var data = Path.Combine(Folder, "Shop");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "Customers.csv"), "Id,Name\n1,Alice\n2,Bob\n");

            RunStart(f => f is StiViewerForm, open =>
            {
                var report = open.OfType<StiViewerForm>().Single().ViewerControl.Report;
                var source = report.Dictionary.DataSources["Customers"];
                Assert.NotNull(source);
                Assert.Contains(source.Columns.Cast<Stimulsoft.Report.Dictionary.StiDataColumn>(), c => c.Name == "Name");
            }, "-data=" + data, "-run");
        }

        /// <summary>
        /// "-runwizard=standard" opens the designer, which runs the standard report wizard once it is loaded.
        /// </summary>
        [Fact]
        public void RunWizardOpensTheWizardInTheDesigner()
        {
            RunStart(f => f is Stimulsoft.Report.Design.Wizards.StiReportWizardForm, open =>
            {
                Assert.Contains(open, f => f is StiRibbonDesigner);
                Assert.Null(StiOptions.Designer.RunSpecificWizardAfterLoad);
            }, "-runwizard=standard");
        }

        /// <summary>
        /// "-runwizard=blankdashboard" opens the designer on a new report whose page is a dashboard (the dashboards' assemblies
        /// beside the program), with the dashboards' elements in its toolbox.
        /// </summary>
        [Fact]
        public void BlankDashboardKeyOpensADashboardPage()
        {
            RunStart(f => f is StiRibbonDesigner, open =>
            {
                var designer = (StiDesignerControl)open.OfType<StiRibbonDesigner>().Single().DesignerControl;
                Assert.True(designer.Report.GetCurrentPage().IsDashboard);
                Assert.Single(designer.Report.Pages.ToList());
                Assert.Contains(StiOptions.Services.Components, c => c.GetType().Name == "StiTableElement");
            }, "-runwizard=blankdashboard");
        }

        /// <summary>
        /// "-startscreen=true" opens the designer with the back stage of the ribbon on its welcome page (the application
        /// button holds it and is expanded); "-startscreen=false" opens the designer with the back stage closed.
        /// </summary>
        [Fact]
        public void StartScreenKeyOpensTheBackStage()
        {
            ApplicationButton Button(List<Form> open) =>
                ((StiDesignerControl)open.OfType<StiRibbonDesigner>().Single().DesignerControl).GetRibbonApplicationButton();
            try
            {
                RunStart(f => f is StiRibbonDesigner, open =>
                {
                    var button = Button(open);
                    Assert.True(button.Expanded);
                    Assert.True(Assert.IsType<StiRibbonBackStageUserControl>(button.Tag).IsWelcomeScreenActive());
                    Assert.True(Office2007RibbonControlPainter.IsStartScreenActivated);
                }, "-startscreen=true");

                Office2007RibbonControlPainter.IsStartScreenActivated = false;
                RunStart(f => f is StiRibbonDesigner, open =>
                {
                    var button = Button(open);
                    Assert.False(button.Expanded);
                    Assert.False(Assert.IsType<StiRibbonBackStageUserControl>(button.Tag).IsWelcomeScreenActive());
                    Assert.False(Office2007RibbonControlPainter.IsStartScreenActivated);
                }, "-startscreen=false");
            }
            finally
            {
                // The start screen is a state of the ribbons of the process: the other starts run without it.
                Office2007RibbonControlPainter.IsStartScreenActivated = false;
            }
        }

        /// <summary>
        /// "Options.xml" in the working folder is read before the keys: the designer opens with the options it holds.
        /// </summary>
        [Fact]
        public void OptionsFileOfTheWorkingFolderIsRead()
        {
            var folder = Path.Combine(Folder, "Options");
            Directory.CreateDirectory(folder);
            var current = Environment.CurrentDirectory;
            try
            {
                StiOptions.Designer.SortDictionaryByAliases = true;
                StiOptions.Save(Path.Combine(folder, "Options.xml"));
                StiOptions.Designer.SortDictionaryByAliases = false;

                Environment.CurrentDirectory = folder;
                RunStart(f => f is StiRibbonDesigner, open => Assert.True(StiOptions.Designer.SortDictionaryByAliases), "-startscreen=false");
            }
            finally
            {
                Environment.CurrentDirectory = current;
                StiOptions.Designer.SortDictionaryByAliases = false;
            }
        }

        /// <summary>
        /// A template given to the start is saved to its file: Save writes it in place, with no dialog asking for a name.
        /// </summary>
        [Fact]
        public void TemplateGivenToTheStartIsSavedToItsFile()
        {
            Directory.CreateDirectory(Folder);
            var path = Path.Combine(Folder, "Saved.mrt");
            SampleReport().Save(path);

            RunStart(f => f is StiRibbonDesigner, open =>
            {
                var designer = (StiDesignerControl)open.OfType<StiRibbonDesigner>().Single().DesignerControl;
                designer.Report.Pages[0].Components.Cast<StiText>().Single().Text = "Saved in place";
                // A dialog that opens (Save As) is noted and closed.
                Form dialog = null;
                EventHandler idle = (s, e) => (dialog = dialog ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !open.Contains(f)))?.Close();
                Application.Idle += idle;
                try { StiActions.MainMenu.InvokeReportSave(designer); }
                finally { Application.Idle -= idle; }
                Assert.Null(dialog);
            }, path);

            var saved = new StiReport();
            saved.Load(path);
            Assert.Equal("Saved in place", saved.Pages[0].Components.Cast<StiText>().Single().Text.Value);
        }

        /// <summary>
        /// The older start's "-sd" opens the style designer over the report designer, whose property grid it edits in.
        /// </summary>
        [Fact]
        public void OlderStartSdKeyOpensTheStyleDesigner()
        {
            try
            {
                RunStart(typeof(global::Designer.WinForms.StiStart), f => f is StiStyleDesigner,
                    open => Assert.Contains(open, f => f is IStiDesigner), "-sd");
            }
            finally
            {
                // The start's styles mode is an option of the process: the other starts run without it.
                StiOptions.Designer.ShowDesignerInStylesMode = false;
            }
        }

        /// <summary>
        /// A PostgreSQL connection tests in the designer program: its provider stands beside the program. Needs the
        /// PostgreSQL server that .ci/run starts here (user, password and database "sti"), or another named by STI_TEST_POSTGRES.
        /// </summary>
        [Fact]
        public void APostgreSqlConnectionTestsBesideTheProgram()
        {
            var connectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";
            var database = new Stimulsoft.Report.Dictionary.StiPostgreSQLDatabase("Pg", connectionString);
            Assert.Equal("ConnectionSuccessfull", database.GetDataAdapter().TestConnection(connectionString));
        }
    }
}
