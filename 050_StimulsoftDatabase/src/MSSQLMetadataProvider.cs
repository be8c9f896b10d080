/*
 * Serves SQL Server metadata over a SqlConnection, following the same connect, disconnect and
 * lazy-execution pattern as the other providers. It lists databases through GetSchema. It loads
 * tables and views through sp_tables and table-valued functions through a catalog query chosen by
 * the detected server version. Relations come from an INFORMATION_SCHEMA template that gets a
 * database prefix whenever the requested database differs from the current one. The current
 * database name is cached on first lookup. ViewQuery runs a query builder's SQL, asking for
 * parameter values in a dialog, and binds the result to a grid.
 */
using Microsoft.Data.SqlClient;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class MSSQLMetadataProvider : BaseMetadataProvider
    {
        /// <summary>
        /// Cache for GetDefaultDatabaseName; null means not fetched yet or the last fetch failed.
        /// It is assigned only in that method.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;

        #region Types
        /// <summary>
        /// Relations query template whose {0} placeholder receives a database prefix such as
        /// "Sales." or an empty string; the static constructor sets it.
        /// </summary>
        internal static string SelectRelationsFieldsSQL;
        #endregion

        public override string ServiceName
        {
            get { return "MSSQL Metadata Provider"; }
        }

        /// <summary>
        /// Gets a value indicating whether metadata provider can create internal connection object.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets a Connection object.
        /// </summary>
        [Browsable(true)]
        public SqlConnection Connection 
        {
            get
            {
                return internalConnection as SqlConnection;
            }
            set
            {
                if (internalConnection != value) internalConnection = value;
            }
        }

        #region IStiMetadataProvider.IsConnected
        /// <summary>
        /// Gets a value indicating whether a provider is connected to database.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return Connection != null && (Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            set
            {
                base.IsConnected = value;
            }
        }
        #endregion

        #region IStiDataPreviewService
        /// <summary>
        /// Sets the data to an object for viewing.
        /// </summary>
        public override void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // Uses the connection passed in, not the Connection property.
            using (SqlCommand cm = connection.CreateCommand() as SqlCommand)
            {
                // Uses the same timeout option as the other commands in this class.
                cm.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                cm.CommandText = queryBuilder.SQL;

                if (queryBuilder.Parameters.Count > 0)
                {
                    // Each parameter gets only a name and a type here; QueryParametersForm is
                    // given the command so it can fill in the values.
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        SqlParameter newParam = new SqlParameter();
                        newParam.ParameterName = queryBuilder.Parameters[i].FullName;
                        newParam.DbType = queryBuilder.Parameters[i].DataType;
                        cm.Parameters.Add(newParam);
                    }
                    // The modal dialog must close before the fill starts, so the values are in
                    // place when the query runs.
                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, cm))
                        form.ShowDialog();
                }

                // SqlDataAdapter.Fill opens a closed connection itself and closes it again
                // afterwards.
                using (SqlDataAdapter adapter = new SqlDataAdapter(cm))
                {
                    DataSet localDataSet = new DataSet();
                    try 
                    {
                        adapter.Fill(localDataSet, "QueryResult");
                        dataGridView.DataSource = localDataSet.Tables["QueryResult"];
                    }
                    catch(Exception e)
                    {
                        // Errors are shown to the user, not rethrown, and the grid keeps its
                        // previous DataSource.
                        StiExceptionProvider.Show(e);
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Connects the metadata provider. 
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();
            try
            {
                StiDataMonitor.Open(Connection);
                Connection.Open();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Disconnects the metadata provider.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        /// <summary>
        /// Checks the connection and if not set throws exception.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                // Unlike the message text in the Access provider, this one is fixed and not
                // localized.
                throw new Exception("No connection");
            }
        }
        #endregion

        /// <inheritdoc/>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected) Connect();
            var SqlCommand = Connection.CreateCommand();
            SqlCommand.CommandText = sql;
            // The timeout is applied to both the schema-only and the full reader.
            SqlCommand.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;

            SqlDataReader reader;
            if (schemaOnly)
            {
                StiDataMonitor.Create(SqlCommand, CommandBehavior.SchemaOnly);
                reader = SqlCommand.ExecuteReader(CommandBehavior.SchemaOnly);
            }
            else
            {
                StiDataMonitor.Create(SqlCommand, CommandBehavior.Default);
                reader = SqlCommand.ExecuteReader();
            }

            return reader;
        }

        /// <inheritdoc/>
        protected override void ExecSQLInternal(string ASQL)
        {
            if (!IsConnected) Connect();
            var SqlCommand = Connection.CreateCommand();
            SqlCommand.CommandText = ASQL;
            SqlCommand.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
            StiDataMonitor.Create(SqlCommand, CommandBehavior.Default);
            SqlCommand.ExecuteNonQuery();
        }

        #region Method
        public override void GetDatabaseList(BaseSyntaxProvider syntaxProvider, SQLQualifiedNameList databaseList)
        {
            // no check for IsCanExecSQL
            if (!IsConnected) Connect();
            try
            {
                // GetSchema("Databases") returns a table whose database_name column holds one row
                // per database.
                var databases = this.Connection.GetSchema("Databases");
                var dataFetcher = new MetadataDatabasesFetcherFromDatatable();
                dataFetcher.Datatable = databases;
                dataFetcher.NameFieldName = "database_name";
                dataFetcher.LoadDatabases(syntaxProvider, this, databaseList);
            }
            catch
            {
            }
        }

        public override void LoadMetadataObjects(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, MetadataContainer metadataContainer, SQLQualifiedName database)
        {
            // An empty prefix makes the query run against the connection's current database.
            string dbPrefix = "";

            // >>>  Tables
            {
                if (IsCanExecSQL)
                {
                    // prefix with the database when it is not the default one
                    var defaultDatabase = GetDefaultDatabaseName(syntaxProvider);
                    // Example: database "Sales" with current database "master" gives "Sales." and
                    // "exec Sales.dbo.sp_tables". If either name is empty, or the two match, the
                    // query stays "exec dbo.sp_tables".
                    if (!Helpers.IsQualifiedNameEmpty(database)
                        && !Helpers.IsQualifiedNameEmpty(defaultDatabase)
                        && !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabase))
                    {
                        dbPrefix = string.Concat(database.QualifiedName, ".");
                    }

                    {
                        var fetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                        fetcher.Query = string.Concat("exec ", dbPrefix, "dbo.sp_tables");

                        fetcher.SchemaFieldName = "TABLE_OWNER";
                        fetcher.NameFieldName = "TABLE_NAME";
                        fetcher.TypeFieldName = "TABLE_TYPE";
                        // These strings are matched against the TABLE_TYPE values that sp_tables
                        // returns, sorting rows into tables, system tables, views and system
                        // views.
                        fetcher.TableType = new string[] { "TABLE" };
                        fetcher.SystemTableType = new string[] { "SYSTEM TABLE" };
                        fetcher.ViewType = new string[] { "VIEW" };
                        fetcher.SystemViewType = "SYSTEM VIEW";
                        // Objects in these schemas are classed as system objects.
                        fetcher.SystemSchemaNames.AddIdentifier("sys");
                        fetcher.SystemSchemaNames.AddIdentifier("information_schema");
                        fetcher.LoadMetadata(metadataFilter, metadataContainer, database);
                    }
                }
                else
                {
                    // inherited, only for default database
                    base.LoadMetadataObjects(syntaxProvider, metadataFilter, metadataContainer, database);
                }
            }
            // <<<  Tables

            // >>> TableFunction
            {
                string sql;
                // Functions load even without IsCanExecSQL, but GetServerVersion then returns
                // MSSQL7, so sql stays empty and nothing runs. Neither function query uses
                // dbPrefix, so both read the current database.
                switch (GetServerVersion())
                {
                    case MSSQLServerVersion.MSSQL2000:
                        // Selects functions from sysobjects that are inline (kind 3) or
                        // table-valued (kind 2) and not shipped with the server.
                        sql =
                            @"SELECT sudf.name AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,
                            CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1)or(1=OBJECTPROPERTY(udf.id, N'IsSystemTable')) THEN N'SYSTEM PROCEDURE' ELSE N'PROCEDURE' END as PROCEDURE_TYPE
                            FROM dbo.sysobjects AS udf INNER JOIN sysusers AS sudf ON sudf.uid = udf.uid
                            WHERE (udf.xtype in ( 'TF', 'FN', 'IF') and udf.name not like N'#%%')and
                            (((case when 1 = OBJECTPROPERTY(udf.id, N'IsScalarFunction') then 1 when 1 = OBJECTPROPERTY(udf.id, N'IsInlineFunction') then 3 when 1 = OBJECTPROPERTY(udf.id, N'IsTableFunction') then 2 else 0 end) in (3,2))and
                            CAST(CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1) THEN 1 WHEN 1 = OBJECTPROPERTY(udf.id, N'IsSystemTable') THEN 1 ELSE 0 END AS bit)=0)
                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
                    case MSSQLServerVersion.MSSQL2005:
                        // Selects inline and table-valued functions, types IF, TF and FT, from
                        // sys.all_objects; shipped ones are kept and tagged SYSTEM PROCEDURE.
                        sql =
                            @"SELECT SCHEMA_NAME(udf.schema_id) AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,
                            CASE udf.is_ms_shipped WHEN 0 THEN N'PROCEDURE' WHEN 1 THEN N'SYSTEM PROCEDURE' END AS PROCEDURE_TYPE
                            FROM sys.all_objects AS udf
                            WHERE (udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and
                            (('IF' = udf.type)or('TF' = udf.type)or('FT' = udf.type))
                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
                    default:
                        // MSSQL7 lands here, so no functions are loaded for it.
                        sql = string.Empty;
                        break;
                }

                if (sql.Length > 0)
                {
                    var fetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                    fetcher.Query = sql;
                    fetcher.SchemaFieldName = "PROCEDURE_SCHEMA";
                    fetcher.NameFieldName = "PROCEDURE_NAME";
                    fetcher.TypeFieldName = "PROCEDURE_TYPE";
                    fetcher.ProcedureType = "PROCEDURE";
                    fetcher.SystemProcedureType = "SYSTEM PROCEDURE";
                    fetcher.LoadMetadata(metadataFilter, metadataContainer, database);
                }
            }
            // <<< TableFunction
        }
        public override void LoadMetadataRelations(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, MetadataContainer metadataContainer, SQLQualifiedName database)
        {
            string dbPrefix = "";

            // >>> table
            {
                if (IsCanExecSQL)
                {
                    // prefix with the database when it is not the default one
                    var defaultDatabase = GetDefaultDatabaseName(syntaxProvider);
                    if (!Helpers.IsQualifiedNameEmpty(database)
                        && !Helpers.IsQualifiedNameEmpty(defaultDatabase)
                        && !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabase))
                    {
                        dbPrefix = string.Concat(database.QualifiedName, ".");
                    }

                    var fetcher = new MetadataRelationsFetcherFromQuery(syntaxProvider, this);
                    // Format puts the prefix in front of all three INFORMATION_SCHEMA views, so
                    // "Sales." turns them into Sales.INFORMATION_SCHEMA.*.
                    fetcher.Query = string.Format(SelectRelationsFieldsSQL, dbPrefix);

                    fetcher.PkDatabaseFieldName = "PK_TABLE_DATABASE";
                    fetcher.PkSchemaFieldName = "PK_SCHEMA_NAME";
                    fetcher.PkNameFieldName = "PK_TABLE_NAME";
                    fetcher.PkFieldName = "PK_FIELD_NAME";
                    fetcher.FkDatabaseFieldName = "FK_TABLE_DATABASE";
                    fetcher.FkSchemaFieldName = "FK_SCHEMA_NAME";
                    fetcher.FkNameFieldName = "FK_TABLE_NAME";
                    fetcher.FkFieldName = "FK_FIELD_NAME";
                    fetcher.OrdinalFieldName = "Ordinal";
                    fetcher.LoadMetadata(metadataFilter, metadataContainer, database);
                }
                else
                {
                    // inherited, only for default database
                    base.LoadMetadataRelations(syntaxProvider, metadataFilter, metadataContainer, database);
                }
            }
            // <<< table
        }

        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider syntaxProvider)
        {
            IDataReader reader = null;
            if (fDefaultDatabaseName != null) return fDefaultDatabaseName;

            // The cache is assigned before the query; on failure the catch resets it to null, so
            // the next call tries again.
            fDefaultDatabaseName = new SQLQualifiedName(syntaxProvider);
            try
            {
                // DB_NAME(DB_ID()) returns the name of the connection's current database.
                reader = ExecSQL("select DB_NAME(DB_ID())", false);
                if (reader.Read())
                {
                    fDefaultDatabaseName.AddName(reader.GetString(0), false);
                }
            }
            catch
            {
                fDefaultDatabaseName = null;
            }
            finally
            {
                // The reader is closed on both success and failure.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            return fDefaultDatabaseName;
        }
        public override void GetDefaultSchemaNames(BaseSyntaxProvider syntaxProvider, SQLIdentifiersCollection defaultSchemaNames)
        {
            try
            {
                // user_name() returns the current database user name, which is taken as the
                // default schema.
                var selectSchemaNameQuery = "select user_name()";
                var reader = ExecSQL(selectSchemaNameQuery, false);
                try
                {
                    if (reader.Read())
                    {
                        defaultSchemaNames.AddIdentifier(reader.GetString(0));
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch
            {
            }
            // "dbo" is added whenever it is absent, even when the query failed, so the collection
            // always ends up holding it.
            if (!defaultSchemaNames.ContainsSameIdStr("dbo"))
                defaultSchemaNames.AddIdentifier("dbo");
        }
        #endregion

        protected MSSQLServerVersion GetServerVersion()
        {
            if (IsCanExecSQL)
            {
                // Dividing by 0x1000000 shifts the top byte of @@microsoftversion down, and the
                // mask keeps that byte, which is the major version.
                const string SELECT_VersionMajor = @"SELECT (@@microsoftversion / 0x1000000) & 0xff AS [VersionMajor]";

                try
                {
                    using (IDataReader reader = ExecSQL(SELECT_VersionMajor, false))
                    {
                        // If no row comes back, GetInt32 throws and the catch returns MSSQL7.
                        reader.Read();
                        switch (reader.GetInt32(0))
                        {
                            case 7:
                                return MSSQLServerVersion.MSSQL7;
                            case 8:
                                return MSSQLServerVersion.MSSQL2000;
                            case 9:
                                return MSSQLServerVersion.MSSQL2005;
                            default:
                                // Majors above 9 map to MSSQL2005, so newer servers use the
                                // sys.all_objects query; majors below 7 map to MSSQL7. For
                                // example, 10 gives MSSQL2005 and 6 gives MSSQL7.
                                return reader.GetInt32(0) > 9 ? MSSQLServerVersion.MSSQL2005 : MSSQLServerVersion.MSSQL7;
                        }
                    }
                }
                catch
                {
                    return MSSQLServerVersion.MSSQL7;
                }
            }
            else
            {
                // Without SQL execution the version cannot be queried, so the oldest level is
                // assumed.
                return MSSQLServerVersion.MSSQL7;
            }
        }

        /// <summary>
        /// Creates and binds a internal connection object.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            // Replaces any held connection with a new SqlConnection that has no connection string
            // yet.
            Connection = new SqlConnection();
            AddInternalConnectionObject(Connection);
        }

        public MSSQLMetadataProvider()
            : this(null)
        {
        }

        public MSSQLMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }

        #region Register
        static MSSQLMetadataProvider()
        {
            // Joins each referential constraint to its foreign-key columns (ff) and to the
            // unique-key columns it references (pf). Pairing them by ORDINAL_POSITION makes the
            // columns of a composite key line up one to one.
            SelectRelationsFieldsSQL =
				@"select pf.TABLE_CATALOG as PK_TABLE_DATABASE,
            pf.TABLE_SCHEMA as PK_SCHEMA_NAME,
            pf.TABLE_NAME as PK_TABLE_NAME,
            pf.COLUMN_NAME as PK_FIELD_NAME,
            ff.TABLE_CATALOG as FK_TABLE_DATABASE,
            ff.TABLE_SCHEMA as FK_SCHEMA_NAME,
            ff.TABLE_NAME as FK_TABLE_NAME,
            ff.COLUMN_NAME as FK_FIELD_NAME,
            pf.ORDINAL_POSITION as ORDINAL
            from {0}INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc,
            {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE ff,
            {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE pf
            where (rc.CONSTRAINT_NAME=ff.CONSTRAINT_NAME)and
            (rc.CONSTRAINT_SCHEMA=ff.CONSTRAINT_SCHEMA)and
            (rc.CONSTRAINT_CATALOG=ff.CONSTRAINT_CATALOG)and
            (rc.UNIQUE_CONSTRAINT_NAME=pf.CONSTRAINT_NAME)and
            (rc.UNIQUE_CONSTRAINT_SCHEMA=pf.CONSTRAINT_SCHEMA)and
            (rc.UNIQUE_CONSTRAINT_CATALOG=pf.CONSTRAINT_CATALOG)and
            (ff.ORDINAL_POSITION=pf.ORDINAL_POSITION)
            order by pf.TABLE_SCHEMA, pf.TABLE_NAME, ff.TABLE_SCHEMA, ff.TABLE_NAME, pf.ORDINAL_POSITION";
            // Registration runs after the template is set, so the provider is listed with its
            // query already in place.
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(MSSQLMetadataProvider));
        }
        #endregion
    }
}
