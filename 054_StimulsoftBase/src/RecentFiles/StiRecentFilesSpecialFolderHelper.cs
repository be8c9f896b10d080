using System;
using System.IO;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Shortens the paths of the recent lists: a path inside a known folder of the user (Desktop,
    /// Documents, the profile) starts with that folder's name instead of its full path.
    /// </summary>
    public static class StiRecentFilesSpecialFolderHelper
    {
        #region Methods
        public static string GetSimplifiedPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            foreach (var folder in new[] { Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolder.MyDocuments, Environment.SpecialFolder.UserProfile })
            {
                var folderPath = Environment.GetFolderPath(folder);
                if (string.IsNullOrEmpty(folderPath))
                    continue;

                folderPath = folderPath.TrimEnd(Path.DirectorySeparatorChar);
                if (path.StartsWith(folderPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) || string.Equals(path, folderPath, StringComparison.OrdinalIgnoreCase))
                    return Path.GetFileName(folderPath) + path.Substring(folderPath.Length);
            }

            return path;
        }
        #endregion
    }
}
