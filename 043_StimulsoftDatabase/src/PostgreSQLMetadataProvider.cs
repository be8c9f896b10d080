/*
 * Lets the query builder read PostgreSQL schema and run queries over an ADO.NET connection that
 * the base class stores. Connect, Disconnect and the SQL-running overrides all use the Connection
 * property, so it must be set, or created by CreateAndBindInternalConnectionObj, before they are
 * called. Each SQL path opens the connection on demand when IsConnected is false. Tables, views
 * and foreign keys come from Connection.GetSchema collections, and fetcher objects configured with
 * column names turn them into metadata. ViewQuery builds its own command through
 * StiPostgreSqlConnector, asks for parameter values in a dialog and fills a DataSet.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data;
using System.Windows.Forms;

using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Metadata provider for PostgreSQL. The attributes tie it to the data adapter service type and
    /// a bitmap resource.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class PostgreSQLMetadataProvider : BaseMetadataProvider
    {
        #region Methods
        /// <summary>
        /// Fixed name that this provider service reports.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "PostgreSQL Metadata Provider";
            }
        }

        /// <summary>
        /// Gets or sets database connection.
        /// </summary>
        [Browsable(true)]
        public DbConnection Connection
        {
            // Reads the base-class field with an as-cast, so a stored object that is not a
            // DbConnection reads back as null.
            get
            {
                return internalConnection as DbConnection;
            }
            set
            {
                // Assigns only when the reference differs. Assigning null clears the connection,
                // and CheckConnectionSet then throws on the next connect or disconnect.
                if (internalConnection != value)
                {
                    internalConnection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connection to database is established.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // State is tested as a flag set, so any state with the Open bit counts as
                // connected: Open|Fetching is 9, and 9 & 1 = 1 gives true. Closed is 0 and gives
                // false, and a null connection gives false.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {
                // The setter only forwards to the base class. The getter above never reads that
                // stored value.
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this MetadataProvider can create the internal connection object.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                // Always true, because CreateAndBindInternalConnectionObj can build a connection
                // from the connector without a connection string.
                return true;
            }
        }

        /// <summary>
        /// Runs the query builder's SQL on the passed connection and returns the result as a
        /// DataSet. When a grid is passed, the result is also bound to it.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector is chosen from the passed connection's connection string, not from
            // this provider's own Connection.
            var connector = StiPostgreSqlConnector.Get(connection.ConnectionString);

            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                // Uses the same query-builder timeout option as PrepareSQLDatasetInternal.
                command.CommandTimeout = Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        // Each builder parameter becomes a DbParameter named by FullName, with its
                        // DataType cast to int and size 0. The values are filled in by the dialog
                        // below.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[i].FullName, (int)queryBuilder.Parameters[i].DataType, 0);
                        command.Parameters.Add(param);
                    }

                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        // The dialog edits the command's parameters. Its result is not inspected,
                        // so the fill below runs once the dialog closes.
                        form.ShowDialog();
                    }
                }

                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // The adapter was built from the same SQL, but its SelectCommand is swapped
                    // for the parameterised command so the values entered in the dialog take
                    // effect.
                    da.SelectCommand = command;
                    DataSet ds = new DataSet();
                    try
                    {
                        // Results go into a table named QueryResult, and the grid binds to that
                        // table by the same name.
                        connector.FillAdapter(da, ds, "QueryResult");
                        if (dataGridView != null)
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                    }
                    catch (Exception e)
                    {
                        // Errors are shown to the user, not rethrown, and the DataSet is returned
                        // in either case.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }
        }

        /// <summary>
        /// The order matters. The base step runs first, then CheckConnectionSet throws if there is
        /// no connection, and the data monitor is told before the connection actually opens.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();

            StiDataMonitor.Open(Connection);
            Connection.Open();
        }

        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            // Throws here as well when no connection is set, but only after the base disconnect
            // step has already run.
            CheckConnectionSet();

            StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        /// <summary>
        /// Guards every connect and disconnect. The localized message is formatted with the literal
        /// property name Connection.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }

        /// <summary>
        /// Opens the connection if needed and returns a live reader. The reader belongs to the
        /// caller, who must close it, as GetDefaultDatabaseName does.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected)
                Connect();

            DbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;

            StiDataMonitor.Create(command);

            // With schemaOnly set, the reader runs with CommandBehavior.SchemaOnly, which returns
            // column information without rows.
            if (!schemaOnly)
                return command.ExecuteReader();

            return command.ExecuteReader(CommandBehavior.SchemaOnly);
        }

        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
                Connect();

            // The command is disposed here because nothing it produces outlives the call.
            using (DbCommand com = Connection.CreateCommand())
            {
                com.CommandText = sql;

                StiDataMonitor.Create(com);

                com.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Chains to the other constructor with a null connection, leaving Connection to be set
        /// later or created by CreateAndBindInternalConnectionObj.
        /// </summary>
        public PostgreSQLMetadataProvider()
            : this(null)
        {
        }

        public PostgreSQLMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        #region IMetadataProvider Members

        /// <summary>
        /// Cache for GetDefaultDatabaseName. Null means the name has not been resolved yet or the
        /// last attempt threw.
        /// </summary>
        SQLQualifiedName fDefaultDatabaseName = null;
        /// <summary>
        /// After the first successful attempt, returns the cached name. On the first call it runs
        /// the query through ExecSQL and adds the first column of the first row when that value
        /// exists and is not NULL. A row-less or NULL result still caches an empty name. Any
        /// exception resets the cache to null, so the call returns null and the next call tries
        /// again.
        /// </summary>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
        {
            IDataReader dataReader = null;

            if (fDefaultDatabaseName != null)
                return fDefaultDatabaseName;

            fDefaultDatabaseName = new SQLQualifiedName(ASyntaxProvider);
            try
            {
                dataReader = ExecSQL("select DATABASE()", false);
                if (dataReader.Read() &&
                    (dataReader.FieldCount > 0) &&
                    !dataReader.IsDBNull(0)
                    )
                    fDefaultDatabaseName.AddName(dataReader.GetString(0), false);
            }
            catch
            {
                fDefaultDatabaseName = null;
            }
            finally
            {
                // Closes the reader on every path, including after an exception.
                if (dataReader != null)
                    if (!dataReader.IsClosed)
                        dataReader.Close();
            }

            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Loads tables and then views from two GetSchema collections, connecting first if needed.
        /// </summary>
        public override void LoadMetadataObjects(
            BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase)
        {
            DataTable dataTable;
            MetadataObjectFetcherFromDatatable MOFFD;

            if (!IsConnected)
                Connect();

            dataTable = Connection.GetSchema("TABLES");

            MOFFD = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);

            // Maps the columns of the TABLES collection. Rows whose TABLE_TYPE is BASE TABLE load
            // as tables, and rows whose type is SYSTEM TABLE load as system tables.
            MOFFD.SchemaFieldName = "TABLE_SCHEMA";
            MOFFD.NameFieldName = "TABLE_NAME";
            MOFFD.TypeFieldName = "TABLE_TYPE";
            MOFFD.TableType = new string[] { "BASE TABLE" };
            MOFFD.SystemTableType = new string[] { "SYSTEM TABLE" };

            MOFFD.Datatable = dataTable;
            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

            // Views get a fresh fetcher. No type column is set for it, and DefaultObjectClass
            // makes the objects it creates MetadataView.
            dataTable = Connection.GetSchema("VIEWS");
            MOFFD = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            MOFFD.SchemaFieldName = "TABLE_SCHEMA";
            MOFFD.NameFieldName = "TABLE_NAME";
            MOFFD.Datatable = dataTable;
            MOFFD.DefaultObjectClass = typeof(MetadataView);

            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

        }

        /// <summary>
        /// Builds foreign-key relations from the ForeignKeys schema collection, connecting first if
        /// needed.
        /// </summary>
        public override void LoadMetadataRelations(
            BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase)
        {
            DataTable dataTable;
            MetadataRelationsFetcherFromDatatable MOFFD;
            bool supportSchemas;

            if (!IsConnected)
                Connect();

            dataTable = Connection.GetSchema("ForeignKeys");

            MOFFD = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);
            supportSchemas = ASyntaxProvider.IsSupportSchemas();
            // When the syntax provider supports schemas, the schema columns feed the schema
            // fields. Otherwise the same columns are read as database names.
            if (supportSchemas)
            {
                MOFFD.PkSchemaFieldName = "TABLE_SCHEMA";
                MOFFD.FkSchemaFieldName = "REFERENCED_TABLE_SCHEMA";
            }
            else
            {
                MOFFD.PkDatabaseFieldName = "TABLE_SCHEMA";
                MOFFD.FkDatabaseFieldName = "REFERENCED_TABLE_SCHEMA";
            }
            // The TABLE_ columns of each row feed the Pk fields and the REFERENCED_ columns feed
            // the Fk fields. ORDINAL_POSITION supplies each row's ordinal.
            MOFFD.PkNameFieldName = "TABLE_NAME";
            MOFFD.PkFieldName = "COLUMN_NAME";
            MOFFD.FkNameFieldName = "REFERENCED_TABLE_NAME";
            MOFFD.FkFieldName = "REFERENCED_COLUMN_NAME";
            MOFFD.OrdinalFieldName = "ORDINAL_POSITION";
            MOFFD.Datatable = dataTable;
            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }
        #endregion

        #region IProviderInfo Members

        ///<inheritdoc/>
        public override void CreateAndBindInternalConnectionObj()
        {
            // Runs the base step first. It then creates a connection from a connector built with a
            // null connection string, stores it through the Connection setter and registers it
            // with AddInternalConnectionObject.
            base.CreateAndBindInternalConnectionObj();

            var connector = StiPostgreSqlConnector.Get(null);
            this.Connection = connector.CreateConnection();

            AddInternalConnectionObject(Connection);
        }

        #endregion

        #region Static.Ctor
        /// <summary>
        /// Runs once, before the type is first used, and registers the type in the metadata
        /// provider list.
        /// </summary>
        static PostgreSQLMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(PostgreSQLMetadataProvider));
        }
        #endregion
    }
}
