/*
 * A radio-button-based navigation toggle. It reuses StiRadioButton, reports its own identifier and
 * forces the Default theme mode instead of the base class's choice.
 */
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonNavigationToggleButton2016 : StiRadioButton
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonNavigationToggleButton2016;
        }

        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;

        public RibbonNavigationToggleButton2016()
        {            
        }
    }
}
