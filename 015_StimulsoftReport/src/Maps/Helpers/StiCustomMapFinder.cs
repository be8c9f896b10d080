using System.Collections.Generic;

namespace Stimulsoft.Report.Maps.Helpers
{
    /// <summary>
    /// Keeps the custom maps found in the resources of reports (resources of the type CustomMap),
    /// by the name of their resource. Clear forgets them, so that a map added or changed in the
    /// resources is found anew.
    /// </summary>
    public static class StiCustomMapFinder
    {
        private static readonly Dictionary<string, byte[]> maps = new Dictionary<string, byte[]>();
        private static readonly object lockObject = new object();

        /// <summary>
        /// Forgets the custom maps found so far.
        /// </summary>
        public static void Clear()
        {
            lock (lockObject)
                maps.Clear();
        }

        /// <summary>
        /// Returns true where the report holds a custom map resource of that name with content (which is kept
        /// as found).
        /// </summary>
        public static bool IsCorrectMap(StiReport report, string resourceName)
        {
            var resource = report?.Dictionary?.Resources[resourceName];
            if (resource == null || resource.Type != Dictionary.StiResourceType.CustomMap || resource.Content == null || resource.Content.Length == 0)
                return false;

            lock (lockObject)
                maps[resourceName] = resource.Content;

            return true;
        }

        /// <summary>
        /// Returns true where the map identifier names a custom map found so far (not one of the built-in maps).
        /// </summary>
        public static bool IsCustom(string mapIdent)
        {
            if (string.IsNullOrEmpty(mapIdent)) return false;

            lock (lockObject)
                return maps.ContainsKey(mapIdent);
        }
    }
}
