using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The ribbon's toggle button of the designer's editor windows (the border sides, the drop shadow): a ribbon toggle
    /// with its theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonToggleButton : RibbonBigToggleButton
    {
    }
}
