using System;
using Microsoft.Extensions.Caching.Memory;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Keeps the report of a Flash component between its requests in the server's memory, under the component's id and
    /// its client's guid, for the cache's time out after its last use. A derived helper may keep it elsewhere.
    /// </summary>
    public class StiCacheHelper
    {
        private static readonly MemoryCache cache = new MemoryCache(new MemoryCacheOptions());

        public virtual void SaveReportInternal(StiRequestParams requestParams, StiReport report)
        {
            var key = GetReportKey(requestParams);
            if (report == null) cache.Remove(key);
            else cache.Set(key, report, new MemoryCacheEntryOptions { SlidingExpiration = TimeSpan.FromMinutes(requestParams.Cache.Timeout) });
        }

        public virtual StiReport GetReportInternal(StiRequestParams requestParams)
        {
            return cache.Get(GetReportKey(requestParams)) as StiReport;
        }

        protected virtual string GetReportKey(StiRequestParams requestParams)
        {
            return "DorlaRelReport_" + requestParams.Id + "_" + requestParams.ClientGuid;
        }
    }
}
