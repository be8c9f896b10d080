/*
 * A group toggle button that adds only theme loading and its V3 ID to ToggleButton. Unlike the
 * other types here it is not sealed, so other types can derive from it.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiRibbonAppGroupToggleButton : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppGroupToggleButton;
        }
        #endregion

        #region Constructors
        public StiRibbonAppGroupToggleButton() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
