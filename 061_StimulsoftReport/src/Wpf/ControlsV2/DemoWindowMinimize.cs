/*
 * Caption minimize button that differs from DemoWindowButtonBase only by reporting the
 * DemoWindowMinimize control ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class DemoWindowMinimize : DemoWindowButtonBase
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DemoWindowMinimize;
        }
    }
}
