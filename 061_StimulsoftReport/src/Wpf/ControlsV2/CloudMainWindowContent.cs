using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The content area of a CloudMainWindow: it holds the window's page (an animated tab item with the window's title
    /// as its header) and its resources, which the options window changes when the theme changes.
    /// </summary>
    [DesignTimeVisible(false)]
    public class CloudMainWindowContent : ContentControl
    {
    }
}
