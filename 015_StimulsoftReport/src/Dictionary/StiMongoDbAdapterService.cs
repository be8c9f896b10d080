using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiMongoDbSource data sources to the collections of their MongoDB database.
    /// </summary>
    public class StiMongoDbAdapterService : StiNoSqlAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiMongoDbSource);
        }

        public override StiNoSqlDataConnector CreateConnector(string connectionString = null)
        {
            return new StiMongoDbConnector(connectionString);
        }
        #endregion
    }
}
