#if WPF
using System.Windows.Controls;
#endif

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PublishButtonMore : StiButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.PublishButtonMore;
        #endregion
    }
}
