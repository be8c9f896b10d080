namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How the web viewer shows the report: one page at a time or all pages one under another.
    /// </summary>
    public enum DorlaRelViewMode
    {
        OnePage,
        WholeReport
    }
}
