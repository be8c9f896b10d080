using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A label of a setup form that loads the V3 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class TextBlockInfo : System.Windows.Controls.TextBlock, IStiWpfV3Control
    {
        public TextBlockInfo()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TextBlockInfo;
        }
    }
}
