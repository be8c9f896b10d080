/*
 * A sealed caption button whose behavior all comes from CloudRibbonWindowButtonBase; it only
 * reports the CloudRibbonWindowButtonClose control ID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class CloudRibbonWindowButtonClose : CloudRibbonWindowButtonBase
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.CloudRibbonWindowButtonClose;
        }
    }
}
