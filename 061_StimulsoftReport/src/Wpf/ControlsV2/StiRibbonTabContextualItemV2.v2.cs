/*
 * A ribbon tab item that changes nothing from its base except the control ID it reports.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiRibbonTabContextualItemV2 : StiRibbonTabItemV2
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabContextualItemV2;
        }
    }
}
