/*
 * A StiButton variant that only reports the StiStatusBarButton control ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiStatusBarButton : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiStatusBarButton;
        }
    }
}
