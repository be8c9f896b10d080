using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ChartStyleEditorTests
    {
        /// <summary>
        /// The drop-down of the property grid: it picks the thumbnail of the report's chart style
        /// (the first click pushes it, the second takes its style) and presses OK.
        /// </summary>
        private class PickingEditorService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
        {
            public object Chart;

            public void DropDownControl(Control control)
            {
                var controls = control.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).ToList();
                var thumbnail = controls.OfType<StiToolButton>().First(b => ((StiChart)b.Tag).Style is StiCustomStyle);
                var onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                onClick.Invoke(thumbnail, new object[] { EventArgs.Empty });
                onClick.Invoke(thumbnail, new object[] { EventArgs.Empty });

                var ok = controls.OfType<Button>().First(b => !(b is StiToolButton) && b.DialogResult == DialogResult.OK);
                onClick.Invoke(ok, new object[] { EventArgs.Empty });
            }

            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public IContainer Container => null;
            public object Instance => Chart;
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        [Fact]
        public void TheReportsChartStyleChosenInTheEditorColorsTheChartsSeries()
        {
            var report = new StiReport();
            var reportStyle = new Stimulsoft.Report.StiChartStyle("Sales")
            {
                StyleColors = new[] { Color.Red, Color.Green }
            };
            report.Styles.Add(reportStyle);

            var chart = new StiChart { Name = "Chart1" };
            report.Pages[0].Components.Add(chart);
            chart.Series.Add(new StiClusteredColumnSeries());
            chart.Series.Add(new StiClusteredColumnSeries());

            var service = new PickingEditorService { Chart = chart };
            new StiChartStyleEditor().EditValue(service, service, chart.Style);

            var style = Assert.IsType<StiCustomStyle>(chart.Style);
            Assert.Same(reportStyle, style.CustomCore.ReportChartStyle);
            Assert.Equal("Sales", chart.CustomStyleName);
            Assert.Equal(Color.Red, ((StiSolidBrush)((StiClusteredColumnSeries)chart.Series[0]).Brush).Color);
            Assert.Equal(Color.Green, ((StiSolidBrush)((StiClusteredColumnSeries)chart.Series[1]).Brush).Color);
        }
    }
}
