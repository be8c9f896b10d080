namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Describes a cell of a table: its kind, its place in the table and the cells it is joined with.
    /// </summary>
    public interface IStiTableCell
    {
        /// <summary>
        /// Gets or sets what the cell shows; set to another kind, the cell is replaced in its table by a cell of that kind
        /// in its place.
        /// </summary>
        StiTablceCellType CellType { get; set; }

        /// <summary>
        /// Gets or sets the number of the cell in the table (row by row).
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the number of the column of the cell.
        /// </summary>
        int Column { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the cell is joined with its neighbours.
        /// </summary>
        bool Join { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the cell is covered by a joined cell.
        /// </summary>
        bool Merged { get; set; }

        /// <summary>
        /// Returns the cell of the join at the index (the first is the top left one).
        /// </summary>
        StiComponent GetJoinComponentByIndex(int index);
    }
}
