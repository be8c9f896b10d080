using System;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// A folder of the recent list: a local folder (Path) or a cloud folder (CloudKey, with Path the
    /// shown path of the folder in the cloud).
    /// </summary>
    public class StiRecentFolder
    {
        #region Properties
        public string Name { get; set; }

        public string Path { get; set; }

        public string CloudKey { get; set; }

        public bool IsCloud { get; set; }

        public bool IsPinned { get; set; }

        public DateTime DateModified { get; set; }

        /// <summary>
        /// The folder's identity in the recent list (kept in the file with it).
        /// </summary>
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();
        #endregion
    }
}
