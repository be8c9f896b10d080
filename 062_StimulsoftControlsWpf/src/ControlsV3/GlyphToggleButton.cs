/*
 * A toggle button with no behaviour of its own. It loads its theme on construction and reports the
 * GlyphToggleButton control ID, so its look comes entirely from that theme.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class GlyphToggleButton : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public GlyphToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.GlyphToggleButton;
        }
        #endregion
    }
}
