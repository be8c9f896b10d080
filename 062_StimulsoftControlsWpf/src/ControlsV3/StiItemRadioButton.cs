using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A checkable tile of the wizards' and editors' galleries (chart types, label positions, gauges):
    /// a radio button that carries its item in Tag; its look comes from the theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiItemRadioButton : RadioButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiItemRadioButton;
        }
        #endregion

        public StiItemRadioButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
