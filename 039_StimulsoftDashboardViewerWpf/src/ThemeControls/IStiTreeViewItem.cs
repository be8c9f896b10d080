/*
 * Minimal tree-view item contract: a tag, a nullable check state and child items.
 */
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    public interface IStiTreeViewItem
    {
        object Tag { get; set; }

        bool? IsChecked { get; set; }

        ItemCollection Items { get; }
    }
}
