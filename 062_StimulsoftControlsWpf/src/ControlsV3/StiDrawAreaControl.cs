/*
 * A themed control with no behaviour of its own: the constructor loads its theme through the
 * shared helper, and GetV3ID reports its identifier.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDrawAreaControl : Control, IStiWpfV3Control
    {
        public StiDrawAreaControl()
            : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDrawAreaControl;
        }
    }
}
