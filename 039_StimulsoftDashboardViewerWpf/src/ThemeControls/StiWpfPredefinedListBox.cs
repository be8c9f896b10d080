/*
 * A list box type that adds nothing to the standard WPF ListBox and loads no theme itself.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfPredefinedListBox : ListBox
    {
    }
}
