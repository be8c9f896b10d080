using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A tab of a VerticalTabControl.
    /// </summary>
    public class VerticalTabItem : TabItem
    {
    }
}
