namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Describes a table component (the designer shows its table tools for it).
    /// </summary>
    public interface IStiTableComponent
    {
        int ColumnCount { get; set; }

        int RowCount { get; set; }
    }
}
