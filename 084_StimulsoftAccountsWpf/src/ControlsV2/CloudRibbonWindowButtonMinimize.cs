/*
 * A caption button built on CloudRibbonWindowButtonBase that only reports the
 * CloudRibbonWindowButtonMinimize control ID; it is not sealed.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonMinimize : CloudRibbonWindowButtonBase
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.CloudRibbonWindowButtonMinimize;
        }
    }
}
