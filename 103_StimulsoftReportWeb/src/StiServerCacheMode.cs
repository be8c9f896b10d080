namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Where the server keeps the report of a web component between its requests.
    /// </summary>
    public enum StiServerCacheMode
    {
        /// <summary>The report object in the server's cache.</summary>
        ObjectCache,
        /// <summary>The report object in the session.</summary>
        ObjectSession,
        /// <summary>The report saved as a packed string in the session.</summary>
        Session
    }
}
