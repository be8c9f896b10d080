using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Xunit;
using StiTextElement = Stimulsoft.Dashboard.Components.Text.StiTextElement;

namespace Stimulsoft.Dashboard.Tests
{
    /// <summary>
    /// The element controls of the dashboards viewer, each on a dashboard of sales shown by report.Show().
    /// </summary>
    public class DashboardViewerElementsTests
    {
        private static StiDashboard SalesDashboard(out StiReport report)
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);
            sales.Rows.Add("East", 20m);

            report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            return dashboard;
        }

        /// <summary>
        /// Shows the report, waits for the viewer to draw, hands the element's control to the check, closes the viewer.
        /// </summary>
        private static void InViewer<T>(StiReport report, Action<T> check) where T : Control
        {
            report.Show();
            var form = Application.OpenForms.Cast<Form>().Single(f => f is Viewer.StiDashboardViewerForm);
            try
            {
                for (var i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                check(All(form).OfType<T>().Single());
            }
            finally
            {
                form.Close();
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static int Pixels(Control control, Func<Color, bool> match)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                var count = 0;
                for (var x = 0; x < bitmap.Width; x++)
                    for (var y = 0; y < bitmap.Height; y++)
                        if (match(bitmap.GetPixel(x, y))) count++;
                return count;
            }
        }

        [Fact]
        public void TextElementControlDrawsItsText()
        {
            var dashboard = SalesDashboard(out var report);
            var text = new StiTextElement { Name = "Text1", Left = 0, Top = 0, Width = 300, Height = 60, Text = "Total: {Total}" };
            text.Measures.Add(new StiTextMeasureMeter("Sum(Sales.Amount)", "Total"));
            dashboard.Components.Add(text);

            InViewer<Viewer.Elements.Text.StiTextElementControl>(report, control =>
            {
                Assert.Equal("Total: 60", ((Drawing.Atoms.StiTextAtom)control.Atom).Text);
                Assert.True(Pixels(control, c => c.GetBrightness() < 0.5f) > 20);
            });
        }

        [Fact]
        public void DatePickerSelectionFiltersByItsDates()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Date", typeof(DateTime));
            orders.Rows.Add(new DateTime(2024, 1, 5));
            orders.Rows.Add(new DateTime(2024, 3, 9));
            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var picker = new Components.DatePicker.StiDatePickerElement { Name = "DatePicker1", Left = 0, Top = 0, Width = 300, Height = 40 };
            picker.ValueMeter = new Components.DatePicker.StiValueDatePickerMeter("Orders.Date", "Date");
            picker.SelectionMode = StiDateSelectionMode.Range;
            dashboard.Components.Add(picker);

            InViewer<Viewer.Controls.DatePicker.StiDateTimePicker>(report, control =>
            {
                control.SelectionRange = new DateTimeRange(new DateTime(2024, 2, 1), new DateTime(2024, 4, 1));
                Application.DoEvents();

                var range = Assert.IsType<DateTimeRange>(picker.SelectedValue);
                Assert.Equal(new DateTime(2024, 2, 1), range.FromDate);
                Assert.NotEmpty(picker.UserFilters);
            });
        }
    }
}
