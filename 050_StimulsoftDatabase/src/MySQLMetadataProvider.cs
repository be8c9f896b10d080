using System.Data;

using Stimulsoft.Base;

namespace Stimulsoft.Database
{
    /// <summary>
    /// MySQL and MariaDB provider. The MySQL dialect reads the tables and views itself; connecting,
    /// running SQL and the preview come from StiGenericSqlMetadataProvider. The foreign keys are read
    /// from the referenced columns of KEY_COLUMN_USAGE, because every primary key of a MySQL database
    /// is named PRIMARY and the inherited query would pair a foreign key with each of them.
    /// </summary>
    public class MySQLMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return "MySQL Metadata Provider";
            }
        }
        #endregion

        #region Methods
        public override void LoadMetadataRelations(
            BaseSyntaxProvider syntaxProvider,
            MetadataFilter metadataFilter,
            MetadataContainer metadataContainer,
            SQLQualifiedName database)
        {
            if (!IsCanExecSQL)
                return;

            var relationsFetcher = new MetadataRelationsFetcherFromQuery(syntaxProvider, this)
            {
                Query = "select REFERENCED_TABLE_NAME as PK_TABLE_NAME, REFERENCED_COLUMN_NAME as PK_FIELD_NAME, " +
                        "TABLE_NAME as FK_TABLE_NAME, COLUMN_NAME as FK_FIELD_NAME, ORDINAL_POSITION as Ordinal " +
                        "from INFORMATION_SCHEMA.KEY_COLUMN_USAGE " +
                        "where REFERENCED_TABLE_NAME is not null and TABLE_SCHEMA = DATABASE() and REFERENCED_TABLE_SCHEMA = DATABASE()",
                PkNameFieldName = "PK_TABLE_NAME",
                PkFieldName = "PK_FIELD_NAME",
                FkNameFieldName = "FK_TABLE_NAME",
                FkFieldName = "FK_FIELD_NAME",
                OrdinalFieldName = "Ordinal"
            };
            relationsFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
        }

        protected override StiSqlDataConnector GetConnector(string connectionString) => new StiMySqlConnector(connectionString);
        #endregion

        #region Static.Ctor
        static MySQLMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(MySQLMetadataProvider));
        }
        #endregion

        public MySQLMetadataProvider()
            : this(null)
        {
        }

        public MySQLMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
