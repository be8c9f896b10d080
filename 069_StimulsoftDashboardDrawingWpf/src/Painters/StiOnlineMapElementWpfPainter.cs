/*
 * Declares a painter for online map elements that adds no members, so all painting comes from the
 * atom element base painter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiOnlineMapElementWpfPainter : StiAtomElementWpfPainter
    {
    }
}
