using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Browses the local disks for the open and save menus: a stack of levels from the root (the
    /// known folders and the drives of this computer) down to the current folder, which lists its
    /// subfolders and the report and document files it holds.
    /// </summary>
    public class StiRecentFileStructure
    {
        #region Fields
        /// <summary>
        /// The files that a level lists: report templates and rendered documents.
        /// </summary>
        private static readonly string[] fileExtensions = { ".mrt", ".mrz", ".mrx", ".mdc", ".mdz", ".mdx" };
        #endregion

        #region Properties
        public List<StiRecentFileStructureLevel> Levels { get; } = new List<StiRecentFileStructureLevel>();

        public StiRecentFileStructureLevel CurrentLevel => Levels[Levels.Count - 1];

        public bool AllowLevelUp => Levels.Count > 1;

        public StiRecentFileStructureSort Sort { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the path of a known folder by its id (e.g. "{374DE290-123F-4565-9164-39C4925E467B}",
        /// the Downloads folder), or null where the system does not know it.
        /// </summary>
        public static string GetPath(string knownFolderId)
        {
            try
            {
                IntPtr pathPtr;
                if (SHGetKnownFolderPath(new Guid(knownFolderId), 0, IntPtr.Zero, out pathPtr) != 0)
                    return null;

                try
                {
                    return Marshal.PtrToStringUni(pathPtr);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(pathPtr);
                }
            }
            catch
            {
                return null;
            }
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);

        private static StiRecentFileStructureLevel CreateRootLevel()
        {
            var folders = new List<StiRecentFileStructureItem>();

            AddKnownFolder(folders, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            AddKnownFolder(folders, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            AddKnownFolder(folders, GetPath("{374DE290-123F-4565-9164-39C4925E467B}"));

            foreach (var drive in DriveInfo.GetDrives().Where(d => d.IsReady))
            {
                folders.Add(new StiRecentFileStructureItem
                {
                    Name = drive.Name,
                    Path = drive.RootDirectory.FullName,
                    VolumeLabel = drive.VolumeLabel,
                    DriveType = drive.DriveType,
                    IsFolder = true
                });
            }

            return new StiRecentFileStructureLevel
            {
                Name = StiLocalization.Get("RecentFiles", "ThisPC"),
                IsRoot = true,
                Folders = folders,
                Files = new List<StiRecentFileStructureItem>()
            };
        }

        private static void AddKnownFolder(List<StiRecentFileStructureItem> folders, string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return;

            var info = new DirectoryInfo(path);
            folders.Add(new StiRecentFileStructureItem { Name = info.Name, Path = info.FullName, DateModified = info.LastWriteTime, IsFolder = true });
        }

        /// <summary>
        /// Reads a folder into a level; false with the message of the error when it cannot be read.
        /// </summary>
        private static bool TryReadLevel(string path, out StiRecentFileStructureLevel level, out string errorText)
        {
            level = null;
            errorText = null;

            try
            {
                var info = new DirectoryInfo(path);
                level = new StiRecentFileStructureLevel
                {
                    Name = info.Parent == null ? info.FullName : info.Name,
                    Path = info.FullName,
                    Folders = info.GetDirectories()
                        .Where(d => (d.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                        .Select(d => new StiRecentFileStructureItem { Name = d.Name, Path = d.FullName, DateModified = d.LastWriteTime, IsFolder = true })
                        .ToList(),
                    Files = info.GetFiles()
                        .Where(f => fileExtensions.Contains(f.Extension.ToLowerInvariant()))
                        .Select(f => new StiRecentFileStructureItem { Name = f.Name, Path = f.FullName, DateModified = f.LastWriteTime })
                        .ToList()
                };
                return true;
            }
            catch (Exception e)
            {
                errorText = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Opens the folder item as the next level.
        /// </summary>
        public bool MoveTo(StiRecentFileStructureItem item, out string errorText)
        {
            StiRecentFileStructureLevel level;
            if (!TryReadLevel(item.Path, out level, out errorText))
                return false;

            Levels.Add(level);
            return true;
        }

        /// <summary>
        /// Makes the folder the current level, with a level for each of its parents between the root
        /// and it.
        /// </summary>
        public bool GotoFolder(string path, out string errorText)
        {
            errorText = null;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                errorText = string.Format(StiLocalization.Get("Errors", "FileNotFound"), path);
                return false;
            }

            var paths = new List<string>();
            for (var info = new DirectoryInfo(path); info != null; info = info.Parent)
                paths.Insert(0, info.FullName);

            var levels = new List<StiRecentFileStructureLevel>();
            foreach (var folderPath in paths)
            {
                StiRecentFileStructureLevel level;
                if (!TryReadLevel(folderPath, out level, out errorText))
                    return false;

                levels.Add(level);
            }

            Levels.RemoveRange(1, Levels.Count - 1);
            Levels.AddRange(levels);
            return true;
        }

        public void MoveBack()
        {
            if (AllowLevelUp)
                Levels.RemoveAt(Levels.Count - 1);
        }

        /// <summary>
        /// Makes a folder in the current level and reads the level again.
        /// </summary>
        public bool NewFolder(string name, out string errorText)
        {
            errorText = null;
            try
            {
                Directory.CreateDirectory(Path.Combine(CurrentLevel.Path, name));
            }
            catch (Exception e)
            {
                errorText = e.Message;
                return false;
            }

            StiRecentFileStructureLevel level;
            if (!TryReadLevel(CurrentLevel.Path, out level, out errorText))
                return false;

            Levels[Levels.Count - 1] = level;
            return true;
        }
        #endregion

        public StiRecentFileStructure()
        {
            Levels.Add(CreateRootLevel());
        }
    }
}
