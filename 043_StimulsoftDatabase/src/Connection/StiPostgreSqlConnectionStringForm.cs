namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// The connection string editor of PostgreSQL: server, port, database, user and password.
    /// </summary>
    public class StiPostgreSqlConnectionStringForm : Stimulsoft.Database.Connection.StiConnectionStringEditorForm
    {
        public StiPostgreSqlConnectionStringForm()
            : base("PostgreSQL", null, "Server", "Port", "Database", "User Id", "Password")
        {
        }
    }
}
