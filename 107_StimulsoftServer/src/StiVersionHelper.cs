/*
 * Turns a dotted version string into a Version, returning null unless it has three or four
 * dot-separated parts that Version.TryParse accepts; "1.2" yields null, while "1.2.3" parses.
 */
using System;

namespace Stimulsoft.Server
{
    public static class StiVersionHelper
    {
        #region Methods

        public static Version ParseVersion(string strVersion)
        {
            if (string.IsNullOrWhiteSpace(strVersion) || !strVersion.Contains("."))
                return null;

            var dots = strVersion.Split('.');

            if (dots.Length < 3 || dots.Length > 4)
                return null;

            if (!Version.TryParse(strVersion, out var version))
                return null;

            return version;
        }

        #endregion
    }
}
