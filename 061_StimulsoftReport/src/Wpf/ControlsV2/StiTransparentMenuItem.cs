using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiTransparentMenuItem : StiMenuItem
	{
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTransparentMenuItem;
        }
        #endregion
        #endregion
    }
}
