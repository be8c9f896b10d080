using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Drops what the caches of the dashboards keep for a report (its key names the report), so the
    /// next drawing reads its data again: the designer calls it when a connection, data source or
    /// variable changes.
    /// </summary>
    public static class StiCacheCleaner
    {
        #region Methods
        /// <summary>
        /// Cleans what is cached for the report (nothing for no report).
        /// </summary>
        public static void Clean(IStiApp app)
        {
            if (app != null)
                Clean(app.GetKey());
        }

        /// <summary>
        /// Cleans what is cached for the report of the dictionary.
        /// </summary>
        public static void Clean(IStiAppDictionary dictionary)
        {
            Clean(dictionary?.GetApp());
        }

        /// <summary>
        /// Cleans what is cached for the report of the component or element.
        /// </summary>
        public static void Clean(IStiAppComponent component)
        {
            Clean(component?.GetApp());
        }

        /// <summary>
        /// Cleans what is cached for the report of the key.
        /// </summary>
        public static void Clean(string appKey)
        {
            if (appKey != null)
                StiDashboardImageHyperlinkCache.Clean(appKey);
        }
        #endregion
    }
}
