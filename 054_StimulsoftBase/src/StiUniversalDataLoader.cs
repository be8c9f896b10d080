using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Loads the data files that a connection's path names when the path is a folder: the connection windows of file
    /// data (CSV, dBase) read each file of the folder that the mask takes into a table of one data set.
    /// </summary>
    public static class StiUniversalDataLoader
    {
        #region Methods
        /// <summary>
        /// The files of the folder that match the mask (such as "*.csv"), in the order of their names, each with its
        /// name without extension and its content; null where the path is no folder or holds no such file. The report
        /// is the one whose connection reads them.
        /// </summary>
        public static List<StiUniversalDataLoaderItem> LoadMutiple(IStiReport report, string path, string mask)
        {
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return null;

            var files = Directory.GetFiles(path, mask).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            if (files.Count == 0)
                return null;

            return files.Select(f => new StiUniversalDataLoaderItem(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f))).ToList();
        }
        #endregion
    }
}
