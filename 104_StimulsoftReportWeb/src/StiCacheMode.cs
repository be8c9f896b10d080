namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Where the web designer keeps the template and the pictures of its preview: the server's cache or the session.
    /// </summary>
    public enum StiCacheMode
    {
        ObjectCache,
        Session
    }
}
