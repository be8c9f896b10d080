using System;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    /// <summary>
    /// The splitter at the right of a header column of the table view: the user drags it to size the column, and
    /// when the drag ends it raises ChangeColumnSizeEnd, on which the table view keeps the column's new width. Its
    /// Tag is the header column it sizes.
    /// </summary>
    public class StiWpfSplitterTableView : GridSplitter
    {
        #region Events
        public event EventHandler ChangeColumnSizeEnd;
        #endregion

        #region Constructors
        public StiWpfSplitterTableView()
        {
            this.DragCompleted += (sender, e) => ChangeColumnSizeEnd?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
