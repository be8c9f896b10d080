using System;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// A file of the recent list: a local file (Path), a cloud item (CloudKey, with Path the shown
    /// path of the item in the cloud) or a Google Drive file (GoogleDriveKey).
    /// </summary>
    public class StiRecentFile
    {
        #region Properties
        public string Name { get; set; }

        public string Path { get; set; }

        public string CloudKey { get; set; }

        public string FolderKey { get; set; }

        public string GoogleDriveKey { get; set; }

        public bool IsCloud { get; set; }

        public bool IsGoogleDrive { get; set; }

        public bool IsPinned { get; set; }

        public DateTime DateModified { get; set; }

        public StiReportContentType ContentType { get; set; }

        /// <summary>
        /// The file as the designer's settings keep it: the path of a local file, "cloud\\key\\name" of a cloud item.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string FileName { get; set; }
        #endregion

        public StiRecentFile()
        {
        }

        /// <summary>
        /// A file of the designer's settings list: a local file, or a cloud item when a key is given.
        /// </summary>
        public StiRecentFile(string fileName, string name, object cloudKey)
        {
            this.FileName = fileName;
            this.Name = name;
            this.CloudKey = cloudKey as string;
            this.IsCloud = this.CloudKey != null;
            if (!this.IsCloud)
                this.Path = fileName;
        }
    }
}
