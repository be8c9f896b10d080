using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Report;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class ListBoxFilterTests
    {
        /// <summary>
        /// Choosing an item of a single-selection list box in the viewer filters the other elements on that item's key
        /// (not on the first item, which the element filters on before the user chooses).
        /// </summary>
        [Fact]
        public void SelectingAListBoxItemFiltersOnItsKey()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            foreach (var region in new[] { "West", "South", "East" })
                sales.Rows.Add(region, 10m);
            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var listBox = new StiListBoxElement { Name = "ListBox1", Width = 200, Height = 200 };
            listBox.KeyMeter = new StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);
            ((Report.Dashboard.IStiFilterElement)listBox).ApplyDefaultFilters();
            Assert.Equal("East", listBox.UserFilters.Single().Value);

            var visualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(listBox.GetType(), Base.StiGuiMode.Gdi);
            using (var control = (Viewer.Elements.ListBox.StiOneListBoxElementControl)visualizer.Render(listBox))
            {
                control.RefreshChild(control.GetOrCreateData());
                var list = control.Controls.OfType<Viewer.Controls.ListBox.StiListBox>().Single();
                list.SelectedIndex = list.Items.Cast<StiListBoxItem>().ToList().FindIndex(i => i.Label == "South");

                // The control applies the selection after its 300 ms wait.
                var watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 1000) Application.DoEvents();
                Assert.Equal("South", listBox.UserFilters.Single().Value);
            }
        }

        /// <summary>
        /// A multi-pick list box with a cap of two items and two ticked refuses a third one found by its search box,
        /// and an item found by the search that is ticked shows its tick.
        /// </summary>
        [Fact]
        public void ListBoxCapCountsTheItemsItsSearchHides()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            for (var i = 1; i <= 12; i++)
                sales.Rows.Add($"Region{i:00}");
            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var listBox = new StiListBoxElement { Name = "ListBox1", SelectionMode = Report.Dashboard.StiItemSelectionMode.Multiple, MaxSelectedItems = 2 };
            listBox.KeyMeter = new StiKeyListBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(listBox);

            var visualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(listBox.GetType(), Base.StiGuiMode.Gdi);
            using (var control = (Viewer.Elements.ListBox.StiMultiListBoxElementControl)visualizer.Render(listBox))
            {
                control.RefreshChild(control.GetOrCreateData());
                var list = (CheckedListBox)control.Child;
                var search = control.Controls.Cast<Control>().Single(c => c.GetType().Name == "StiHintTextBox");
                search.Text = "12";
                list.SetItemChecked(0, true);
                Assert.Equal(new object[] { "Region01", "Region02" }, (object[])listBox.SelectedValue);

                search.Text = "01";
                Assert.True(list.GetItemChecked(0));
            }
        }
    }
}
