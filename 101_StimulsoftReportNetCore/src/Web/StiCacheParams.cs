namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How the report of a request is kept on the server: its time out and the helper that keeps it.
    /// </summary>
    public class StiCacheParams
    {
        /// <summary>
        /// Minutes that a cached report is kept after its last use.
        /// </summary>
        public int Timeout { get; set; } = 20;

        public StiCacheHelper Helper { get; set; } = new StiCacheHelper();
    }
}
