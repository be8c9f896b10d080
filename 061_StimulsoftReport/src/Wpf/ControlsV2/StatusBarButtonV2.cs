using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A flat button of the designer's status bar (the units and report checker buttons).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StatusBarButtonV2 : Button
    {
        public StatusBarButtonV2()
        {
            this.Background = System.Windows.Media.Brushes.Transparent;
            this.BorderThickness = new System.Windows.Thickness(0);
            this.Padding = new System.Windows.Thickness(4, 0, 4, 0);
        }
    }
}
