using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    /// <summary>
    /// The dialog window of the accounts' older controls (the map creator window derives from it): a plain WPF window.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWindow : System.Windows.Window
    {
    }
}
