using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Maps.Helpers
{
    /// <summary>
    /// Finds the keys of a map's regions by the values of a data column, which may give a region by its key, its
    /// English name or its ISO code.
    /// </summary>
    public class StiMapKeyHelper
    {
        #region Methods
        /// <summary>
        /// Returns the key of the region each value names (case ignored); a value that names none stays as it is, an
        /// empty one stays null. Null where the map does not ship.
        /// </summary>
        public List<string> GetMapKeysFromNames(List<object> names, string mapIdent, string language, StiReport report)
        {
            var container = StiMapLoader.LoadResource(report, mapIdent, language);
            if (container == null || names == null)
                return null;

            return names.Select(name =>
            {
                var text = name?.ToString();
                if (string.IsNullOrEmpty(text))
                    return null;

                var path = container.Paths.FirstOrDefault(p =>
                    string.Equals(p.Key, text, StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(p.EnglishName, text, StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(p.ISOCode, text, StringComparison.InvariantCultureIgnoreCase));
                return path?.Key ?? text;
            }).ToList();
        }
        #endregion
    }
}
