/*
 * A ToggleButton variant for the "more colors" action in the property grid. It reports its own
 * control identifier and loads the default theme outside design mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2MoreColorsToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region Constructors
        public PropertyGridV2MoreColorsToggleButton()
        {
            // The theme load is skipped in design mode, so the designer renders the stock
            // ToggleButton template.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2MoreColorsToggleButton;
        }
        #endregion
    }
}
