namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The cell of a cards element under the mouse: its column, its card (row) and its value.
    /// </summary>
    public class StiCardsElementMouseOverData
    {
        #region Properties
        public int ColumnIndex { get; set; }

        public int RowIndex { get; set; }

        public object Value { get; set; }
        #endregion
    }
}
