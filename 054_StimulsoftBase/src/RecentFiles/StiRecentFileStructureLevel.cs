using System.Collections.Generic;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// One folder of a local file structure with the folders and files it holds. The root level
    /// lists the known folders and the drives of this computer.
    /// </summary>
    public class StiRecentFileStructureLevel : IStiRecentFileStructureLevel
    {
        #region Properties
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsRoot { get; set; }

        public List<StiRecentFileStructureItem> Folders { get; set; }

        public List<StiRecentFileStructureItem> Files { get; set; }
        #endregion
    }
}
