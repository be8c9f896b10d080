namespace Stimulsoft.Base.RecentFiles
{
    /// <summary>
    /// Standard sender and event-args handler for opening a recent file in the designer.
    /// </summary>
    public delegate void StiOpenRecentFileInDesignerEventHandler(object sender, StiOpenRecentFileInDesignerEventArgs e);

    /// <summary>
    /// Names the recent file that the designer is asked to open; a handler that opens it itself
    /// sets Processed.
    /// </summary>
    public class StiOpenRecentFileInDesignerEventArgs : System.EventArgs
    {
        #region Properties
        public object Designer { get; }

        public string FileName { get; }

        public bool Processed { get; set; }
        #endregion

        #region Methods
        public StiOpenRecentFileInDesignerEventArgs(object designer, string fileName)
        {
            this.Designer = designer;
            this.FileName = fileName;
        }
        #endregion
    }
}
