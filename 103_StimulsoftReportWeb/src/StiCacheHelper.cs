using System;
using System.Web.Caching;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Keeps the report of a web component between its requests, in the server's cache or in the session
    /// (StiCacheParams.Mode), under the component's id and its client's guid. A derived helper may keep it elsewhere.
    /// </summary>
    public class StiCacheHelper
    {
        public virtual void SaveReportInternal(StiRequestParams requestParams, StiReport report)
        {
            var key = GetReportKey(requestParams);
            var httpContext = requestParams.HttpContext;

            if (requestParams.Cache.Mode == StiServerCacheMode.ObjectSession)
            {
                if (report == null) httpContext.Session.Remove(key);
                else httpContext.Session[key] = report;
                return;
            }

            if (report == null)
                httpContext.Cache.Remove(key);
            else
                httpContext.Cache.Insert(key, report, null, Cache.NoAbsoluteExpiration,
                    TimeSpan.FromMinutes(requestParams.Cache.Timeout), CacheItemPriority.Normal, null);
        }

        public virtual StiReport GetReportInternal(StiRequestParams requestParams)
        {
            var key = GetReportKey(requestParams);
            var httpContext = requestParams.HttpContext;

            if (requestParams.Cache.Mode == StiServerCacheMode.ObjectSession)
                return httpContext.Session?[key] as StiReport;

            return httpContext.Cache[key] as StiReport;
        }

        protected virtual string GetReportKey(StiRequestParams requestParams)
        {
            return "DorlaRelReport_" + requestParams.Id + "_" + requestParams.ClientGuid;
        }
    }
}
