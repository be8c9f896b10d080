/*
 * A sealed ContentControl with no members of its own beyond applying the control theme and
 * returning the StiTransparentPanelWithBorder id.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiTransparentPanelWithBorder : ContentControl, IStiWpfV3Control
    {
        public StiTransparentPanelWithBorder()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTransparentPanelWithBorder;
        }
    }
}
