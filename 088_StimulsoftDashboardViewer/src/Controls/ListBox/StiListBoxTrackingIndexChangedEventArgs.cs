using System;

namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    /// <summary>
    /// The item of a list box that the mouse now hovers (-1 for none).
    /// </summary>
    public class StiListBoxTrackingIndexChangedEventArgs : EventArgs
    {
        public int Index { get; }

        public StiListBoxTrackingIndexChangedEventArgs(int index)
        {
            this.Index = index;
        }
    }
}
