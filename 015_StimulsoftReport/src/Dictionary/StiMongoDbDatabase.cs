using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a MongoDB database: the connection string is the MongoDB address with the database name; its data
    /// sources (StiMongoDbSource) read its collections.
    /// </summary>
    public class StiMongoDbDatabase : StiNoSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiMongoDbConnector(connectionString);
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(StiMongoDbAdapterService);
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new StiMongoDbSource(nameInSource, name);
        }
        #endregion

        #region Constructors
        public StiMongoDbDatabase()
        {
        }

        public StiMongoDbDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }
        #endregion
    }
}
