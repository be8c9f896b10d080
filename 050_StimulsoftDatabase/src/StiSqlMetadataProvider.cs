/*
 * Supplies SQL Server connection handling and catalog metadata to a query-building framework by
 * overriding a base provider. Connect and disconnect open and close the SqlConnection held in the
 * base's internalConnection field, and the internal SQL runners open it on demand before each
 * command. Object and relation loading both call GetDefaultDatabaseName, whose cached result
 * decides whether their queries get a database prefix, then hand a query and its column names to
 * fetcher objects that fill the shared metadata container. GetServerVersion picks the function
 * query, and the static constructor builds the relations query template and registers the type
 * with the provider list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Sql;
using ADODB;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
    public class StiSqlMetadataProvider : BaseMetadataProvider
    {
        /// <summary>
        /// Cache for GetDefaultDatabaseName: null until a lookup succeeds, set back to null when
        /// the lookup throws so the next call asks the server again; a lookup that returns no row
        /// caches an empty name.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;
        /// <summary>
        /// Relations query template whose every {0} takes the same database prefix, such as
        /// "Sales.", or an empty string; set by the static constructor and filled in by
        /// LoadMetadataRelations through string.Format.
        /// </summary>
        internal static string SelectRelationsFieldsSQL;

        public override string ServiceName
        {
            get
            {
                return "MSSQL Metadata Provider";
            }
        }

        /// <summary>
        /// True here because CreateAndBindInternalConnectionObj below creates and binds its own
        /// SqlConnection.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Typed view of the base internalConnection field; if that field holds any other
        /// IDbConnection type the getter yields null, so IsConnected reads false and
        /// CheckConnectionSet throws.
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
                // The store is skipped when the same object is already held.
                if (internalConnection != value)
                    internalConnection = value;
            }
        }

        public override bool IsConnected
        {
            get
            {
                // ConnectionState is a flags enum, so masking the Open bit also counts a state
                // such as Open combined with Executing as connected.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }

            // The getter ignores the base value and always reads the live connection state; the
            // setter only forwards to the base.
            set
            {
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Runs the builder's SQL on the given connection and binds the rows to the grid. When the
        /// builder declares parameters, each is added with its full name and DbType only, and a
        /// modal form receives the parameter list and the command before the query runs.
        /// </summary>
        public override void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connection must create SqlCommand objects; for any other kind the as cast gives
            // null and the next assignment fails.
            SqlCommand command = connection.CreateCommand() as SqlCommand;
            using (command)
            {
                command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                command.CommandText = queryBuilder.SQL;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        SqlParameter parameter = new SqlParameter();
                        parameter.ParameterName = queryBuilder.Parameters[i].FullName;
                        parameter.DbType = queryBuilder.Parameters[i].DataType;
                        command.Parameters.Add(parameter);
                    }
                    // ShowDialog blocks until the form closes; its result is not checked, so the
                    // query runs after the form however it was closed.
                    using (QueryParametersForm parameterForm = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        parameterForm.ShowDialog();
                    }
                }
                using (SqlDataAdapter Adapter = new SqlDataAdapter(command))
                {
                    DataSet DataSet = new DataSet();
                    try
                    {
                        // Fill opens a closed connection for the call and closes it again; the
                        // rows go into a table named QueryResult, which is then bound to the grid.
                        Adapter.Fill(DataSet, "QueryResult");
                        dataGridView.DataSource = DataSet.Tables["QueryResult"];
                    }
                    catch (Exception e)
                    {
                        StiExceptionProvider.Show(e);
                        return;
                    }
                };
            };
        }

        /// <summary>
        /// Runs the base step first, then requires a SqlConnection and opens it; an Open failure
        /// reaches the caller unchanged.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();
            try
            {
                Connection.Open();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors DoConnect: base step, connection check, then Close, which SqlConnection allows
        /// on an already closed connection.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            Connection.Close();
        }

        /// <summary>
        /// Throws a plain Exception when no SqlConnection is bound, including when
        /// internalConnection holds another connection type.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
                throw new Exception("No connection");
        }

        /// <summary>
        /// Opens the connection if needed and returns a reader over sql; with schemaOnly the reader
        /// carries column metadata but no rows. The reader stays open for the caller, which must
        /// close it before the same connection can run another command unless multiple active
        /// result sets are enabled; the callers in this class close theirs in finally blocks.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly) 
        {
            SqlCommand cmd = null;
            SqlDataReader rdr = null;
            if (!IsConnected)
                Connect();
            cmd = Connection.CreateCommand();
            cmd.CommandText = sql;
			// CommandTimeout is in seconds; the same QueryBuilderConnectTimeout option is used for
			// every command built in this class.
			cmd.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
            if (schemaOnly) 
            {
             rdr = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
            }
            else
            {
              rdr = cmd.ExecuteReader();
            }

            return rdr;
        }

        /// <summary>
        /// Same connect-on-demand and timeout as PrepareSQLDatasetInternal, but runs a statement
        /// with no result set and discards the affected row count.
        /// </summary>
        protected override void ExecSQLInternal(string ASQL)
        {
            SqlCommand cmd = null;
            if (!IsConnected)
                Connect();
            cmd = Connection.CreateCommand();
            cmd.CommandText = ASQL;
            cmd.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the ADO.NET Databases schema collection, whose database_name column the fetcher
        /// turns into entries in databaseList. A failing Connect before the try still throws, while
        /// failures while reading the schema are swallowed and leave the list as the fetcher left
        /// it.
        /// </summary>
        public override void GetDatabaseList(BaseSyntaxProvider syntaxProvider, SQLQualifiedNameList databaseList)
        {
            if (!IsConnected)
                Connect();
            try
            {
                DataTable schemaTable;
                schemaTable = Connection.GetSchema("Databases");
                MetadataDatabasesFetcherFromDatatable databaseFetcher = new MetadataDatabasesFetcherFromDatatable();
                databaseFetcher.Datatable = schemaTable;
                databaseFetcher.NameFieldName = "database_name";
                databaseFetcher.LoadDatabases(syntaxProvider, this, databaseList);
            }
            catch
            {
            }
        }

        /// <summary>
        /// When SQL can be run, loads tables and views through sp_tables and then, for servers
        /// classed as MSSQL2000 or MSSQL2005, table-valued functions reported as procedures;
        /// otherwise the base loader is used.
        /// </summary>
        public override void LoadMetadataObjects(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, 
            MetadataContainer metadataContainer, SQLQualifiedName database)
        {
            if (IsCanExecSQL)
            {
                MetadataObjectFetcherFromQuery objectFetcher;
                string databaseAddition = "";
                SQLQualifiedName defaultDatabaseName = this.GetDefaultDatabaseName(syntaxProvider);
                // The prefix is added only when both names are non-empty and differ; for example,
                // asking for a database whose QualifiedName is Sales while connected to Main gives
                // "exec Sales.dbo.sp_tables", while asking for Main or an empty name gives "exec
                // dbo.sp_tables".
                if (!Helpers.IsQualifiedNameEmpty(database) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) && 
                    !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabaseName))
                {
                    databaseAddition = database.QualifiedName + ".";
                }
                objectFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                objectFetcher.Query = "exec " + databaseAddition + "dbo.sp_tables";
                // These field names match the columns of the sp_tables result; the type strings
                // tell the fetcher how to classify each row, and sys and information_schema are
                // passed as system schema names.
                objectFetcher.SchemaFieldName = "TABLE_OWNER";
                objectFetcher.NameFieldName = "TABLE_NAME";
                objectFetcher.TypeFieldName = "TABLE_TYPE";
                objectFetcher.TableType = new string[1]{"TABLE"};
                objectFetcher.SystemTableType = new string[1]{"SYSTEM TABLE"};
                objectFetcher.ViewType = new string[1]{"VIEW"};
                objectFetcher.SystemViewType = "SYSTEM VIEW";
                objectFetcher.SystemSchemaNames.AddIdentifier("sys");
                objectFetcher.SystemSchemaNames.AddIdentifier("information_schema");
                objectFetcher.LoadMetadata(metadataFilter, metadataContainer, database);

                string queryFunctions;
                // GetServerVersion queries the server on each call, so every load costs one more
                // round trip; MSSQL7 and other unmatched values give an empty query and no
                // functions are loaded.
                switch (this.GetServerVersion())
                {
                    // Reads sysobjects joined to sysusers; keeps inline and table-valued functions
                    // (IF and TF, mapped to 3 and 2, while scalar FN maps to 1 and drops out),
                    // skips names starting with # and excludes shipped or system objects, so every
                    // returned row is labelled PROCEDURE.
                    case MSSQLServerVersion.MSSQL2000:
                        queryFunctions = "SELECT sudf.name AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n" +
                                        "                            CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1)or(1=OBJECTPROPERTY(udf.id, N'IsSystemTable')) THEN N'SYSTEM PROCEDURE' ELSE N'PROCEDURE' END as PROCEDURE_TYPE\r\n" +
                                        "                            FROM dbo.sysobjects AS udf INNER JOIN sysusers AS sudf ON sudf.uid = udf.uid\r\n" +
                                        "                            WHERE (udf.xtype in ( 'TF', 'FN', 'IF') and udf.name not like N'#%%')and\r\n" +
                                        "                            (((case when 1 = OBJECTPROPERTY(udf.id, N'IsScalarFunction') then 1 when 1 = OBJECTPROPERTY(udf.id, N'IsInlineFunction') then 3 when 1 = OBJECTPROPERTY(udf.id, N'IsTableFunction') then 2 else 0 end) in (3,2))and\r\n" +
                                        "                            CAST(CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1) THEN 1 WHEN 1 = OBJECTPROPERTY(udf.id, N'IsSystemTable') THEN 1 ELSE 0 END AS bit)=0)\r\n" +
                                        "                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
                    // Reads sys.all_objects with SCHEMA_NAME resolving the schema; the second
                    // condition narrows the type list to IF, TF and FT, so scalar FN and FS drop
                    // out, and shipped objects stay in but are labelled SYSTEM PROCEDURE.
                    case MSSQLServerVersion.MSSQL2005:
                        queryFunctions = "SELECT SCHEMA_NAME(udf.schema_id) AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n" +
                                        "                            CASE udf.is_ms_shipped WHEN 0 THEN N'PROCEDURE' WHEN 1 THEN N'SYSTEM PROCEDURE' END AS PROCEDURE_TYPE\r\n" +
                                        "                            FROM sys.all_objects AS udf\r\n" +
                                        "                            WHERE (udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and\r\n" +
                                        "                            (('IF' = udf.type)or('TF' = udf.type)or('FT' = udf.type))\r\n" +
                                        "                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
                    default:
                        queryFunctions = string.Empty;
                        break;
                }
                // A new fetcher keeps the function field names and type labels apart from the
                // table settings above; both write into the same container.
                if (queryFunctions.Length > 0)
                {
                    objectFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                    objectFetcher.Query = queryFunctions;
                    objectFetcher.SchemaFieldName = "PROCEDURE_SCHEMA";
                    objectFetcher.NameFieldName = "PROCEDURE_NAME";
                    objectFetcher.TypeFieldName = "PROCEDURE_TYPE";
                    objectFetcher.ProcedureType = "PROCEDURE";
                    objectFetcher.SystemProcedureType = "SYSTEM PROCEDURE";
                    objectFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
                }
            }
            else
                base.LoadMetadataObjects(syntaxProvider, metadataFilter, metadataContainer, database);
        }

        /// <summary>
        /// Uses the same prefix rule as LoadMetadataObjects, putting it into every {0} of the
        /// template, so a Sales prefix reads Sales.INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS and
        /// so on, then maps the query's column aliases onto the fetcher.
        /// </summary>
        public override void LoadMetadataRelations(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, 
            MetadataContainer metadataContainer, SQLQualifiedName database)
        {
            if (IsCanExecSQL)
            {
                MetadataRelationsFetcherFromQuery relFetcher;
                string databaseAddition = "";
                SQLQualifiedName defaultDatabaseName = this.GetDefaultDatabaseName(syntaxProvider);
                if (!Helpers.IsQualifiedNameEmpty(database) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) &&
                    !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabaseName))
                {
                    databaseAddition = database.QualifiedName + ".";
                }
                relFetcher = new MetadataRelationsFetcherFromQuery(syntaxProvider, this);
                relFetcher.Query = string.Format(SelectRelationsFieldsSQL, databaseAddition);
                relFetcher.PkDatabaseFieldName = "PK_TABLE_DATABASE";
                relFetcher.PkSchemaFieldName = "PK_SCHEMA_NAME";
                relFetcher.PkNameFieldName = "PK_TABLE_NAME";
                relFetcher.PkFieldName = "PK_FIELD_NAME";
                relFetcher.FkDatabaseFieldName = "FK_TABLE_DATABASE";
                relFetcher.FkSchemaFieldName = "FK_SCHEMA_NAME";
                relFetcher.FkNameFieldName = "FK_TABLE_NAME";
                relFetcher.FkFieldName = "FK_FIELD_NAME";
                relFetcher.OrdinalFieldName = "Ordinal";
                relFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
            }
            else
                base.LoadMetadataRelations(syntaxProvider, metadataFilter, metadataContainer, database);
        }

        /// <summary>
        /// Returns the cached name when present; otherwise asks the server for the current database
        /// and caches the answer. A failing query leaves the cache null and returns null, and the
        /// next call retries.
        /// </summary>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider syntaxProvider)
        {
            IDataReader databaseNameReader = null;
            if (fDefaultDatabaseName != null)
                return fDefaultDatabaseName;
            fDefaultDatabaseName = new SQLQualifiedName(syntaxProvider);
            try
            {
                try
                {
                    databaseNameReader = ExecSQL("select DB_NAME(DB_ID())", false);
                    if (databaseNameReader.Read())
                        fDefaultDatabaseName.AddName(databaseNameReader.GetString(0), false);
                }
                catch
                {
                    fDefaultDatabaseName = null;
                }
            }
            finally
            {
                // Closed in finally so the reader is released even when Read or GetString throws,
                // freeing the connection for the next command.
                if ((databaseNameReader != null) && (!databaseNameReader.IsClosed))
                    databaseNameReader.Close();
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Adds the current user name from user_name() as a default schema, ignoring any failure of
        /// that query, then makes sure dbo is present; a user named dbo gives one entry, while a
        /// user named reporter gives reporter followed by dbo.
        /// </summary>
        public override void GetDefaultSchemaNames(BaseSyntaxProvider syntaxProvider, SQLIdentifiersCollection defaultSchemaNames)
        {
            try
            {
                IDataReader schemaNameReader = ExecSQL("select user_name()", false);
                try
                {
                    if (schemaNameReader.Read())
                        defaultSchemaNames.AddIdentifier(schemaNameReader.GetString(0));
                }
                finally
                {
                    schemaNameReader.Close();
                }
            }
            catch
            {
            }
            if (!defaultSchemaNames.ContainsSameIdStr("dbo"))
                defaultSchemaNames.AddIdentifier("dbo");
        }

        protected MSSQLServerVersion GetServerVersion()
        {
            if (IsCanExecSQL)
            {
                try
                {
                    IDataReader versionReader = ExecSQL("SELECT (@@microsoftversion / 0x1000000) & 0xff AS [VersionMajor]", false);
                    try
                    {
                        // If no row comes back, GetInt32 throws, the finally closes the reader and
                        // the catch returns MSSQL7.
                        versionReader.Read();
                        switch (versionReader.GetInt32(0))
                        {
                            case 7:
                                return MSSQLServerVersion.MSSQL7;
                            case 8:
                                return MSSQLServerVersion.MSSQL2000;
                            case 9:
                                return MSSQLServerVersion.MSSQL2005;
                            default:
                                if (versionReader.GetInt32(0) > 9)
                                    return MSSQLServerVersion.MSSQL2005;
                                else
                                    return MSSQLServerVersion.MSSQL7;
                        }
                    }
                    finally
                    {
                        versionReader.Close();
                    }
                }
                catch
                {
                    return MSSQLServerVersion.MSSQL7;
                }
            }
            else
            {
                return MSSQLServerVersion.MSSQL7;
            }
        }

        /// <summary>
        /// Runs once, before the type is first used, so the template is set before any relations
        /// load and registration with the provider list happens as soon as the class is touched.
        /// </summary>
        static StiSqlMetadataProvider()
        {
            // Pairs each foreign-key column (ff) with the key column (pf) it references by joining
            // REFERENTIAL_CONSTRAINTS to KEY_COLUMN_USAGE twice on constraint name, schema and
            // catalog and matching ordinal positions; a two-column key gives two rows, ordered by
            // position.
            SelectRelationsFieldsSQL = "select pf.TABLE_CATALOG as PK_TABLE_DATABASE,\r\n" +
                                        "            pf.TABLE_SCHEMA as PK_SCHEMA_NAME,\r\n" +
                                        "            pf.TABLE_NAME as PK_TABLE_NAME,\r\n" +
                                        "            pf.COLUMN_NAME as PK_FIELD_NAME,\r\n" +
                                        "            ff.TABLE_CATALOG as FK_TABLE_DATABASE,\r\n" +
                                        "            ff.TABLE_SCHEMA as FK_SCHEMA_NAME,\r\n" +
                                        "            ff.TABLE_NAME as FK_TABLE_NAME,\r\n" +
                                        "            ff.COLUMN_NAME as FK_FIELD_NAME,\r\n" +
                                        "            pf.ORDINAL_POSITION as ORDINAL\r\n" +
                                        "            from {0}INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc,\r\n" +
                                        "            {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE ff,\r\n" +
                                        "            {0}INFORMATION_SCHEMA.KEY_COLUMN_USAGE pf\r\n" +
                                        "            where (rc.CONSTRAINT_NAME=ff.CONSTRAINT_NAME)and\r\n" +
                                        "            (rc.CONSTRAINT_SCHEMA=ff.CONSTRAINT_SCHEMA)and\r\n" +
                                        "            (rc.CONSTRAINT_CATALOG=ff.CONSTRAINT_CATALOG)and\r\n" +
                                        "            (rc.UNIQUE_CONSTRAINT_NAME=pf.CONSTRAINT_NAME)and\r\n" +
                                        "            (rc.UNIQUE_CONSTRAINT_SCHEMA=pf.CONSTRAINT_SCHEMA)and\r\n" +
                                        "            (rc.UNIQUE_CONSTRAINT_CATALOG=pf.CONSTRAINT_CATALOG)and\r\n" +
                                        "            (ff.ORDINAL_POSITION=pf.ORDINAL_POSITION)\r\n" +
                                        "            order by pf.TABLE_SCHEMA, pf.TABLE_NAME, ff.TABLE_SCHEMA, ff.TABLE_NAME, pf.ORDINAL_POSITION";

            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiSqlMetadataProvider));
        }

        /// <summary>
        /// Starts without a connection; one comes later through Connection or
        /// CreateAndBindInternalConnectionObj.
        /// </summary>
        public StiSqlMetadataProvider():this(null)
        {
        }

        public StiSqlMetadataProvider(IDbConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// After the base step, replaces any held connection with a new SqlConnection that has an
        /// empty connection string and is not yet open, and registers it through
        /// AddInternalConnectionObject.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            this.Connection = new SqlConnection();
            this.AddInternalConnectionObject(this.Connection);
        }
    }
}
