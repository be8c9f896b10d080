/*
 * Declares a list box painter that adds nothing to StiAtomElementWpfPainter and inherits all its
 * painting.
 */
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiListBoxElementWpfPainter : StiAtomElementWpfPainter
    {
    }
}
