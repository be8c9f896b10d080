using System.Collections.Generic;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The cross-tabs that pivot table elements are converted into, kept per element while they are drawn; an element
    /// that changes is removed so that it is converted again.
    /// </summary>
    public static class StiPivotTableToCrossTabCache
    {
        #region Fields
        private static readonly Dictionary<IStiElement, StiCrossTab> cache = new Dictionary<IStiElement, StiCrossTab>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        public static StiCrossTab Get(IStiElement element)
        {
            lock (lockObject)
                return element != null && cache.TryGetValue(element, out var crossTab) ? crossTab : null;
        }

        public static void Put(IStiElement element, StiCrossTab crossTab)
        {
            lock (lockObject)
                cache[element] = crossTab;
        }

        public static void Remove(IStiElement element)
        {
            if (element == null) return;

            lock (lockObject)
                cache.Remove(element);
        }
        #endregion
    }
}
