/*
 * A list box type with no members of its own; the base constructor loads the list box theme from
 * the given colors, and all behavior comes from StiWpfListBox.
 */
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfHorizontalListBox : StiWpfListBox
    {
        public StiWpfHorizontalListBox(StiControlColorCollection colors) 
            : base(colors)
        {
        }
    }
}
