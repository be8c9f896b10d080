using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The containers that pivot table elements are laid out into, kept per element while they are
    /// drawn; an element that changes is removed so that it is laid out again.
    /// </summary>
    public static class StiPivotToContainerCache
    {
        #region Fields
        private static readonly Dictionary<IStiElement, object> cache = new Dictionary<IStiElement, object>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        public static object Get(IStiElement element)
        {
            lock (lockObject)
                return element != null && cache.TryGetValue(element, out var container) ? container : null;
        }

        public static void Put(IStiElement element, object container)
        {
            lock (lockObject)
                cache[element] = container;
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
