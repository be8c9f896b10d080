namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Standard sender and event-args handler for recent-file display events.
    /// </summary>
    public delegate void StiDisplayRecentFileEventHandler(object sender, StiDisplayRecentFileEventArgs e);

    /// <summary>
    /// Tells a handler which recent file is about to be shown and lets it change how it is shown.
    /// </summary>
    public class StiDisplayRecentFileEventArgs : System.EventArgs
    {
        #region Properties
        public string Path { get; set; }

        public string DisplayName { get; set; }

        public System.DateTime DateModified { get; set; }

        public bool ShowDateModified { get; set; } = true;

        /// <summary>
        /// A handler sets it to false to leave the file out of the list.
        /// </summary>
        public bool Visible { get; set; } = true;
        #endregion

        #region Methods
        public StiDisplayRecentFileEventArgs()
        {
        }

        public StiDisplayRecentFileEventArgs(string path, string displayName, System.DateTime dateModified)
        {
            this.Path = path;
            this.DisplayName = displayName;
            this.DateModified = dateModified;
        }
        #endregion
    }
}
