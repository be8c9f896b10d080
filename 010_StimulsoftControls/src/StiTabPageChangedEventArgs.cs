using System;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Holds the tab selected before and after a change: the page selected before and the page
    /// selected after a tab change.
    /// </summary>
    public class StiTabPageChangedEventArgs : EventArgs
    {
        public StiTabPage OldTab { get; set; }
        public StiTabPage NewTab { get; set; }

        public StiTabPageChangedEventArgs(StiTabPage oldTab, StiTabPage newTab)
        {
            this.OldTab = oldTab;
            this.NewTab = newTab;
        }
    }
}
