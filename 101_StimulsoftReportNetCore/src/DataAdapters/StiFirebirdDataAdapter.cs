/*
 * Plugs Firebird into the shared SQL adapter. Testing and querying come from StiSQLDataAdapter,
 * and this class only reports the Firebird connection type and builds an FbConnection from the
 * connection string.
 */
using FirebirdSql.Data.FirebirdClient;
using System.Data.Common;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiFirebirdDataAdapter : StiSQLDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.Firebird;
            }
        }

        protected override DbConnection CreateConnection()
        {
            return new FbConnection(Connection.ConnectionString);
        }

        public StiFirebirdDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
