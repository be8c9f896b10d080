namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The precision of the table of the HTML export: High keeps every line of the layout, Low
    /// joins lines closer than a few pixels into fewer rows and columns.
    /// </summary>
    public enum StiHtmlExportQuality
    {
        High = 1,
        Low = 2
    }
}
