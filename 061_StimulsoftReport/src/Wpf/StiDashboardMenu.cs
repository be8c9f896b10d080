/*
 * A WPF Menu subclass with no added behavior, hidden from designers.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDashboardMenu : System.Windows.Controls.Menu
    {
        public StiDashboardMenu()
        {
        }
    }
}
