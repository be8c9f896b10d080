namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// The connection string editor of Oracle: data source, user and password.
    /// </summary>
    public class OracleConnectionEditor : Stimulsoft.Database.Connection.StiConnectionStringEditorForm
    {
        public OracleConnectionEditor(string connectionString)
            : base("Oracle", connectionString, "Data Source", "User Id", "Password")
        {
        }
    }
}
