/*
 * A background toggle button that adds nothing to ToggleButton. Its constructor only loads the V3
 * control theme, and GetV3ID reports which control it is.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppBackgroundToggleButton : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppBackgroundToggleButton;
        }
        #endregion

        #region Constructors
        public StiRibbonAppBackgroundToggleButton() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
