using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiMenuItemVerticalSeparator : StiMenuItemSeparator
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiMenuItemVerticalSeparator;
        }
        #endregion
        #endregion
    }
}
