using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The small square toggle of the designer's panels (the brush kinds, the file lists' views): a ribbon toggle with
    /// its theme that holds an icon.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonSmallToggleButton : RibbonBigToggleButton
    {
    }
}
