/*
 * A scroll viewer that reports its own control ID. When the OS check says Windows 11, it also
 * gives itself a uniform border whose thickness is StiScale.ScaleThickness.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudScrollViewer : StiScrollViewer
    {
        public CloudScrollViewer() 
        {
            if (StiOSVersion.IsWindows11())
            {
                BorderThickness = new Thickness(StiScale.ScaleThickness);
            }
        }
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudScrollViewer;
        }
    }
}
