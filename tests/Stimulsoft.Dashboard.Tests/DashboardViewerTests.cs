using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class DashboardViewerTests
    {
        private static System.Collections.Generic.IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// report.Show() of a report with a dashboard opens the dashboards viewer window, whose chart element control
        /// draws the columns of its data.
        /// </summary>
        [Fact]
        public void ShowOpensTheDashboardViewerThatDrawsTheChart()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);
            sales.Rows.Add("East", 20m);

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var chart = new StiChartElement { Name = "Chart1", Left = 0, Top = 0, Width = 400, Height = 300 };
            chart.Arguments.Add(new StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            dashboard.Components.Add(chart);

            // The trial notice (a modal form 3 s after the viewer opens, without a licence key; its timer outlives the
            // viewer) is awaited and closed as its user closes it, so that it does not block a later test.
            var noticeClosed = false;
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.OfType<Viewer.Trial.StiUsingTrialVersionForm>().ToList().ForEach(n =>
            {
                n.AcceptButton.PerformClick();
                noticeClosed = true;
            });
            closer.Start();

            report.Show();
            var form = Application.OpenForms.Cast<Form>().Single(f => f is Viewer.StiDashboardViewerForm);
            try
            {
                for (var i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                var control = All(form).OfType<Viewer.Elements.Chart.StiChartElementControl>().Single();
                using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));
                    var colored = 0;
                    for (var x = 0; x < bitmap.Width; x++)
                        for (var y = 0; y < bitmap.Height; y++)
                        {
                            var c = bitmap.GetPixel(x, y);
                            if (System.Math.Max(c.R, System.Math.Max(c.G, c.B)) - System.Math.Min(c.R, System.Math.Min(c.G, c.B)) > 40) colored++;
                        }
                    Assert.True(colored > 200, $"{colored} colored pixels");
                }
            }
            finally
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (!noticeClosed && watch.Elapsed.TotalSeconds < 6)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                form.Close();
                closer.Dispose();
            }
        }

        /// <summary>
        /// report.ShowWithWpf() of a report with a dashboard opens the WPF dashboards viewer window, found by its type
        /// name as Show() finds the WinForms one: without its assembly (WPF does not run here) it names that assembly.
        /// </summary>
        [Fact]
        public void ShowWithWpfLooksForTheWpfDashboardViewer()
        {
            var report = new StiReport();
            report.Pages.Clear();
            report.Pages.Add(new StiDashboard { Name = "Dashboard1" });

            var error = Assert.Throws<System.Exception>(() => report.ShowWithWpf());
            Assert.Equal("Assembly 'Stimulsoft.Dashboard.Viewer.Wpf' is not found", error.Message);
        }
    
        /// <summary>
        /// Collects the errors the viewer reports (in place of its error boxes).
        /// </summary>
        private class ErrorList : IStiCustomExceptionProvider
        {
            public List<Exception> Errors { get; } = new List<Exception>();

            public void Show(Exception exception) => Errors.Add(exception);
        }

        /// <summary>
        /// A report over the "Sales" rows (region, year, amount) with an empty dashboard.
        /// </summary>
        private static StiReport SalesReport(out StiDashboard dashboard, bool withRows = true)
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Year", typeof(int));
            sales.Columns.Add("Amount", typeof(decimal));
            if (withRows)
            {
                sales.Rows.Add("North", 2023, 10m);
                sales.Rows.Add("South", 2023, 30m);
                sales.Rows.Add("South", 2024, 5m);
                sales.Rows.Add("East", 2024, 20m);
            }

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            return report;
        }

        private static StiListBoxElement ListBox(StiDashboard dashboard)
        {
            var listBox = new StiListBoxElement { Name = "ListBox1", Left = 0, Top = 0, Width = 150, Height = 200 };
            listBox.KeyMeter = new StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);
            return listBox;
        }

        private static StiPivotTableElement PivotTable(StiDashboard dashboard)
        {
            var pivot = new StiPivotTableElement { Name = "Pivot1", Left = 0, Top = 210, Width = 400, Height = 200 };
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region"));
            pivot.Columns.Add(new StiPivotColumn("Sales.Year", "Year"));
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(pivot);
            return pivot;
        }

        private static StiTableElement Table(StiDashboard dashboard)
        {
            var table = new StiTableElement { Name = "Table1", Left = 160, Top = 0, Width = 300, Height = 200 };
            table.Columns.Add(new StiDimensionColumn("Sales.Region", "Region"));
            table.Columns.Add(new StiMeasureColumn("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(table);
            return table;
        }

        private static void Wait(int milliseconds)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Opens the report as report.Show() does, lets it draw, and gives its window to the check; the trial notice is
        /// closed as its user closes it (see ShowOpensTheDashboardViewerThatDrawsTheChart). Returns the errors the
        /// viewer reported.
        /// </summary>
        private static List<Exception> InViewer(StiReport report, Action<Form> check)
        {
            var errors = new ErrorList();
            var provider = StiExceptionProvider.CustomExceptionProvider;
            StiExceptionProvider.CustomExceptionProvider = errors;

            var noticeClosed = false;
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.OfType<Viewer.Trial.StiUsingTrialVersionForm>().ToList().ForEach(n =>
            {
                n.AcceptButton.PerformClick();
                noticeClosed = true;
            });
            closer.Start();

            Form form = null;
            try
            {
                report.Show();
                form = Application.OpenForms.Cast<Form>().Single(f => f is Viewer.StiDashboardViewerForm);
                Wait(1000);
                check(form);
            }
            finally
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (!noticeClosed && watch.Elapsed.TotalSeconds < 6)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                form?.Close();
                closer.Dispose();
                StiExceptionProvider.CustomExceptionProvider = provider;
            }
            return errors.Errors;
        }

        private static void Draw(Control control)
        {
            using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
                control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));
        }

        /// <summary>
        /// The viewer of a dashboard whose list box and pivot table have no rows yet shows both elements; their
        /// controls draw (their empty-data message) without throwing.
        /// </summary>
        [Fact]
        public void TheViewerDrawsAListBoxAndAPivotTableWithoutRows()
        {
            var report = SalesReport(out var dashboard, false);
            ListBox(dashboard);
            PivotTable(dashboard);

            var errors = InViewer(report, form =>
            {
                Draw(All(form).OfType<Viewer.Elements.ListBox.StiOneListBoxElementControl>().Single());
                Draw(All(form).OfType<Viewer.Elements.PivotTable.StiPivotTableElementControl>().Single());
            });
            Assert.Empty(errors);
        }

        /// <summary>
        /// The viewer opens a dashboard whose elements show their default titles (the names of their kinds) without an
        /// error.
        /// </summary>
        [Fact]
        public void TheViewerShowsTheDefaultTitlesOfElementsWithoutAnError()
        {
            var report = SalesReport(out var dashboard);
            Table(dashboard);
            dashboard.Components.Add(new Components.Gauge.StiGaugeElement
            {
                Name = "Gauge1", Left = 0, Top = 210, Width = 200, Height = 200,
                Value = new Components.Gauge.StiValueGaugeMeter("Sum(Sales.Amount)", "Amount")
            });

            var errors = InViewer(report, form => { });
            Assert.Empty(errors.Select(e => e.Message));
        }

        /// <summary>
        /// The viewer's area holds the controls of the dashboard's elements with their data: the table shows a row for
        /// each region.
        /// </summary>
        [Fact]
        public void TheViewerShowsTheElementsWithTheirData()
        {
            var report = SalesReport(out var dashboard);
            Table(dashboard);

            InViewer(report, form =>
            {
                var grid = All(form).OfType<Viewer.Controls.Table.StiTableViewControl>().Single();
                Assert.Equal(new[] { "East", "North", "South" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).OrderBy(v => v));
            });
        }

        /// <summary>
        /// The grid of a table element of 320×240 over 8 rows, framed as the viewer frames it, settles its scroll bars: its
        /// filled columns made the horizontal bar and the vertical one bring in each other without end.
        /// </summary>
        [Fact]
        public void TheTableGridOfRowsThatJustFitSettlesItsScrollBars()
        {
            var report = SalesReport(out var dashboard, false);
            for (var index = 0; index < 8; index++)
                ((DataTable)report.DataStore["Sales"].Data).Rows.Add("Region" + index, 2024, index);
            var table = Table(dashboard);
            table.Columns.Add(new StiDimensionColumn("Sales.Year", "Year"));
            table.Width = 320;
            table.Height = 240;

            using (var form = new Form { ClientSize = new System.Drawing.Size(320, 240) })
            {
                var control = (Viewer.Elements.Table.StiTableElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(table.GetType(), StiGuiMode.Gdi)).Render(table);
                form.Controls.Add(new Viewer.Elements.StiHolderElementControl(table, control) { Size = form.ClientSize });
                control.RefreshChild(StiElementDataCache.GetOrCreate(table));
                var grid = control.TableViewControl;
                var changes = 0;
                // Hiding the grid ends an endless loop of the bars, so that the test fails instead of hanging.
                foreach (Control bar in grid.Controls)
                    bar.VisibleChanged += (s, e) => { if (++changes == 100) grid.Hide(); };
                form.Show();
                Wait(500);

                Assert.Equal(8, grid.Rows.Count);
                Assert.InRange(changes, 0, 4);
            }
        }

        /// <summary>
        /// A click on an item of the list box in the viewer filters the other elements: the table and the pivot table
        /// show that region alone.
        /// </summary>
        [Fact]
        public void ClickingAListBoxItemInTheViewerFiltersTheOtherElements()
        {
            var report = SalesReport(out var dashboard);
            ListBox(dashboard);
            Table(dashboard);
            var pivot = PivotTable(dashboard);

            InViewer(report, form =>
            {
                var list = All(form).OfType<Viewer.Controls.ListBox.StiListBox>().Single();
                var index = list.Items.Cast<StiListBoxItem>().ToList().FindIndex(i => i.Label == "South");
                var place = list.GetItemRectangle(index);
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, place.X + 5, place.Y + place.Height / 2, 0) });

                // The list box applies the choice after its 300 ms wait, the viewer draws its data after its own.
                Wait(1500);

                var grid = All(form).OfType<Viewer.Controls.Table.StiTableViewControl>().Single();
                Assert.Equal(new object[] { "South" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                var texts = StiPivotTableToCrossTabCache.Get(pivot).CrossTabInfo.Cross.Cells.SelectMany(c => c).Select(c => c.Text).ToList();
                Assert.Contains("South", texts);
                Assert.DoesNotContain("North", texts);
            });
        }

        /// <summary>
        /// A filter element is filtered by its parent filter element alone, not by the picks of the others: after a click
        /// on South in the list box, the table shows South and a second list box (with All, filtering nothing) still lists
        /// every region (it listed the first list box's first pick, East, and kept it after the click).
        /// </summary>
        [Fact]
        public void AListBoxPickLeavesAnotherListBoxAllItsItems()
        {
            var report = SalesReport(out var dashboard);
            var first = ListBox(dashboard);
            var second = new StiListBoxElement { Name = "ListBox2", Left = 0, Top = 210, Width = 150, Height = 200, ShowAllValue = true };
            second.KeyMeter = new StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(second);
            Table(dashboard);

            InViewer(report, form =>
            {
                var lists = All(form).OfType<Viewer.Controls.ListBox.StiListBox>().ToList();
                var list = lists.Single(l => ((Viewer.Elements.StiElementControl)l.Parent).Element == first);
                var place = list.GetItemRectangle(list.Items.Cast<StiListBoxItem>().ToList().FindIndex(i => i.Label == "South"));
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, place.X + 5, place.Y + place.Height / 2, 0) });
                Wait(1500);

                var grid = All(form).OfType<Viewer.Controls.Table.StiTableViewControl>().Single();
                Assert.Equal(new object[] { "South" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Assert.Equal(new[] { "East", "North", "South" }, lists.Single(l => l != list).Items.Cast<StiListBoxItem>().Skip(1).Select(i => i.Label).OrderBy(l => l));
            });
        }

        /// <summary>
        /// A number given in the number box in the viewer filters the other elements: the table shows the regions of
        /// the amounts greater than it alone.
        /// </summary>
        [Fact]
        public void ANumberGivenInTheNumberBoxFiltersTheTable()
        {
            var report = SalesReport(out var dashboard);
            dashboard.Components.Add(new Components.NumberBox.StiNumberBoxElement
            {
                Name = "NumberBox1", Left = 0, Top = 0, Width = 150, Height = 30,
                ValueMeter = new Components.NumberBox.StiValueNumberBoxMeter("Sales.Amount", "Amount")
            });
            Table(dashboard);

            InViewer(report, form =>
            {
                All(form).OfType<Viewer.Controls.NumberBox.StiNumberBoxControl>().Single().SelectionFrom = 15;
                Wait(1500);

                var grid = All(form).OfType<Viewer.Controls.Table.StiTableViewControl>().Single();
                Assert.Equal(new object[] { "East", "South" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            });
        }

        /// <summary>
        /// A click on the filter mode box of a chart in the viewer switches the chart to filtering by several columns:
        /// the setting the chart reads holds the new mode (it was set but not saved, so the next read lost it).
        /// </summary>
        [Fact]
        public void TheFilterModeBoxOfAChartSwitchesItsMode()
        {
            var report = SalesReport(out var dashboard);
            var chart = new StiChartElement { Name = "Chart1", Left = 0, Top = 0, Width = 400, Height = 300 };
            chart.Arguments.Add(new StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            dashboard.Components.Add(chart);
            var settingsPath = StiOptions.Configuration.DefaultReportSettingsPath;
            StiOptions.Configuration.DefaultReportSettingsPath = System.IO.Path.GetTempFileName();
            try
            {
                InViewer(report, form =>
                {
                    var box = All(form).OfType<Viewer.Elements.StiHolderElementControl>().Single(h => h.Element == chart).FilterMultiOptionButton;
                    box.Checked = !box.Checked;
                });

                StiSettings.Load();
                Assert.True(StiSettings.GetBool("DashboardViewer-FilterMultiOption", chart.GetKey()));
            }
            finally
            {
                System.IO.File.Delete(StiOptions.Configuration.DefaultReportSettingsPath);
                StiOptions.Configuration.DefaultReportSettingsPath = settingsPath;
                StiSettings.Load();
            }
        }

        /// <summary>
        /// A dashboard added behind the report page of a report in centimetres (as the designer's New Dashboard adds it) is
        /// measured in hundredths of an inch, as its viewer lays it out: the viewer opens on the report page, and the
        /// dashboard's tab shows its element inside the viewer's panel of the elements.
        /// </summary>
        [Fact]
        public void TheViewerOfADashboardAddedToAReportInCentimetresHoldsItsElements()
        {
            var report = new StiReport();
            var dashboard = (StiDashboard)StiDashboardCreator.CreateDashboard(report);
            dashboard.Name = "Dashboard1";
            report.Pages.Add(dashboard);
            Table(dashboard);

            Assert.Empty(InViewer(report, form =>
            {
                var tab = All(form).OfType<Viewer.Controls.StiTabButton>().Single(b => b.Text == "Dashboard1");
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { EventArgs.Empty });
                Wait(500);

                var holder = All(form).OfType<Viewer.Elements.Table.StiTableElementControl>().Single().Parent;
                Assert.True(holder.Parent.ClientRectangle.Contains(holder.Bounds), holder.Parent.Size + " " + holder.Bounds);
            }));
        }

        /// <summary>
        /// A second report given to the dashboards viewer window replaces the viewer control of the first one.
        /// </summary>
        [Fact]
        public void TheViewerWindowGivenAnotherReportHoldsOnlyItsViewerControl()
        {
            using (var form = new Viewer.StiDashboardViewerForm(SalesReport(out _)))
            {
                var first = form.ViewerControl;
                form.Report = SalesReport(out _);

                Assert.Single(form.Controls.OfType<Viewer.StiDashboardViewerControl>());
                Assert.True(first.IsDisposed);
            }
        }

        /// <summary>
        /// The viewer's progress window (as its open dialog takes it) moves to a value past its old maximum when the
        /// new maximum is given with it.
        /// </summary>
        [Fact]
        public void TheProgressWindowTakesAValuePastItsOldMaximumWithTheNewMaximum()
        {
            var progress = (StiProgressInformation)StiGuiOptions.GetProgressInformation((Form)null);
            progress.Start("Loading", 10);
            try
            {
                progress.SetProgressBar(20, 50);
            }
            finally
            {
                progress.Close();
            }
        }
    }
}
