/*
 * A button subclass of StiButton that changes nothing except the identifier returned by GetV2ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonButton : StiButton
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonButton;
        }

        public RibbonButton()
        { 
        }
    }
}
