using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// An empty tree item: the placeholder that gives a collapsed item its expander until its children
    /// are built, or the "empty" line of a tree; it differs from StiTreeViewItem only by its theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiEmptyTreeViewItem : StiTreeViewItem
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiEmptyTreeViewItem;
        }
    }
}
