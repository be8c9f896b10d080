/*
 * A list box item type with no content or members, set apart from other items only by its type.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfPredefinedListBoxSeparator : ListBoxItem
    {
    }
}
