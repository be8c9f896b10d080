namespace Stimulsoft.Report
{
    /// <summary>
    /// How the Silverlight viewer takes the rendered pages from the host page's handler: all at once, or one page a
    /// call.
    /// </summary>
    public enum StiPageLoadingMode
    {
        AllPages,
        OnePage
    }
}
