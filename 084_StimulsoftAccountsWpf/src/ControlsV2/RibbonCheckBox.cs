/*
 * A checkbox variant of StiCheckBox that reports its own identifier and forces the Default theme
 * mode through the ThemeMode override.
 */
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonCheckBox : StiCheckBox
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonCheckBox;
        }

        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;

        public RibbonCheckBox()
            : base()
        {}
    }
}
