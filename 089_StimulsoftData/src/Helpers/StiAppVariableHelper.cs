using System.Collections;

namespace Stimulsoft.Data.Helpers
{
    /// <summary>
    /// The values of the application's variables that the data engine keeps for a report, by the key of the report.
    /// </summary>
    public static class StiAppVariableHelper
    {
        private static readonly Hashtable cache = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// The report that had the old key has got the new key: the values kept for the old key are kept for the new
        /// key too.
        /// </summary>
        public static void MakeTheSameCache(string oldKey, string newKey)
        {
            if (oldKey == null || newKey == null || oldKey == newKey) return;

            var values = cache[oldKey];
            if (values != null) cache[newKey] = values;
        }

        /// <summary>
        /// As above, by the keys of the two reports (a copy of a report keeps the values of the first).
        /// </summary>
        public static void MakeTheSameCache(Stimulsoft.Base.IStiAppCell oldReport, Stimulsoft.Base.IStiAppCell newReport)
        {
            MakeTheSameCache(oldReport?.GetKey(), newReport?.GetKey());
        }
    }
}
