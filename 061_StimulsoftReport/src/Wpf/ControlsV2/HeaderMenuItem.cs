using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class HeaderMenuItem : StiMenuItem
    {
        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.HeaderMenuItem;
        }
        #endregion
    }
}
