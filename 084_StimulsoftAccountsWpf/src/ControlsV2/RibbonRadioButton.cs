/*
 * A StiRadioButton variant that only overrides its identifier and pins ThemeMode to Default. Any
 * other behaviour comes from the base class.
 */
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonRadioButton : StiRadioButton
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonRadioButton;
        }

        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        
        public RibbonRadioButton()
        {
        }
    }
}
