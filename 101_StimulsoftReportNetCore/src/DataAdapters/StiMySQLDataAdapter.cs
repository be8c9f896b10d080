/*
 * Plugs MySQL into the shared SQL adapter. Testing and querying come from StiSQLDataAdapter, and
 * this class only reports the MySQL type and builds a MySqlConnection from the connection string.
 */
using MySql.Data.MySqlClient;
using System.Data.Common;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiMySQLDataAdapter : StiSQLDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.MySQL;
            }
        }

        protected override DbConnection CreateConnection()
        {
            return new MySqlConnection(Connection.ConnectionString);
        }

        public StiMySQLDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
