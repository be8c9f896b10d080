using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ChartAreaEditorTests
    {
        /// <summary>
        /// The drop-down of the property grid: it picks the thumbnail of the area type asked for
        /// (the first click pushes it, the second takes its area) and presses OK or Cancel.
        /// </summary>
        private class PickingEditorService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
        {
            public Type AreaType;
            public DialogResult Press;

            public void DropDownControl(Control control)
            {
                var buttons = control.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToList();
                var thumbnail = buttons.OfType<StiToolButton>().First(b => ((StiChart)b.Tag).Area.GetType() == AreaType);
                var onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                onClick.Invoke(thumbnail, new object[] { EventArgs.Empty });
                onClick.Invoke(thumbnail, new object[] { EventArgs.Empty });

                var button = control.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c }))
                    .OfType<Button>().First(b => !(b is StiToolButton) && b.DialogResult == Press);
                onClick.Invoke(button, new object[] { EventArgs.Empty });
            }

            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public IContainer Container => null;
            public object Instance => this;
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        [Fact]
        public void TheAreaChosenInTheEditorReplacesTheChartsAreaAndItsLabels()
        {
            var chart = new StiChart();
            Assert.IsType<StiClusteredColumnArea>(chart.Area);

            var service = new PickingEditorService { AreaType = typeof(StiPieArea), Press = DialogResult.OK };
            var result = new StiAreaEditor().EditValue(service, service, chart.Area);

            Assert.IsType<StiPieArea>(chart.Area);
            Assert.Same(chart.Area, result);
            Assert.Same(chart, chart.Area.Chart);
            Assert.IsType<StiCenterPieLabels>(chart.SeriesLabels);
        }

        [Fact]
        public void CancelLeavesTheChartAsItWas()
        {
            var chart = new StiChart();
            var area = chart.Area;
            var labels = chart.SeriesLabels;

            var service = new PickingEditorService { AreaType = typeof(StiPieArea), Press = DialogResult.Cancel };
            new StiAreaEditor().EditValue(service, service, area);

            Assert.Same(area, chart.Area);
            Assert.Same(labels, chart.SeriesLabels);
        }
    }
}
