/*
 * A contextual ribbon tab item whose only change is reporting the account tab's control ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiRibbonTabItemAccountV2 : StiRibbonTabContextualItemV2
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabItemAccountV2;
        }
    }
}
