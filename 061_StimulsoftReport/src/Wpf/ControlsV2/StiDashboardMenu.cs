using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDashboardMenu : StiMenu
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDashboardMenu;
        }
        #endregion
        #endregion
    }
}
