using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The small square ribbon button of the designers' top panels and context menus (an icon, a tool
    /// tip, a click): the ribbon button with its theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonSmallButton : RibbonButton
    {
    }
}
