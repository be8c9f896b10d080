/*
 * Connects the query builder's metadata layer to a PostgreSQL connection. It opens and closes a
 * DbConnection, runs SQL text, and reads table, view and foreign-key lists from the connection's
 * GetSchema collections. It can also preview a query's results in a grid. Apart from ViewQuery,
 * every method works on the one connection held in internalConnection through the Connection
 * property, and the metadata and execute methods call Connect first when IsConnected reports it is
 * not open. ViewQuery works on the connection passed to it and asks for parameter values before
 * filling a DataSet. A static constructor registers the type with MetadataProviderList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using System.Data.Common;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class PostgreSQLMetadataProvider : BaseMetadataProvider
    {

        #region Properties.Services.get
        public override string ServiceName
        {
            get
            {
                return "PostgreSQL Metadata Provider";
            }
        }
        #endregion

        /// <summary>
        /// Reads and writes the base class's internalConnection, so this class and its base share
        /// one object. The getter yields null when nothing is set or the stored object is not a
        /// DbConnection, and the setter skips the assignment when the same object is passed again.
        /// </summary>
        [Browsable(true)]
        public DbConnection Connection
        {
            get
            {
                return internalConnection as DbConnection;
            }
            set
            {
                if (!(internalConnection == value))
                {
                    internalConnection = value;
                }
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Tests the Open bit of the flags value instead of comparing for equality, so a
                // connection in Open|Executing (1|4 = 5) still counts as connected, while Closed
                // (0) or a null Connection gives false.
                return this.Connection != null && (this.Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            // The setter only forwards to the base; the getter above ignores that stored value and
            // reads the live connection state.
            set
            {
                base.IsConnected = value;
            }
        }

        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Runs the query builder's SQL on the supplied connection, not on Connection, and returns
        /// the filled DataSet; fill errors are shown to the user and not rethrown.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector is resolved from the passed connection's connection string, so
            // command, parameters and adapter all match that connection.
            var connector = StiPostgreSqlConnector.Get(connection.ConnectionString);
            using (DbCommand cmd = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                cmd.CommandTimeout = Stimulsoft.Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int index = 0; index < queryBuilder.Parameters.Count; index++)
                    {
                        // Each parameter gets the builder's FullName and DataType with size 0; its
                        // value is left for the dialog below, which receives the command.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[index].FullName, queryBuilder.Parameters[index].DataType, 0);
                        cmd.Parameters.Add(param);
                    }

                    // ShowDialog blocks until the user closes the form. When the user cancels,
                    // the query is not run and an empty DataSet is returned.
                    using (QueryParametersForm paramsForm = new QueryParametersForm(queryBuilder.Parameters, cmd))
                    {
                        if (paramsForm.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }
                // The adapter runs the command above, so the parameter values are used.
                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // Swapping in cmd also carries the timeout set above into the fill.
                    da.SelectCommand = cmd;
                    DataSet ds = new DataSet();
                    try
                    {
                        // Results go into a table named QueryResult, and the grid is bound to that
                        // table only after the fill has succeeded.
                        connector.FillAdapter(da, ds, "QueryResult");
                        if (dataGridView != null)
                        {
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                        }
                    }
                    catch (Exception e)
                    {
                        // After showing the error, ds is still returned with whatever the fill
                        // added before it failed, so callers get a DataSet rather than an
                        // exception.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }
        }

        /// <summary>
        /// Base logic runs first; then a missing Connection raises the localized error before the
        /// monitor is told about the connection and it is opened.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

        /// <summary>
        /// Mirrors DoConnect: the monitor is notified before the connection closes, and a null
        /// Connection raises the localized error instead of a null-reference failure.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
        }

        /// <summary>
        /// The localized NoConnectionObject text is formatted with the word Connection as its first
        /// argument.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (this.Connection == null)
            {
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }

        /// <summary>
        /// Opens the connection on demand, then returns a live reader for sql; with schemaOnly the
        /// reader describes the result columns without fetching rows. The caller owns the returned
        /// reader and has to close it.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected)
            {
                Connect();
            }
            using (DbCommand cmd = this.Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                StiDataMonitor.Create(cmd);

                return schemaOnly ? cmd.ExecuteReader(CommandBehavior.SchemaOnly) : cmd.ExecuteReader();
            }
        }

        /// <summary>
        /// Uses the same on-demand connect as above, but runs sql only for its side effects and
        /// discards the affected-row count.
        /// </summary>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
            {
                Connect();
            }
            using (DbCommand cmd = this.Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                StiDataMonitor.Create(cmd);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Caches the default database name across calls; null means it is not yet resolved or the
        /// last lookup failed.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;
        /// <summary>
        /// Returns the cached name when there is one; otherwise it builds a new name, queries
        /// DATABASE() for its first part and keeps the result in the cache.
        /// </summary>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
        {
            IDataReader dr = null;

            if (fDefaultDatabaseName != null)
            {
                return fDefaultDatabaseName;
            }

            fDefaultDatabaseName = new SQLQualifiedName(ASyntaxProvider);
            try
            {
                dr = ExecSQL("select DATABASE()", false);
                // If the query yields no row or a NULL first column, the name stays empty but
                // non-null, so it is cached and the query is not repeated.
                if (dr.Read() && dr.FieldCount > 0 && !dr.IsDBNull(0))
                {
                    fDefaultDatabaseName.AddName(dr.GetString(0), false);
                }
            }
            catch
            {
                // Any failure clears the cache and returns null, so the next call runs the query
                // again.
                fDefaultDatabaseName = null;
            }
            finally
            {
                // The reader is closed on every path, including after Read or GetString throws.
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Fills the container in two passes over GetSchema collections, tables first and views
        /// second. Each pass uses a fresh fetcher, so type settings from the table pass do not
        /// carry into the view pass.
        /// </summary>
        public override void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!IsConnected)
            {
                Connect();
            }

            DataTable dt;
            MetadataObjectFetcherFromDatatable fetcher;

            dt = this.Connection.GetSchema("TABLES", null);
            fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.TypeFieldName = "TABLE_TYPE";
            // Rows whose TABLE_TYPE is BASE TABLE are set up as ordinary tables and SYSTEM TABLE
            // rows as system tables.
            fetcher.TableType = new string[]{"BASE TABLE"};
            fetcher.SystemTableType = new string[]{"SYSTEM TABLE"};
            fetcher.Datatable = dt;
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

            dt = this.Connection.GetSchema("VIEWS", null);
            fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.Datatable = dt;
            // The view pass sets no type column or type lists and instead names MetadataView as
            // the default object class.
            fetcher.DefaultObjectClass = typeof(MetadataView);
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Reads the ForeignKeys schema collection and maps its columns onto a relations fetcher,
        /// which loads the relations into the container.
        /// </summary>
        public override void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!IsConnected)
            {
                Connect();
            }

            DataTable dt;
            MetadataRelationsFetcherFromDatatable fetcher;

            dt = this.Connection.GetSchema("ForeignKeys", null);
            fetcher = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);
            // The TABLE_SCHEMA and REFERENCED_TABLE_SCHEMA columns feed the schema fields when the
            // syntax provider supports schemas and the database fields otherwise; the remaining
            // mappings are the same either way.
            if(ASyntaxProvider.IsSupportSchemas())
            {
                fetcher.PkSchemaFieldName = "TABLE_SCHEMA";
                fetcher.FkSchemaFieldName = "REFERENCED_TABLE_SCHEMA";
            }
            else
            {
                fetcher.PkDatabaseFieldName = "TABLE_SCHEMA";
                fetcher.FkDatabaseFieldName = "REFERENCED_TABLE_SCHEMA";
            }
            fetcher.PkNameFieldName = "TABLE_NAME";
            fetcher.PkFieldName = "COLUMN_NAME";
            fetcher.FkNameFieldName = "REFERENCED_TABLE_NAME";
            fetcher.FkFieldName = "REFERENCED_COLUMN_NAME";
            fetcher.OrdinalFieldName = "ORDINAL_POSITION";
            fetcher.Datatable = dt;
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Base setup runs first. The connector is then fetched without a connection string, and
        /// the new connection passes through the Connection setter before it is registered as an
        /// internal connection object.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();

            var connector = StiPostgreSqlConnector.Get(null);
            this.Connection = connector.CreateConnection();
            AddInternalConnectionObject(this.Connection);
        }
        /// <summary>
        /// Chains to the other constructor with a null connection.
        /// </summary>
        public PostgreSQLMetadataProvider() : this(null)
        {
        }

        public PostgreSQLMetadataProvider(System.Data.IDbConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// A static constructor runs once before the type's first use, so the provider is
        /// registered with MetadataProviderList once per application domain.
        /// </summary>
        static PostgreSQLMetadataProvider()
        {
            global::Stimulsoft.Database.Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(PostgreSQLMetadataProvider));
        }

    }

}
