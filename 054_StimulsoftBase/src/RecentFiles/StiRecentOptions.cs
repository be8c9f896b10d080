namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Options of the recent files lists of the open menu, and the event that lets an application
    /// change how a recent file is shown.
    /// </summary>
    public static class StiRecentOptions
    {
        #region Properties
        public static bool ShowDeleteFileInContextMenu { get; set; } = true;

        public static bool ShowCopyPathToClipboardInContextMenu { get; set; } = true;

        public static bool ShowOpenContainingFolderInContextMenu { get; set; } = true;

        /// <summary>
        /// When true, local files that no longer exist are taken out of the list.
        /// </summary>
        public static bool ShowOnlyExistingRecentFiles { get; set; } = true;
        #endregion

        #region Events
        public static event StiDisplayRecentFileEventHandler DisplayRecentFileInDesigner;

        /// <summary>
        /// Returns how the recent file is shown: its path, name and date, changed by the handlers.
        /// </summary>
        public static StiDisplayRecentFileEventArgs InvokeDisplayRecentFileInDesigner(object designer, StiRecentFile file)
        {
            var args = new StiDisplayRecentFileEventArgs(file.Path, file.Name ?? System.IO.Path.GetFileName(file.Path), file.DateModified);
            DisplayRecentFileInDesigner?.Invoke(designer, args);
            return args;
        }
        #endregion
    }
}
