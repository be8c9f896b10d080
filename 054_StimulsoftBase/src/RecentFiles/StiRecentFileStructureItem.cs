using System;
using System.IO;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// A folder, drive or file shown by a local file structure.
    /// </summary>
    public class StiRecentFileStructureItem
    {
        #region Properties
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsFolder { get; set; }

        public DateTime DateModified { get; set; }

        /// <summary>
        /// The label of a drive; null for folders and files.
        /// </summary>
        public string VolumeLabel { get; set; }

        public DriveType DriveType { get; set; }
        #endregion
    }
}
