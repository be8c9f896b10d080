/*
 * A WPF DataGrid that loads its theme style on construction and reports its own V3 control ID,
 * adding no other behavior.
 */
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataGridV2 : DataGrid, IStiWpfV3Control
    {
        public StiDataGridV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDataGridV2;
        }
    }
}
