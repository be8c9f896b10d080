using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A plain command item of the designer's application menu (Share, Publish, Help, Close, Options, About): a ribbon
    /// button with its theme that raises Click, beside the group items (RibbonGroupMenuItem2010) that open a page.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonMenuItem2010 : RibbonButton
    {
    }
}
