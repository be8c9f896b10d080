/*
 * A tree view box type that adds no members and passes the colors and the multi-mode flag straight
 * to StiWpfTreeViewBox.
 */
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfMultiTreeViewBox : StiWpfTreeViewBox
    {

        public StiWpfMultiTreeViewBox(StiControlColorCollection colors, bool isMultiMode) :
            base(colors, isMultiMode)
        {
        }
    }
}
