using System.Web.Caching;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How the report of a request is kept on the server: the cache mode, its time out and the helper that keeps it.
    /// </summary>
    public class StiCacheParams
    {
        public StiServerCacheMode Mode { get; set; } = StiServerCacheMode.ObjectCache;

        /// <summary>
        /// Minutes that a cached report is kept after its last use.
        /// </summary>
        public int Timeout { get; set; } = 20;

        /// <summary>
        /// The data of the dashboards is kept when the viewer switches their tabs.
        /// </summary>
        public bool UseDashboardCacheOnTabSwitch { get; set; }

        /// <summary>
        /// The priority of the cached report in the server's cache.
        /// </summary>
        public CacheItemPriority Priority { get; set; } = CacheItemPriority.Normal;

        public StiCacheHelper Helper { get; set; } = new StiCacheHelper();
    }
}
