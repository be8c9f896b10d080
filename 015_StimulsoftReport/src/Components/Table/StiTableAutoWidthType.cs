namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Which columns change their width when a table fits its width.
    /// </summary>
    public enum StiTableAutoWidthType
    {
        None,
        FullTable,
        LastColumns
    }
}
