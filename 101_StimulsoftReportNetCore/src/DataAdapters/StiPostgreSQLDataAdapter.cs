/*
 * Plugs PostgreSQL into the shared SQL adapter. Testing and querying come from StiSQLDataAdapter,
 * and this class only reports the PostgreSQL type and builds an NpgsqlConnection from the
 * connection string.
 */
using Npgsql;
using System.Data.Common;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiPostgreSQLDataAdapter : StiSQLDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.PostgreSQL;
            }
        }

        protected override DbConnection CreateConnection()
        {
            return new NpgsqlConnection(Connection.ConnectionString);
        }

        public StiPostgreSQLDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
