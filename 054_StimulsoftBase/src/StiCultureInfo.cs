using System.Collections;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Base
{
    public static class StiCultureInfo
    {
        #region Fields
        /// <summary>
        /// Names whose CultureInfo construction threw are kept here and never removed. Later
        /// lookups of such a name return null without trying again. Keys match case-sensitively, so
        /// another casing of the same name is tried again.
        /// </summary>
        private static Hashtable failedCultures = new Hashtable();
        #endregion

        #region Methods.CultureInfo
        /// <summary>
        /// Sets a culture to the specified name.
        /// </summary>
        /// <param name="culture">The specified name of the culture.</param>
        public static CultureInfo Set(string culture, bool useUserOverride = true)
        {
            // The culture is captured before any change so the caller can restore it. It is
            // returned even when nothing was changed.
            var currCulture = Thread.CurrentThread.CurrentCulture;

            // Exceptions from the lookup or the assignment are swallowed, and the thread keeps its
            // culture.
            try
            {
                var info = GetByName(culture, useUserOverride);
                // An unknown name yields null, which leaves the thread's culture as it was.
                if (info != null) Thread.CurrentThread.CurrentCulture = info;
            }
            catch
            {
            }

            return currCulture;
        }

        /// <summary>
        /// Sets a culture to the specified name.
        /// </summary>
        /// <param name="info">The specified CultureInfo object.</param>
        public static CultureInfo Set(CultureInfo info, bool useUserOverride = true)
        {
            var currCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                if (info != null) Thread.CurrentThread.CurrentCulture = info;
            }
            catch
            {
            }

            return currCulture;
        }

        /// <summary>
        /// Sets the culture that represents the English (the United States).
        /// </summary>
        public static CultureInfo SetEN(bool useUserOverride = true)
        {
            // Same contract as Set: the previous culture is returned for restoring.
            var currCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                var info = GetEN(useUserOverride);
                if (info != null) Thread.CurrentThread.CurrentCulture = info;
            }
            catch
            {
            }

            return currCulture;
        }
        #endregion

        #region Methods.CultureInfo (GetEN(), GetES(), GetNN(), GetNB())
        /// <summary>
        /// Returns the culture that represents the English (the United States).
        /// </summary>
        public static CultureInfo GetEN(bool useUserOverride = true)
        {
            return new CultureInfo("en-US", useUserOverride);
        }

        /// <summary>
        /// Returns the culture that represents the Spanish (the Spain).
        /// </summary>
        public static CultureInfo GetES(bool useUserOverride = true)
        {
            return new CultureInfo("es-ES", useUserOverride);
        }

        /// <summary>
        /// Returns the culture that represents the Norwegian Nynorsk (Norway).
        /// </summary>
        public static CultureInfo GetNN(bool useUserOverride = true)
        {
            return new CultureInfo("nn-NO", useUserOverride);
        }

        /// <summary>
        /// Returns the culture that represents the Norwegian Bokmal (Norway).
        /// </summary>
        public static CultureInfo GetNB(bool useUserOverride = true)
        {
            return new CultureInfo("nb-NO", useUserOverride);
        }
        #endregion

        #region Methods.CultureInfo (GetByName or GetEN)
        /// <summary>
        /// Returns the culture that represents the specified name or returns
        /// the culture is represented English (the United States).
        /// </summary>
        /// <param name="culture">The name of culture.</param>
        public static CultureInfo GetOrEN(string culture, bool useUserOverride = true)
        {
            // Null, whitespace, unknown or previously failed names all fall back to en-US.
            return GetByName(culture, useUserOverride) ?? GetEN(useUserOverride);
        }

        /// <summary>
        /// Returns the culture that represents the specified name.
        /// </summary>
        /// <param name="culture">The name of culture.</param>
        public static CultureInfo GetByName(string culture, bool useUserOverride = true)
        {
            // Blank names return before the lock and are never added to the cache.
            if (string.IsNullOrWhiteSpace(culture)) return null;

            // The lock serializes the cache check, the construction and the insert, so concurrent
            // callers see a consistent table.
            lock (failedCultures)
            {
                try
                {
                    if (failedCultures[culture] != null) return null;

                    return new CultureInfo(culture, useUserOverride);
                }
                catch
                {
                    // Any non-null value marks the name as failed; the table itself serves as that
                    // marker.
                    failedCultures[culture] = failedCultures;

                    return null;
                }
            }
        }
        #endregion
    }
}
