namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How a Flash component asks the server to keep its report (passed to its client, which sends it back).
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
