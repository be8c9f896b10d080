/*
 * Empty canvas subclass, hidden from design-time tools, adding no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public sealed class StiSLPageContentVisual : Canvas
    {
        public StiSLPageContentVisual()
        {
        }
    }

}
