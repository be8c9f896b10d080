/*
 * Dashboard elements are painted by the inherited page painter, with nothing added.
 */
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiDashboardElementWpfPainter : StiPageWpfPainter
    {
    }
}
