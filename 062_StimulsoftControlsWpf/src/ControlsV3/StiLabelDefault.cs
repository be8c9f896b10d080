/*
 * A TextBlock that loads its V3 theme dictionary on construction, looked up by the StiLabelDefault
 * ID from GetV3ID.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiLabelDefault : TextBlock, IStiWpfV3Control
    {
        public StiLabelDefault()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiLabelDefault;
        }
    }
}
