/*
 * A sealed button, hidden from the designer toolbox, that reports its own control ID through
 * GetV3ID and passes each new instance to the shared theme loader.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LeftTabButton : Button, IStiWpfV3Control
    {
        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22LeftTabButton;
        }
        #endregion

        #region Constructors
        public Ribbon22LeftTabButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
