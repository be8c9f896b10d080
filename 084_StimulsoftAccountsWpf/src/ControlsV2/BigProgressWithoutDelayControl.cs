/*
 * Declares a sealed subclass of BigProgressControl that keeps the base behaviour and only reports
 * its own identifier from GetV2ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class BigProgressWithoutDelayControl : BigProgressControl
    {
        public override StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.BigProgressWithoutDelayControl;
        }

        public BigProgressWithoutDelayControl()
        {
        }
    }
}
