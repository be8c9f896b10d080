/*
 * A sealed subclass of BigProgressControl that only overrides GetV2ID to report its own
 * StiWpfV2ControlID; everything else comes from the base class.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class BigProgressWithoutDelayControl : BigProgressControl
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.BigProgressWithoutDelayControl;
        }
        #endregion
    }
}
