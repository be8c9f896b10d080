using System.Collections.Generic;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The pages that are drawn as thumbnails (the previews of a report store or a web client): while a page is
    /// registered, its elements draw sample data (numbered rows) in place of their own data.
    /// </summary>
    public static class StiDbsThumbnaiModelHelper
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static readonly HashSet<StiPage> pages = new HashSet<StiPage>();
        #endregion

        #region Methods
        public static void Add(StiPage page)
        {
            if (page == null) return;
            lock (lockObject) pages.Add(page);
        }

        public static void Remove(StiPage page)
        {
            if (page == null) return;
            lock (lockObject) pages.Remove(page);
        }

        public static bool AllowPage(this StiPage page)
        {
            if (page == null) return false;
            lock (lockObject) return pages.Contains(page);
        }
        #endregion
    }
}
