#if WPF
using System.Windows.Controls;
#endif

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CloudSimpleColorButton : StiButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.CloudSimpleColorButton;
        #endregion
    }
}
