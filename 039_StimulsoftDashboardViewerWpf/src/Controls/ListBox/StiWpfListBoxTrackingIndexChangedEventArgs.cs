/*
 * Event data holding a single item index, set once in the constructor and read-only afterwards.
 */
using System;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox
{
    public class StiWpfListBoxTrackingIndexChangedEventArgs : EventArgs
    {
        public int ItemIndex { get; }

        public StiWpfListBoxTrackingIndexChangedEventArgs(int itemIndex)
        {
            ItemIndex = itemIndex;
        }
    }
}
