using System;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// A folder or report of the cloud, as the cloud connector fills a level with them.
    /// </summary>
    public class StiRecentCloudFileStructureItem : IStiRecentCloudFileStructureItem
    {
        #region Properties
        public string Name { get; set; }

        public string ItemKey { get; set; }

        public string FolderKey { get; set; }

        public StiRecentItemContentType ContentType { get; set; }

        public DateTime DateModified { get; set; }

        public bool IsFolder { get; set; }
        #endregion
    }
}
