using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;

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

        /// <summary>
        /// Sets the hint of the label, shown while the forms show hints.
        /// </summary>
        public void SetToolTipText(string text)
        {
            if (text == null || !StiOptions.Appearance.ShowFormsHints)
                return;

            this.ToolTip = StiToolTipHelper.Get(text, PlacementMode.Bottom);
        }
    }
}
