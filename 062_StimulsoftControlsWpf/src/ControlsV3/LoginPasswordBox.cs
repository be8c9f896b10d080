/*
 * A password box that differs from its base only in returning the LoginPasswordBox ID from
 * GetV3ID.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class LoginPasswordBox : StiPasswordBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.LoginPasswordBox;
        }
    }
}
