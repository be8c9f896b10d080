namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// How the HTML export places the components: absolutely placed spans or divs, or the cells of
    /// a table.
    /// </summary>
    public enum StiHtmlExportMode
    {
        Span = 1,
        Div = 2,
        Table = 3
    }
}
