/*
 * A back toggle button with no behavior beyond ToggleButton. The constructor loads its V3 theme,
 * which supplies the look, and GetV3ID names the type.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppBackToggleButton : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppBackToggleButton;
        }
        #endregion

        #region Constructors
        public StiRibbonAppBackToggleButton() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
