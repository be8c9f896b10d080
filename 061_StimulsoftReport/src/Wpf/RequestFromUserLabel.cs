/*
 * A WPF TextBlock subclass that adds no behavior of its own and is hidden from designers.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RequestFromUserLabel : System.Windows.Controls.TextBlock
    {
        public RequestFromUserLabel()
        {
        }
    }
}
