using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The accounts' dialog window: a plain WPF window that its windows derive from.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWindow : System.Windows.Window
    {
    }
}
