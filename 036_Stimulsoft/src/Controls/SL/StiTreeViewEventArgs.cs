using System;

namespace Stimulsoft.Controls.SL
{
    public delegate void StiTreeViewHandler(object sender, StiTreeViewEventArgs e);

    /// <summary>
    /// The item of a StiTreeView that was selected, opened or closed (null when nothing is selected).
    /// </summary>
    public class StiTreeViewEventArgs : EventArgs
    {
        public StiTreeViewItem Item { get; }

        public StiTreeViewEventArgs(StiTreeViewItem item)
        {
            Item = item;
        }
    }
}
