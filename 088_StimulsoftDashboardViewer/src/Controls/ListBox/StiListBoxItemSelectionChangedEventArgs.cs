using System;
using Stimulsoft.Dashboard.Components.ListBox;

namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    /// <summary>
    /// The item of a horizontal list box whose check the user changed, and its index (-1 for none).
    /// </summary>
    public class StiListBoxItemSelectionChangedEventArgs : EventArgs
    {
        public StiListBoxItem Item { get; }

        public int ItemIndex { get; }

        public StiListBoxItemSelectionChangedEventArgs(StiListBoxItem item, int itemIndex)
        {
            this.Item = item;
            this.ItemIndex = itemIndex;
        }
    }
}
