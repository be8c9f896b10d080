using System;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public delegate void StiTreeViewDoubleClickEventHandlers(object sender, StiTreeViewDoubleClickEventArgs e);

    /// <summary>
    /// The item of a StiTreeView that was double-clicked.
    /// </summary>
    public class StiTreeViewDoubleClickEventArgs : EventArgs
    {
        public TreeViewItem Item { get; }

        public StiTreeViewDoubleClickEventArgs(TreeViewItem item)
        {
            Item = item;
        }
    }
}
