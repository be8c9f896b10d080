/*
 * A caption button built on CloudRibbonWindowButtonBase that only reports the
 * CloudRibbonWindowButtonMinimizeToWindow control ID; it is not sealed.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonMinimizeToWindow : CloudRibbonWindowButtonBase
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.CloudRibbonWindowButtonMinimizeToWindow;
        }
    }
}
