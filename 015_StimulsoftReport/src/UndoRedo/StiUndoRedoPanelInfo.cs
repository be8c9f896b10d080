using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiPanel component.
    /// </summary>
    public class StiUndoRedoPanelInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates whether a right-to-left rendering mode
        /// is enabled.
        /// </summary>
        public bool RightToLeft;	

        /// <summary>
        /// Gets or sets a value which indicates the value of gap between columns.
        /// </summary>
        public double ColumnGaps;

        /// <summary>
        /// Gets or sets width of the columns.
        /// </summary>
        public double ColumnWidth;

        /// <summary>
        /// Gets or sets number of the columns.
        /// </summary>
        public int Columns;
        #endregion

        /// <summary>
        /// Rebuilds a new panel from this snapshot, returning a fresh instance on each call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            Components.StiPanel component = new Components.StiPanel();
            // Columns, ColumnWidth and ColumnGaps are applied after construction, so they take
            // precedence over the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
