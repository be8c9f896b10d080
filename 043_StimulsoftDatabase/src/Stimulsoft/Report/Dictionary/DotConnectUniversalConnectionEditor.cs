namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The connection string editor of Devart's universal provider: the provider, its server, database, user and password.
    /// </summary>
    public class DotConnectUniversalConnectionEditor : Stimulsoft.Database.Connection.StiConnectionStringEditorForm
    {
        public DotConnectUniversalConnectionEditor(string connectionString)
            : base("Universal (Devart)", connectionString, "Provider", "Host", "Port", "Database", "User Id", "Password")
        {
        }
    }
}
