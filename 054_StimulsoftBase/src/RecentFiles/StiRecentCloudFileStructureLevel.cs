using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// One folder of the cloud with the folders and reports the cloud connector put in it. The root
    /// level has no key.
    /// </summary>
    public class StiRecentCloudFileStructureLevel : IStiRecentCloudFileStructureLevel
    {
        #region Properties
        public string Name { get; set; }

        public string Key { get; set; }

        public string FolderKey { get; set; }

        public bool IsRoot { get; set; }

        public List<StiRecentCloudFileStructureItem> Folders { get; set; } = new List<StiRecentCloudFileStructureItem>();

        public List<StiRecentCloudFileStructureItem> Files { get; set; } = new List<StiRecentCloudFileStructureItem>();
        #endregion

        #region Methods
        /// <summary>
        /// Makes this level the root of the cloud: no key and the name of the cloud.
        /// </summary>
        public void InitDefault()
        {
            this.Name = StiLocalization.Get("Cloud", "RootFolder");
            this.Key = null;
            this.FolderKey = null;
            this.IsRoot = true;
            this.Folders.Clear();
            this.Files.Clear();
        }

        public IStiRecentCloudFileStructureItem AddFolder()
        {
            var item = new StiRecentCloudFileStructureItem { IsFolder = true };
            this.Folders.Add(item);
            return item;
        }

        public IStiRecentCloudFileStructureItem AddFile()
        {
            var item = new StiRecentCloudFileStructureItem();
            this.Files.Add(item);
            return item;
        }
        #endregion
    }
}
