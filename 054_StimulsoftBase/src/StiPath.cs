using System;
using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Resolves the paths of the files the program keeps (settings, layouts): environment variables in a path are
    /// expanded, and a relative path is taken from the folder of the program.
    /// </summary>
    public static class StiPath
    {
        /// <summary>
        /// Returns the full path of the path.
        /// </summary>
        public static string GetPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;

            path = Environment.ExpandEnvironmentVariables(path);
            return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }
}
