using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Whether the cross-tab of a pivot table element has been turned into the grid that is shown: false once the
    /// cross-tab is made anew, so that the grid is laid out again.
    /// </summary>
    public static class StiPivotToConvertedStateCache
    {
        #region Fields
        private static readonly Dictionary<IStiElement, bool> cache = new Dictionary<IStiElement, bool>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        public static void PutFalse(IStiElement element)
        {
            lock (lockObject)
                cache[element] = false;
        }
        #endregion
    }
}
