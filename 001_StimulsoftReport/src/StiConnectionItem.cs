namespace Stimulsoft.Report
{
    /// <summary>
    /// The tag of a connection node of the reports browser's tree ("isConnection" in Reports.xml):
    /// the file of the connection in the Connections folder and the full name of its database type.
    /// </summary>
    public class StiConnectionItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the connection's file in the Connections folder.
        /// </summary>
        public string ConnectionFile { get; set; }

        /// <summary>
        /// Gets or sets the full name of the type of the connection's database.
        /// </summary>
        public string ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the text that the browser shows for the connection; null when none.
        /// </summary>
        public string Info { get; set; }
        #endregion

        #region Constructors
        public StiConnectionItem(string connectionType)
        {
            this.ConnectionType = connectionType;
        }

        public StiConnectionItem(string connectionFile, string connectionType, string info)
        {
            this.ConnectionFile = connectionFile;
            this.ConnectionType = connectionType;
            this.Info = info;
        }
        #endregion
    }
}
