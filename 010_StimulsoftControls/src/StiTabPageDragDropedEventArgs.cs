/*
 * Carries a dragged tab page with its indexes after and before the drop. Note that the constructor
 * takes newIndex before oldIndex.
 */
using System;

namespace Stimulsoft.Controls
{
    public class StiTabPageDragDropedEventArgs : EventArgs
    {
        public StiTabPage Tab { get; set; }
        public int NewIndex { get; set; }
        public int OldIndex { get; set; }

        public StiTabPageDragDropedEventArgs(StiTabPage tab, int newIndex, int oldIndex)
        {
            this.Tab = tab;
            this.NewIndex = newIndex;
            this.OldIndex = oldIndex;
        }
    }
}
