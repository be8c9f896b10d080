using System;
using System.Collections;
using System.Web;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The MVC mobile designer's server side: the objects that its actions keep between requests (the report's
    /// checks, the clipboard…) in the server's cache, under their id and the designer's report key ("reportGuid" of the
    /// request's parameters); a derived StiCacheHelper may keep them elsewhere.
    /// </summary>
    public class StiMvcMobileDesigner
    {
        /// <summary>
        /// Keeps the designer's objects between its requests (the server's cache, for the cache's time out).
        /// </summary>
        public class StiCacheHelper
        {
            public int Timeout { get; set; } = 20;

            public virtual void SaveObject(HttpContextBase httpContext, string key, object obj)
            {
                if (obj == null) httpContext.Cache.Remove(key);
                else httpContext.Cache.Insert(key, obj, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(Timeout));
            }

            public virtual object GetObject(HttpContextBase httpContext, string key) => httpContext.Cache[key];
        }

        private static string GetKey(string id, Hashtable parameters) => $"StiMvcMobileDesigner_{parameters?["reportGuid"]}_{id}";

        public static void SaveObjectToCache(HttpContextBase httpContext, string id, object obj, Hashtable parameters, StiCacheHelper cacheHelper)
        {
            (cacheHelper ?? new StiCacheHelper()).SaveObject(httpContext, GetKey(id, parameters), obj);
        }

        public static object GetObjectFromCache(HttpContextBase httpContext, string id, Hashtable parameters, StiCacheHelper cacheHelper)
        {
            return (cacheHelper ?? new StiCacheHelper()).GetObject(httpContext, GetKey(id, parameters));
        }
    }
}
