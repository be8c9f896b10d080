/*
 * Empty content control that the table page navigation view places in ellipsis slots.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    class StiPageNavigationEllipsis : ContentControl
    {
    }
}
