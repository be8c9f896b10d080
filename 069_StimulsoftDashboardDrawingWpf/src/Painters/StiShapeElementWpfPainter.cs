/*
 * Shape element painter that adds nothing to the atom painter base class.
 */
using System.Windows.Media;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiShapeElementWpfPainter : StiAtomElementWpfPainter
    {

    }
}
