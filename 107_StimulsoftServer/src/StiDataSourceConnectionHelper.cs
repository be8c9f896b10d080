/*
 * Picks the connection helper for a stored item and defines what every data-source helper subclass
 * must supply: a name, a data snapshot and a schema. Table and query items are first replaced by
 * the item stored under their FolderKey. A file or SQL data source item, or a file item whose
 * ident is not StiFileDataConnection, then selects a helper through StiConnectionHelper.GetHelper.
 * Any other item throws. Every result is cast with "as", so a helper of another type comes back as
 * null rather than throwing.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public abstract class StiDataSourceConnectionHelper : StiConnectionHelper
    {
        #region abstract

        public abstract string Name
        {
            get;
        }

        public abstract StiDataSnapshotResult GetDataSnapshot(StiItem item, string tableName = null, string query = null);

        public abstract StiDataSchema RetrieveSchema(string root);

        /// <summary>
        /// Passes a null root to the abstract overload, so each subclass decides what a null root
        /// means.
        /// </summary>
        public virtual StiDataSchema RetrieveSchema()
        {
            return this.RetrieveSchema(null);
        }
        #endregion

        #region static

        public static StiDataSourceConnectionHelper GetDataSourceHelper(StiItem item)
        {
            // Table and query items are swapped for the item stored under their FolderKey, so the
            // checks below see that item instead.
            if (item is Objects.StiDataTableItem || item is Objects.StiDataQueryItem)
            {
                item = StiItems.Table.Get(item.FolderKey);
            }

            #region 1. Datasource aus item
            if (item is Objects.StiDataSourceItem)
            {
                Objects.StiDataSourceItem dsItem = item as Objects.StiDataSourceItem;
                if (dsItem.DataSource is Objects.StiFileDataSource)
                {
                    var fileDatasource = dsItem.DataSource as Objects.StiFileDataSource;

                    // An empty DataItemKey is rejected before the table lookup.
                    if (StiKeyHelper.IsEmptyKey(fileDatasource.DataItemKey))
                        throw new StiServerException(StiNotice.IsNotSpecified("DataItemKey"), null);

                    // The connection ident comes from the referenced file item, but the connection
                    // string comes from the data source itself.
                    return StiConnectionHelper.GetHelper((StiItems.Table.Get(fileDatasource.DataItemKey) as Objects.StiFileItem).ConnectionIdent, fileDatasource.GetConnectionString()) as StiDataSourceConnectionHelper;
                }
                else if (dsItem.DataSource is Objects.StiSqlDataSource)
                {
                    var sqlDatasource = dsItem.DataSource as Objects.StiSqlDataSource;

                    // SQL sources take both the ident and the connection string from the data
                    // source.
                    return StiConnectionHelper.GetHelper(dsItem.DataSource.Ident, sqlDatasource.ConnectionString) as StiDataSourceConnectionHelper;
                }
            }
            #endregion
            #region 2. Item ist Datasourcefile

            Objects.StiFileItem dataSourceFile = item as Objects.StiFileItem;
            // Data source items whose DataSource is neither file nor SQL also reach this check,
            // fail the file-item cast and fall through to the throw.
            if (dataSourceFile != null && dataSourceFile.ConnectionIdent != StiConnectionIdent.StiFileDataConnection)
            {
                return StiConnectionHelper.GetHelper(dataSourceFile.ConnectionIdent, dataSourceFile.GetConnectionString()) as StiDataSourceConnectionHelper;
            }
            #endregion

            throw StiNotRecognizedException.Get(item);
        }

        /// <summary>
        /// Skips the item lookup and goes straight to the base factory with the given ident and
        /// string.
        /// </summary>
        public static StiDataSourceConnectionHelper GetDataSourceHelper(StiConnectionIdent connectionIdent, string connectionString)
        {
            return StiConnectionHelper.GetHelper(connectionIdent, connectionString) as StiDataSourceConnectionHelper;
        }

        #endregion

        #region Construktoren

        protected StiDataSourceConnectionHelper(string connectionString)
            : base(connectionString)
        {
            
        }
        #endregion
    }
}
