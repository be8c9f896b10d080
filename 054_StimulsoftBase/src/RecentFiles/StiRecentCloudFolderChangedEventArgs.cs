/*
 * Event data and handler delegate for a change in a single cloud folder, identified only by its
 * key string.
 */
namespace Stimulsoft.Base.RecentFiles
{
    public delegate void StiRecentCloudFolderChangedEventHandler(object sender, StiRecentCloudFolderChangedEventArgs e);

    /// <summary>
    /// Names the cloud folder whose content changed.
    /// </summary>
    public class StiRecentCloudFolderChangedEventArgs : System.EventArgs
    {
        #region Properties
        /// <summary>
        /// Set once by the constructor and read-only afterwards, so every handler sees the same
        /// key.
        /// </summary>
        public string FolderKey { get; }
        #endregion

        #region Methods
        public StiRecentCloudFolderChangedEventArgs(string folderKey)
        {
            this.FolderKey = folderKey;
        }
        #endregion
    }
}
