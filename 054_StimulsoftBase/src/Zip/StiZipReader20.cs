using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace Stimulsoft.Base.Zip
{
    /// <summary>
    /// Reads the entries of a zip file (the get-started window unpacks a product's libraries with it).
    /// </summary>
    public class StiZipReader20 : IDisposable
    {
        #region Fields
        private readonly ZipArchive archive;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the entries of the zip file, folders and files.
        /// </summary>
        public List<StiZipEntry> Entries { get; }
        #endregion

        #region Methods
        public void Dispose()
        {
            archive.Dispose();
        }
        #endregion

        public StiZipReader20(string path)
        {
            archive = ZipFile.OpenRead(path);
            Entries = archive.Entries.Select(e => new StiZipEntry(e)).ToList();
        }
    }
}
