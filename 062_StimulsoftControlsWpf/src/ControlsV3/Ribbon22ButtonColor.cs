/*
 * A sealed WPF button, hidden from the designer toolbox, that reports its control ID through
 * GetV3ID and hands each new instance to the shared theme loader.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ButtonColor : Button, IStiWpfV3Control
    {
        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ButtonColor;
        }
        #endregion

        #region Constructors
        public Ribbon22ButtonColor()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
