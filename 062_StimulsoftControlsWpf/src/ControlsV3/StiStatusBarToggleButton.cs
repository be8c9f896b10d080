/*
 * A StiToggleButton variant that only overrides GetV3ID to report StiStatusBarToggleButton.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiStatusBarToggleButton : StiToggleButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiStatusBarToggleButton;
        }
    }
}
