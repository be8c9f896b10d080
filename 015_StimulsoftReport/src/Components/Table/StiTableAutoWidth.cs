namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// How a table fits its width: not at all, to the width of the page, or to its own width.
    /// </summary>
    public enum StiTableAutoWidth
    {
        None,
        Page,
        Table
    }
}
