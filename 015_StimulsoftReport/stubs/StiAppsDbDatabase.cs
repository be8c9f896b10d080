// Stand-in: a database of the apps cloud (its connection string names the cloud database), whose service
// (a cloud service with its own sign-in) is not reached here. The connection picker and the new connection
// make it; it is not registered among the databases, and reading its data refuses.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiAppsDbDatabase : StiNoSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            throw new NotSupportedException("The apps database service is not reached.");
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("The apps database service is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("The apps database service is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("The apps database service is not reached.");
        }
        #endregion
    }
}
