/*
 * Plugs Microsoft SQL Server into the shared SQL adapter. Testing and querying come from
 * StiSQLDataAdapter, and this class only reports the MSSQL type and builds a SqlConnection from
 * the connection string.
 */
using System.Data.Common;
using System.Data.SqlClient;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiMSSQLDataAdapter : StiSQLDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.MSSQL;
            }
        }

        protected override DbConnection CreateConnection()
        {
            return new SqlConnection(Connection.ConnectionString);
        }

        public StiMSSQLDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
