using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// The recent files and folders of the user (local, cloud and Google Drive), kept between
    /// sessions in one JSON file in the user's local application data folder.
    /// </summary>
    public class StiRecent
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static StiRecent current;
        #endregion

        #region Properties.Static
        public static StiRecent Current
        {
            get
            {
                lock (lockObject)
                {
                    return current ?? (current = Load());
                }
            }
        }

        /// <summary>
        /// The cloud connector of the accounts assembly, loaded by name; null when that assembly is
        /// not at hand, and then the cloud pages stay off.
        /// </summary>
        public static IStiRecent22CloudConnector Connector { get; }

        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "RecentFiles.json");
        #endregion

        #region Properties
        public List<StiRecentFile> RecentFiles { get; set; } = new List<StiRecentFile>();

        public List<StiRecentFolder> RecentFolders { get; set; } = new List<StiRecentFolder>();

        /// <summary>
        /// Gets or sets the folder that the designer's local save dialog opens in (the folder of the last local
        /// save); kept in the file with the lists.
        /// </summary>
        public string LocalDefaultFolder { get; set; }

        /// <summary>
        /// Gets or sets the Guid of the recent folder that the save window marks as the default one.
        /// </summary>
        public string SaveAsDefaultFolder { get; set; }
        #endregion

        #region Events
        public event EventHandler RecentFilesChanged;

        public event EventHandler RecentFoldersChanged;

        public event StiRecentCloudFolderChangedEventHandler CloudFolderChanged;

        public void InvokeRecentFilesChanged()
        {
            RecentFilesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRecentFoldersChanged()
        {
            RecentFoldersChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeCloudFolderChanged(string folderKey)
        {
            CloudFolderChanged?.Invoke(this, new StiRecentCloudFolderChangedEventArgs(folderKey));
        }
        #endregion

        #region Methods
        private static StiRecent Load()
        {
            // A missing or unreadable file starts with empty lists.
            try
            {
                if (File.Exists(FilePath))
                {
                    var recent = JsonConvert.DeserializeObject<StiRecent>(File.ReadAllText(FilePath));
                    if (recent != null)
                    {
                        recent.RecentFiles = recent.RecentFiles ?? new List<StiRecentFile>();
                        recent.RecentFolders = recent.RecentFolders ?? new List<StiRecentFolder>();
                        return recent;
                    }
                }
            }
            catch
            {
            }

            return new StiRecent();
        }

        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts the item into the list: an entry already there is taken out first, so the list holds
        /// each item once; the new one goes first or last; with sortByDate the list is ordered by the
        /// time of use, the latest first.
        /// </summary>
        private static void Put<T>(List<T> list, T item, Func<T, bool> isSame, bool addFirst)
        {
            var old = list.FirstOrDefault(isSame);
            if (old != null)
                list.Remove(old);

            if (addFirst)
                list.Insert(0, item);
            else
                list.Add(item);
        }

        private void AddFile(StiRecentFile file, Func<StiRecentFile, bool> isSame, bool addFirst, bool save, bool sortByDate)
        {
            var old = RecentFiles.FirstOrDefault(isSame);
            if (old != null)
                file.IsPinned = old.IsPinned;

            Put(RecentFiles, file, isSame, addFirst);
            if (sortByDate)
                RecentFiles = RecentFiles.OrderByDescending(f => f.DateModified).ToList();

            if (save)
                Save();

            InvokeRecentFilesChanged();
        }

        private void AddFolder(StiRecentFolder folder, Func<StiRecentFolder, bool> isSame, bool addFirst, bool save, bool sortByDate)
        {
            var old = RecentFolders.FirstOrDefault(isSame);
            if (old != null)
                folder.IsPinned = old.IsPinned;

            Put(RecentFolders, folder, isSame, addFirst);
            if (sortByDate)
                RecentFolders = RecentFolders.OrderByDescending(f => f.DateModified).ToList();

            if (save)
                Save();

            InvokeRecentFoldersChanged();
        }

        public void AddLocalFile(string path, bool addFirst = true, bool save = true, bool sortByDate = true)
        {
            var file = new StiRecentFile { Name = Path.GetFileName(path), Path = path, DateModified = DateTime.Now };
            AddFile(file, f => !f.IsCloud && !f.IsGoogleDrive && string.Equals(f.Path, path, StringComparison.OrdinalIgnoreCase), addFirst, save, sortByDate);
        }

        public void AddLocalFolder(string path, bool addFirst = true, bool save = true, bool sortByDate = true)
        {
            var folder = new StiRecentFolder { Name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar)), Path = path, DateModified = DateTime.Now };
            AddFolder(folder, f => !f.IsCloud && string.Equals(f.Path, path, StringComparison.OrdinalIgnoreCase), addFirst, save, sortByDate);
        }

        public void AddCloudFile(string name, string itemKey, string folderKey, string fullPath, bool addFirst = true, bool save = true, bool sortByDate = true)
        {
            var file = new StiRecentFile { Name = name, Path = fullPath, CloudKey = itemKey, FolderKey = folderKey, IsCloud = true, DateModified = DateTime.Now };
            AddFile(file, f => f.IsCloud && f.CloudKey == itemKey, addFirst, save, sortByDate);
        }

        public void AddGoogleDriveFile(string name, string fileId, string fullPath, bool addFirst = true, bool save = true, bool sortByDate = true)
        {
            var file = new StiRecentFile { Name = name, Path = fullPath, GoogleDriveKey = fileId, IsGoogleDrive = true, DateModified = DateTime.Now };
            AddFile(file, f => f.IsGoogleDrive && f.GoogleDriveKey == fileId, addFirst, save, sortByDate);
        }

        public void AddCloudFolder(string name, string itemKey, string fullPath, bool addFirst = true, bool save = true, bool sortByDate = true)
        {
            var folder = new StiRecentFolder { Name = name, Path = fullPath, CloudKey = itemKey, IsCloud = true, DateModified = DateTime.Now };
            AddFolder(folder, f => f.IsCloud && f.CloudKey == itemKey, addFirst, save, sortByDate);
        }

        /// <summary>
        /// Takes the file out of the list; with save the list is stored and its change told.
        /// </summary>
        public void RemoveFile(StiRecentFile file, bool save = true)
        {
            RecentFiles.Remove(file);

            if (save)
            {
                Save();
                InvokeRecentFilesChanged();
            }
        }

        /// <summary>
        /// Empties the list of recent files, stores it and tells its change.
        /// </summary>
        public void RemoveAllFile()
        {
            RecentFiles.Clear();
            Save();
            InvokeRecentFilesChanged();
        }

        public void RemoveFolder(StiRecentFolder folder)
        {
            RecentFolders.Remove(folder);
        }

        /// <summary>
        /// Marks the file as used now and moves it to the top of the list.
        /// </summary>
        public void MoveToTop(StiRecentFile file)
        {
            file.DateModified = DateTime.Now;
            if (RecentFiles.Remove(file))
                RecentFiles.Insert(0, file);
        }
        #endregion

        static StiRecent()
        {
            try
            {
                Connector = StiActivator.CreateObject(Type.GetType("Stimulsoft.Accounts.Wpf.Items.RecentFiles.StiRecentFilesCloudConnector, Stimulsoft.Accounts.Wpf")) as IStiRecent22CloudConnector;
            }
            catch { }
        }
    }
}
