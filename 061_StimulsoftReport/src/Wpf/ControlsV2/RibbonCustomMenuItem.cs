/*
 * Menu item that only overrides GetV2ID to report RibbonCustomMenuItem; the rest comes from
 * StiMenuItem.
 */
using System.ComponentModel;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonCustomMenuItem : StiMenuItem
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonCustomMenuItem;
        }
    }
}
