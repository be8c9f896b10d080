/*
 * A small WPF ToggleButton that loads the Default account theme when constructed outside the
 * designer. It identifies itself through GetV2ID like the other V2 controls.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonSmallToggleButton : System.Windows.Controls.Primitives.ToggleButton, IStiAccountV2Control
    {
        public RibbonSmallToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonSmallToggleButton;
        }
    }
}
