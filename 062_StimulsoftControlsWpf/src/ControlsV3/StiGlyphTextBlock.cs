/*
 * A TextBlock whose constructor loads its V3 theme dictionary through StiWpfV3ThemeHelper, keyed
 * by the ID returned by GetV3ID.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiGlyphTextBlock : TextBlock, IStiWpfV3Control
    {
        public StiGlyphTextBlock()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiGlyphTextBlock;
        }
    }
}
