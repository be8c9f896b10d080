/*
 * Text block whose constructor sets its Foreground to black. It loads no theme.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRequestFromUserLabel : TextBlock
    {
        public StiRequestFromUserLabel()
        {
            this.Foreground = Brushes.Black;
        }
    }
}
