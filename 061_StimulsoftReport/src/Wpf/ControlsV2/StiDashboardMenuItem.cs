using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDashboardMenuItem : StiMenuItem
	{
        #region Methods
        public StiDashboardMenuItem()
        {
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
            }
        }

        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDashboardMenuItem;
        }
        #endregion
        #endregion
    }
}
