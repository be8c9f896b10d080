using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Animation
{
    /// <summary>
    /// The painter a chart element's chart is laid out with in WPF: it measures the chart's texts as Report.Wpf's context
    /// painter does and draws into the drawing context it is given. The interaction helper lays the chart out with none
    /// of them, to find the geom under the pointer; nothing is drawn then, and no animation is played.
    /// </summary>
    public class StiWpfDashboardAnimationChartPainter : StiWpfContextPainter
    {
        public StiWpfDashboardAnimationChartPainter(Canvas canvas, StiChart chart, StiWpfChartAtom atom, DrawingContext dc)
            : base(dc)
        {
        }
    }
}
