using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Browses the cloud for the open and save menus: a stack of levels from the root down to the
    /// current folder. Moving only changes the stack; the cloud connector fills a level's items.
    /// </summary>
    public class StiRecentCloudFileStructure : IStiRecentCloudFileStructure
    {
        #region Properties
        public List<StiRecentCloudFileStructureLevel> Levels { get; } = new List<StiRecentCloudFileStructureLevel>();

        public StiRecentCloudFileStructureLevel CurrentLevel => Levels[Levels.Count - 1];

        public IStiRecentCloudFileStructureLevel RootLevel => Levels[0];

        public bool AllowLevelUp => Levels.Count > 1;

        public StiRecentFileStructureSort Sort { get; set; }
        #endregion

        #region Methods
        public IStiRecentCloudFileStructureLevel CreateLevel()
        {
            return new StiRecentCloudFileStructureLevel();
        }

        /// <summary>
        /// Replaces the stack with the levels given, root first (the connector builds them for the
        /// path of a folder).
        /// </summary>
        public void SetNewLevels(List<IStiRecentCloudFileStructureLevel> levels)
        {
            if (levels == null || levels.Count == 0)
                return;

            Levels.Clear();
            Levels.AddRange(levels.Cast<StiRecentCloudFileStructureLevel>());
        }

        /// <summary>
        /// Opens the folder item as the next level.
        /// </summary>
        public void MoveTo(StiRecentCloudFileStructureItem item)
        {
            Levels.Add(new StiRecentCloudFileStructureLevel
            {
                Name = item.Name,
                Key = item.ItemKey,
                FolderKey = item.FolderKey
            });
        }

        /// <summary>
        /// Goes back to a level of the stack.
        /// </summary>
        public void MoveTo(StiRecentCloudFileStructureLevel level)
        {
            var index = Levels.IndexOf(level);
            if (index >= 0)
                Levels.RemoveRange(index + 1, Levels.Count - index - 1);
        }

        public void MoveToRoot()
        {
            Levels.RemoveRange(1, Levels.Count - 1);
        }

        public void MoveBack()
        {
            if (AllowLevelUp)
                Levels.RemoveAt(Levels.Count - 1);
        }
        #endregion

        public StiRecentCloudFileStructure()
        {
            var root = new StiRecentCloudFileStructureLevel();
            root.InitDefault();
            Levels.Add(root);
        }
    }
}
