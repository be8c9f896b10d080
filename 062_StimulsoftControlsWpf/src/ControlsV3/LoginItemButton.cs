/*
 * A StiButton variant with no extra behaviour that only reports the LoginItemButton control ID.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class LoginItemButton : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.LoginItemButton;
        }
    }
}
