using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design.Controls;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ChartWizardFormTests
    {
        private static object Call(object form, string name, params object[] args) =>
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void TheChartWizardGivesANewChartTheChosenTypeAndASeriesOfThatType()
        {
            var report = new StiReport();
            var chart = new StiChart();
            report.Pages[0].Components.Add(chart);

            using (var form = new StiChartEditorForm(chart))
            {
                // The pie's thumbnail is clicked in the type gallery (three cells a row, 190 by 185 apart).
                var areas = Field<StiService[]>(form, "chartAreas");
                var index = Array.FindIndex(areas, a => a is StiPieArea);
                Call(form, "scChartType_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5 + (index % 3) * 190 + 20, (index / 3) * 185 + 20, 0));
                Call(form, "ApplySettings", null, EventArgs.Empty);

                // The add-series menu offers the series of the chosen area; one is clicked.
                Call(form, "ButtonAddSeries_PopupOpen", null, EventArgs.Empty);
                var item = Field<StiButtonX>(form, "tbAddSeries").SubItems.OfType<StiButtonItemX>().First(i => i.Name == nameof(StiPieSeries));
                Call(form, "OnSeriesAddClick", item, EventArgs.Empty);

                Call(form, "Wizard_FinishClick", null, EventArgs.Empty);
            }

            Assert.IsType<StiPieArea>(chart.Area);
            Assert.IsType<StiPieSeries>(Assert.Single(chart.Series.Cast<StiSeries>()));
            Assert.Same(chart, chart.Series[0].Chart);
        }

        [Fact]
        public void TheChartWizardCancelledLeavesTheChartsSeriesAsTheyWere()
        {
            var report = new StiReport();
            var chart = new StiChart();
            report.Pages[0].Components.Add(chart);
            var series = new StiClusteredColumnSeries { Title = "Sales" };
            chart.Series.Add(series);

            using (var form = new StiChartEditorForm(chart))
            {
                // The series is renamed on the Serieses page, then the wizard is cancelled.
                Field<Control>(form, "tbSeriesName").Text = "Renamed";
                Call(form, "Wizard_CancelClick", null, EventArgs.Empty);
            }

            Assert.Same(series, Assert.Single(chart.Series.Cast<StiSeries>()));
            Assert.Equal("Sales", series.Title);
        }

        [Fact]
        public void TheSeriesPageShownLargerKeepsItsListBesideTheBoxesAndNamesTheAddedSeries()
        {
            var report = new StiReport();
            var chart = new StiChart();
            report.Pages[0].Components.Add(chart);

            using (var form = new StiChartEditorForm(chart))
            {
                form.Show();
                form.ClientSize = new System.Drawing.Size(form.ClientSize.Width + 200, form.ClientSize.Height + 100);
                Field<Stimulsoft.Controls.StiWizard>(form, "Wizard").SelectedIndex = 2;

                Call(form, "ButtonAddSeries_PopupOpen", null, EventArgs.Empty);
                var item = Field<StiButtonX>(form, "tbAddSeries").SubItems.OfType<StiButtonItemX>().First(i => i.Name == nameof(StiClusteredColumnSeries));
                Call(form, "OnSeriesAddClick", item, EventArgs.Empty);
                Application.DoEvents();

                // The series list stays left of the tab control with the argument and value boxes and their labels.
                Assert.True(Field<Control>(form, "panelSeries").Right < Field<Control>(form, "stiTabControl1").Left);
                // The list names the series as the add-series menu did.
                Assert.Equal(item.Text, Field<Stimulsoft.Controls.StiListBox>(form, "lbSeries").Items[0].ToString());
            }
        }
    }
}
