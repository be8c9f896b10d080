using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A button of a StiToolBar.
    /// </summary>
    public class StiToolBarButton : Button
    {
    }
}
