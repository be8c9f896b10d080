namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// What a cell of the grid of a cross-tab holds.
    /// </summary>
    public enum StiCellType
    {
        Field,
        Header,
        SumHeader,
        ColHeader,
        ColTotal,

        /// <summary>
        /// A total of the row headers (Header is a value of them).
        /// </summary>
        RowTotal,

        /// <summary>
        /// The names the dashboards' pivot export gives: the cross-tab's title and totals titles and a blank body cell
        /// (none of which the grid over data makes), and other names of the headers above.
        /// </summary>
        Title,
        Totals,
        BlankField,
        RowHeader = Header,
        ColumnHeader = ColHeader,
        ColumnTotal = ColTotal
    }
}
