using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A tab of the SL designer's panels (the dictionary, the properties): its Header is the panel's title, its
    /// Tag the panel's service.
    /// </summary>
    public class PanelsTabItemControl : TabItem
    {
    }
}
