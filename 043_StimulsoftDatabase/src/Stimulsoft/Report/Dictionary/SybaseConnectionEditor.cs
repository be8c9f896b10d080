namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The connection string editor of Sybase ASE: server, port, database, user and password.
    /// </summary>
    public class SybaseConnectionEditor : Stimulsoft.Database.Connection.StiConnectionStringEditorForm
    {
        public SybaseConnectionEditor()
            : base("Sybase", null, "Data Source", "Port", "Database", "Uid", "Pwd")
        {
        }
    }
}
