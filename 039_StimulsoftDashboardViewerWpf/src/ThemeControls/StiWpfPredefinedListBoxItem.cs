/*
 * A list box item that shows the given text as its content and adds no behavior to ListBoxItem.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfPredefinedListBoxItem : ListBoxItem
    {
        public StiWpfPredefinedListBoxItem(string text)
        {
            Content = text;
        }
    }
}
