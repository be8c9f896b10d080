// Stand-in: a Cassandra database (a NoSQL server whose driver is not part of this build and which is not reached here). The
// designer's select data window names its kind (collections, no queries); connecting to it refuses.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiCassandraDatabase : StiNoSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            throw new NotSupportedException("Cassandra is not reached.");
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("Cassandra is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("Cassandra is not reached.");
        }
        #endregion

        #region Constructors
        public StiCassandraDatabase()
        {
        }

        public StiCassandraDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }
        #endregion
    }
}
