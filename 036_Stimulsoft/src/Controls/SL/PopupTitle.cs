using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The title line at the top of a drop-down's content.</summary>
    public class PopupTitle : ContentControl
    {
    }
}
