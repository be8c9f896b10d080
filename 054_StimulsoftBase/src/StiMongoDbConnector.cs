namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for MongoDB through the provider of the Stimulsoft.Data.MongoDB adapter assembly: the collections of
    /// the database that the connection string names.
    /// </summary>
    public class StiMongoDbConnector : StiNoSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.MongoDbDataSource;

        public override string Name => "MongoDB";
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return "mongodb://myUsername:myPassword@myServerAddress:27017/myDataBase";
        }
        #endregion

        #region Constructors
        public StiMongoDbConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "Stimulsoft.Data.MongoDB.dll";
            TypeProvider = "Stimulsoft.Data.MongoDB.StiMongoDbProvider";
        }
        #endregion
    }
}
