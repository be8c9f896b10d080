/*
 * A WPF MenuItem subclass with no added behavior, hidden from designers.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDashboardMenuItem : System.Windows.Controls.MenuItem
    {
        public StiDashboardMenuItem()
        {
        }
    }
}
