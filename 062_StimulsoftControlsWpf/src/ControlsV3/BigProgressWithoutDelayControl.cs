/*
 * The same large progress control, except that GetV3ID reports the BigProgressWithoutDelayControl
 * id; all other behavior is inherited.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class BigProgressWithoutDelayControl : BigProgressControl
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.BigProgressWithoutDelayControl;
        }
    }
}
