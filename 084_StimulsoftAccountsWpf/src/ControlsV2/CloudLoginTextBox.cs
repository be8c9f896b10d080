/*
 * Inherits everything from StiTextBox and only reports CloudLoginTextBox as its
 * StiAccountV2ControlID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CloudLoginTextBox : StiTextBox
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.CloudLoginTextBox;
        }
    }
}
