using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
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
    }
}
