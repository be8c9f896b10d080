using System.IO;
using System.IO.Compression;

namespace Stimulsoft.Base.Zip
{
    /// <summary>
    /// An entry of a zip file read by StiZipReader20.
    /// </summary>
    public class StiZipEntry
    {
        #region Fields
        private readonly ZipArchiveEntry entry;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the path of the entry in the zip file.
        /// </summary>
        public string FullName => entry.FullName;

        /// <summary>
        /// Gets whether the entry is a file (a folder's name ends with a slash).
        /// </summary>
        public bool IsFile => !entry.FullName.EndsWith("/") && !entry.FullName.EndsWith("\\");
        #endregion

        #region Methods
        /// <summary>
        /// Writes the entry's content to the file, making its folder where it is missing.
        /// </summary>
        public void ExtractToFile(string path, bool overwrite)
        {
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            entry.ExtractToFile(path, overwrite);
        }
        #endregion

        internal StiZipEntry(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }
    }
}
