/*
 * A WPF Button subclass that adds no behavior and is hidden at design time.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DemoOpenWhiteButton : System.Windows.Controls.Button
    {
        public DemoOpenWhiteButton()
        {
        }
    }
}
