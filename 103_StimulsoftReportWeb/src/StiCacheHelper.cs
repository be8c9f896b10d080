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

            switch (requestParams.Cache.Mode)
            {
                case StiServerCacheMode.ObjectSession:
                    if (report == null) httpContext.Session.Remove(key);
                    else httpContext.Session[key] = report;
                    break;

                case StiServerCacheMode.Session:
                    if (report == null) httpContext.Session.Remove(key);
                    else httpContext.Session[key] = report.IsDocument || report.IsRendered ? "D" + report.SavePackedDocumentToString() : "T" + report.SaveToString();
                    break;

                default:
                    if (report == null)
                        httpContext.Cache.Remove(key);
                    else
                        httpContext.Cache.Insert(key, report, null, Cache.NoAbsoluteExpiration,
                            TimeSpan.FromMinutes(requestParams.Cache.Timeout), requestParams.Cache.Priority, null);
                    break;
            }
        }

        public virtual StiReport GetReportInternal(StiRequestParams requestParams)
        {
            var key = GetReportKey(requestParams);
            var httpContext = requestParams.HttpContext;

            switch (requestParams.Cache.Mode)
            {
                case StiServerCacheMode.ObjectSession:
                    return httpContext.Session?[key] as StiReport;

                case StiServerCacheMode.Session:
                    var text = httpContext.Session?[key] as string;
                    if (string.IsNullOrEmpty(text)) return null;

                    var report = new StiReport();
                    if (text[0] == 'D') report.LoadPackedDocumentFromString(text.Substring(1));
                    else report.LoadFromString(text.Substring(1));
                    return report;

                default:
                    return httpContext.Cache[key] as StiReport;
            }
        }

        /// <summary>
        /// Keeps the cached report of the component for another time out (the report given, or the cached one).
        /// </summary>
        public virtual void UpdateObjectCacheInternal(StiRequestParams requestParams, StiReport report)
        {
            if (requestParams.Cache.Mode != StiServerCacheMode.ObjectCache) return;

            report = report ?? GetReportInternal(requestParams);
            if (report != null) SaveReportInternal(requestParams, report);
        }

        /// <summary>
        /// Removes the cached report of the component (its viewer was closed).
        /// </summary>
        public virtual void RemoveViewerCachesInternal(StiRequestParams requestParams)
        {
            SaveReportInternal(requestParams, null);
        }

        protected virtual string GetReportKey(StiRequestParams requestParams)
        {
            return "DorlaRelReport_" + requestParams.Id + "_" + requestParams.ClientGuid;
        }
    }
}
