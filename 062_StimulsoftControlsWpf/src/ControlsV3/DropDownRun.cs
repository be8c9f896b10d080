using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The small run glyph shown before the label of a run button (the scheduler's run button, the
    /// designer's status bar); its theme template draws the glyph.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class DropDownRun : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DropDownRun;
        }
        #endregion

        public DropDownRun()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
