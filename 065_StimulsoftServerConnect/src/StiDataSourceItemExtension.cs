using System;
using System.Data;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Fluent helpers for data source items. The Set* methods replace item.DataSource locally and
    /// nothing is sent until Save.
    /// </summary>
    public static class StiDataSourceItemExtension
    {
        /// <summary>
        /// Returns the data table of the chosen table in STD Data Source.
        /// Data source may have many tables, so the table name should be specified.
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table</returns>
        public static async Task<DataTable> GetDataAsync(this StiDataSourceItem item, string tableName, int? index = null, int? count = null)
        {
            // The blocking call runs on a thread-pool thread; exceptions surface when the task is
            // awaited.
            var r = await Task.Run(() => { return item.GetData(tableName, index, count); });
            return r;
        }

        /// <summary>
        /// Returns the data table of the chosen table in STD Data Source.
        /// Data source may have many tables, so the table name should be specified.
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table</returns>
        public static DataTable GetData(
            this StiDataSourceItem item,
            string tableName = null, int? index = null, int? count = null)
        {
            // The data source has to be saved before rows can be fetched by its key.
            item.CheckIsStored();
            // When tableName is null, the server-side overload decides which table is returned.
            return item.Connection().Connections.GetData(item, tableName, index, count);
        }

        /// <summary>
        /// Creates the new query item inside data source.
        /// </summary>
        /// <returns>The query item</returns>
        public static StiDataQueryItem NewQuery(this StiDataSourceItem dataSourceItem, string name, string query)
        {
            // The parent must be stored because its Key becomes the new query's FolderKey.
            dataSourceItem.CheckIsStored();
            var item = new StiDataQueryItem
            {
                Query = query,
                FolderKey = dataSourceItem.Key,
                Name = name,
                WorkspaceKey = dataSourceItem.AccountConnection().Workspaces.Current.Key
            };

            // The query is only registered with the connection and not saved. Save it before
            // calling SynchronizeColumns, which checks that it is stored.
            dataSourceItem.Connection().Keep(item);

            return item;
        }

        /// <summary>
        /// Creates the new table item inside data source.
        /// </summary>
        /// <returns>The data table item</returns>
        public static StiDataTableItem NewTable(this StiDataSourceItem dataSourceItem, string name, string nameInSource = null)
        {
            // A null nameInSource falls back to name, but an empty string is kept as given.
            if (nameInSource == null) nameInSource = name;

            // The parent must be stored so that its Key can be used as the FolderKey.
            dataSourceItem.CheckIsStored();
            var item = new StiDataTableItem
            {
                NameInSource = nameInSource,
                FolderKey = dataSourceItem.Key,
                Name = name,
                WorkspaceKey = dataSourceItem.AccountConnection().Workspaces.Current.Key
            };

            // This registers the table with the connection without saving it. Call Save before
            // GetData, RefreshContent or SynchronizeColumns.
            dataSourceItem.Connection().Keep(item);

            return item;
        }

        internal static async Task<StiDataSchema> RetrieveSchemaAsync(this StiDataSourceItem item)
        {
            var r = await Task.Run(() => { return item.RetrieveSchema(); });
            return r;
        }

        internal static StiDataSchema RetrieveSchema(this StiDataSourceItem item)
        {
            item.CheckIsStored();
            var command = new StiDataSourceCommands.RetrieveSchema
            {
                DataSourceItemKey = item.Key
            };
            // The "as" cast result is dereferenced at once, so a null or different command type
            // would throw there.
            command = item.Connection().RunCommand(command) as StiDataSourceCommands.RetrieveSchema;

            // This can return null when the server reports no schema.
            return command.ResultSchema;
        }

        /// <summary>
        /// Performs the specified query to database, if the data source is enabled to executing a queries(SQL Query).
        /// </summary>
        /// <param name="query">The query</param>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table over the executes query</returns>
        public static async Task<DataTable> RunQueryAsync(this StiDataSourceItem item, string query, int? index = null, int? count = null)
        {
            var r = await Task.Run(() => { return item.RunQuery(query, index, count); });
            return r;
        }

        /// <summary>
        /// Performs the specified query to database, if the data source is enabled to executing a queries(SQL Query).
        /// </summary>
        /// <param name="query">The query</param>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table over the executes query</returns>
        public static DataTable RunQuery(this StiDataSourceItem item, string query, int? index = null, int? count = null)
        {
            // The stored check runs before argument validation, so an unsaved item fails first
            // even when the query is empty.
            item.CheckIsStored();

            // Null, empty and whitespace-only queries are all rejected before any server call.
            if (string.IsNullOrWhiteSpace(query))
                throw new StiNotSupportedException("You should specify 'query' argument!");

            // Whether the source accepts queries at all is decided by the server-side call.
            return item.Connection().Connections.RunQuery(item, query, index, count);
        }

        /// <summary>
        /// Saves the item to workspace.
        /// </summary>
        /// <returns>The data source item</returns>
        public static async Task<StiDataSourceItem> SaveAsync(this StiDataSourceItem item)
        {
            var r = await Task.Run(() => { return item.Save(); });
            return r;
        }

        /// <summary>
        /// Saves the item to workspace.
        /// </summary>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem Save(this StiDataSourceItem item)
        {
            // The item is saved with empty resources only while it has not yet been stored;
            // IsStored being null counts as not stored.
            var command = new StiItemCommands.Save
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(false),
                Items = item.ToItems()
            };
            item.Connection().RunCommand(command);

            // The item is marked stored even if the command result reports a failure, because only
            // exceptions stop this line.
            item.IsStored = true;
            return item;
        }

        /// <summary>
        /// Sets IBM DB2 as database source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetDb2(this StiDataSourceItem item, string connectionString)
        {
            // This replaces any earlier DataSource completely, including file-based ones. The
            // connection string is not validated here.
            item.DataSource = new StiDb2DataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Firebird database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetFirebird(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiFirebirdDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Informix database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetInformix(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiInformixDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Microsoft Access database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetMsAccess(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiMsAccessDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Microsoft SQL database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetMsSQL(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiMsSqlDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets MySQL database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetMySQL(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiMySqlDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets database accessed via an ODBC driver as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetODBC(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiOdbcDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets OLE DB database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetOLEDB(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiOleDbDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Oracle database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetOracle(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiOracleDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets PostgreSQL database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetPostgreSQL(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiPostgreSqlDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets SQL CE database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetSQLCE(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiSqlCeDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets SQLite database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetSQLite(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiSqLiteDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets Teradata as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetTeradata(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiTeradataDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets VistaDB database as source.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetVistaDb(this StiDataSourceItem item, string connectionString)
        {
            item.DataSource = new StiVistaDbDataSource { ConnectionString = connectionString };
            return item;
        }

        /// <summary>
        /// Sets a csv file item, as source.
        /// </summary>
        /// <param name="csvItem">The csv item</param>
        /// <param name="separator">The csv file delimiter (the default is ";")</param>
        /// <param name="codePage">The code page of CSV file</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetCsv(this StiDataSourceItem item, StiFileItem csvItem, string separator = ";", int codePage = 0)
        {
            // File sources check null first, then file type, then stored state, so the errors
            // follow that order.
            if (csvItem == null)
                throw new StiNotSpecifiedException("You did not specify CSV item!");

            if (csvItem.FileType != StiFileType.Csv)
                throw new StiNotSupportedException("You should specify CSV file item!");

            // Only the file item's Key is kept, so the file must already exist on the server.
            csvItem.CheckIsStored();

            item.DataSource = new StiCsvDataSource
            {
                DataItemKey = csvItem.Key,
                CodePage = codePage,
                Separator = separator
            };
            return item;
        }

        /// <summary>
        /// Sets an dBase file item as source.
        /// </summary>
        /// <param name="dbaseItem">The dBase item</param>
        /// <param name="codePage">The code page of DBase file</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetDBase(this StiDataSourceItem item, StiFileItem dbaseItem, int codePage = 0)
        {
            // The dBase checks run in the same order as for CSV: null, then type, then stored
            // state.
            if (dbaseItem == null)
                throw new StiNotSpecifiedException("You did not specify DBase item!");

            if (dbaseItem.FileType != StiFileType.DBase)
                throw new StiNotSupportedException("You should specify DBase file item!");

            dbaseItem.CheckIsStored();

            item.DataSource = new StiDBaseDataSource
            {
                DataItemKey = dbaseItem.Key,
                CodePage = codePage
            };
            return item;
        }

        /// <summary>
        /// Sets an excel file item as source.
        /// </summary>
        /// <param name="excelItem">The excel item</param>
        /// <param name="firstRowIsHeader">Gets or sets value which indicate that first row is the header</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetExcel(this StiDataSourceItem item, StiFileItem excelItem, bool firstRowIsHeader = true)
        {
            if (excelItem == null)
                throw new StiNotSpecifiedException("You did not specify Excel item!");

            if (excelItem.FileType != StiFileType.Excel)
                throw new StiNotSupportedException("You should specify Excel file item!");

            excelItem.CheckIsStored();

            // A FirstRowIsHeader value of true (the default) takes column names from the first
            // row.
            item.DataSource = new StiExcelDataSource
            {
                DataItemKey = excelItem.Key,
                FirstRowIsHeader = firstRowIsHeader
            };
            return item;
        }

        /// <summary>
        /// Sets an json file item as source.
        /// </summary>
        /// <param name="jsonItem">The JSON item</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetJson(this StiDataSourceItem item, StiFileItem jsonItem)
        {
            if (jsonItem == null)
                throw new StiNotSpecifiedException("You did not specify JSON item!");

            if (jsonItem.FileType != StiFileType.Json)
                throw new StiNotSupportedException("You should specify JSON file item!");

            jsonItem.CheckIsStored();

            // Only the key is stored, and no schema or path options are set.
            item.DataSource = new StiJsonDataSource { DataItemKey = jsonItem.Key };
            return item;
        }

        /// <summary>
        /// Sets an xml file item as source (without schema).
        /// </summary>
        /// <param name="dataItem">The xml item</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetXml(this StiDataSourceItem item, StiFileItem dataItem)
        {
            if (dataItem == null)
                throw new StiNotSpecifiedException("You did not specify XML item!");

            if (dataItem.FileType != StiFileType.Xml)
                throw new StiNotSupportedException("You should specify XML data file item!");

            dataItem.CheckIsStored();

            item.DataSource = new StiXmlDataSource { DataItemKey = dataItem.Key };
            return item;
        }

        /// <summary>
        /// Sets an xml file item as source (with schema).
        /// </summary>
        /// <param name="schemaItem">The xsd item</param>
        /// <param name="dataItem">The xml item</param>
        /// <returns>The data source item</returns>
        public static StiDataSourceItem SetXml(this StiDataSourceItem item, StiFileItem schemaItem, StiFileItem dataItem)
        {
            // Both arguments are null-checked before either type is checked, so a null XML item is
            // reported ahead of a wrong XSD type.
            if (schemaItem == null)
                throw new StiNotSpecifiedException("You did not specify XSD item!");

            if (dataItem == null)
                throw new StiNotSpecifiedException("You did not specify XML item!");

            if (schemaItem.FileType != StiFileType.Xsd)
                throw new StiNotSupportedException("You should specify XSD data file item!");

            if (dataItem.FileType != StiFileType.Xml)
                throw new StiNotSupportedException("You should specify XML data file item!");

            // Both files must be stored, and the XML item is checked first.
            dataItem.CheckIsStored();
            schemaItem.CheckIsStored();

            // The schema key is set only by this overload; the single-file SetXml leaves it unset.
            item.DataSource = new StiXmlDataSource
            {
                DataItemKey = dataItem.Key,
                SchemaItemKey = schemaItem.Key
            };
            return item;
        }
    }
}
