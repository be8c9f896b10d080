/*
 * Reads database metadata and runs queries for a universal provider over a DbConnection kept in
 * the base class's internal connection field. DoConnect and DoDisconnect open or close that
 * connection and report it to StiDataMonitor. The SQL helpers and metadata loaders connect on
 * demand before they create commands or call GetSchema. Table, view and foreign-key rows from
 * GetSchema go to datatable fetchers, which map column names into the metadata container.
 * ViewQuery runs the query builder's SQL with parameters entered by the user, and the default
 * database name is queried once and then cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Stimulsoft.Base;
using System.Data.Common;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Events;
using Stimulsoft.Base.Localization;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Stimulsoft.Database
{
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiUniDirectMetadataProvider : BaseMetadataProvider
    {
        #region IStiService
        public override string ServiceName => "UniDirect Metadata Provider";
        #endregion

        /// <summary>
        /// Cached default database name. Null means it is not loaded yet or the last lookup failed,
        /// so GetDefaultDatabaseName queries again.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;

        /// <summary>
        /// Typed view of the base class's internal connection. The 'as' cast yields null when the
        /// stored object is not a DbConnection, which makes IsConnected false and
        /// CheckConnectionSet throw.
        /// </summary>
        [Browsable(true)]
        public DbConnection Connection
        {
            get
            {
                return this.internalConnection as DbConnection;
            }
            set
            {
                if (this.internalConnection != value)
                {
                    this.internalConnection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets value which is indicated whether the provider connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (this.Connection == null)
                    return false;

                // Computed from the live connection, not from base state. State is a flags enum,
                // so only the Open bit is tested; for example, Open|Fetching still counts as
                // connected.
                return (this.Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }

            set
            {
                // Only forwards to the base; the getter above ignores that stored value.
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
        /// Runs queryBuilder.SQL on the connection that is passed in, not on Connection, and
        /// returns the filled DataSet. When a grid is given, its QueryResult table is bound to it.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            var sqlConnector = StiUniversalDevartConnector.Get(connection.ConnectionString);

            using (DbCommand dbCmd = sqlConnector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                dbCmd.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    // Each query builder parameter becomes a connector parameter named by its
                    // FullName, with DataType cast to an int code.
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        var param = sqlConnector.CreateParameter(queryBuilder.Parameters[i].FullName,
                            (int)queryBuilder.Parameters[i].DataType);

                        dbCmd.Parameters.Add(param);
                    }

                    // The form is shown modally with the parameter list and the command, before
                    // the query runs.
                    using (var parametersForm = new QueryParametersForm(queryBuilder.Parameters, dbCmd))
                    {
                        parametersForm.ShowDialog();
                    }
                }

                using (DbDataAdapter dbDA = sqlConnector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // Replaces the adapter's own select command with dbCmd, so the timeout and
                    // parameters set above apply to the fill.
                    dbDA.SelectCommand = dbCmd;
                    var ds = new DataSet();

                    // Fill errors are shown to the user, not thrown. The DataSet is still
                    // returned, and it may then lack a QueryResult table.
                    try
                    {
                        sqlConnector.FillAdapter(dbDA, ds, "QueryResult");
                        if (dataGridView != null)
                        {
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                        }
                    }
                    catch (Exception e)
                    {
                        StiExceptionProvider.Show(e);
                    }

                    return ds;
                }
            }
        }

        /// <summary>
        /// Base work runs first. A missing connection then throws before StiDataMonitor is told
        /// about the open and the connection is opened.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();

            this.CheckConnectionSet();

            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

        /// <summary>
        /// Same order as DoConnect: the monitor hears of the close before the connection is closed.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();

            this.CheckConnectionSet();

            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
        }

        protected override void CheckConnectionSet()
        {
            if (this.Connection == null)
                throw new System.Exception(System.String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
        }

        /// <summary>
        /// Connects on demand and returns an open reader. With schemaOnly, the command asks only
        /// for column information and no rows. The caller gets the open reader;
        /// GetDefaultDatabaseName closes its own reader in a finally block.
        /// </summary>
        protected override System.Data.IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!this.IsConnected)
                this.Connect();

            var command = this.Connection.CreateCommand();

            command.CommandText = sql;
            command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;

            StiDataMonitor.Create(command, CommandBehavior.Default);

            if (!schemaOnly)
                return command.ExecuteReader();

            return command.ExecuteReader(CommandBehavior.SchemaOnly);
        }

        /// <summary>
        /// Same on-demand connect, for statements without a result set. The command is disposed
        /// after ExecuteNonQuery.
        /// </summary>
        protected override void ExecSQLInternal(string sql)
        {
            if (!this.IsConnected)
                this.Connect();

            using (var command = this.Connection.CreateCommand())
            {
                command.CommandText = sql;

                StiDataMonitor.Create(command, CommandBehavior.Default);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the cached name when there is one. Otherwise it runs select DATABASE() and adds
        /// the first column of the first row as the name. A NULL value leaves an empty qualified
        /// name, which is still cached. Any exception resets the cache to null and returns null.
        /// </summary>
        public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
        {
            IDataReader dR = null;
            if (fDefaultDatabaseName != null) return fDefaultDatabaseName;

            fDefaultDatabaseName = new SQLQualifiedName(ASyntaxProvider);
            try
            {
                dR = ExecSQL("select DATABASE()", false);
                if ((dR.Read()) && (dR.FieldCount > 0))
                {
                    if (!dR.IsDBNull(0))
                        fDefaultDatabaseName.AddName(dR.GetString(0));
                }
            }
            catch
            {
                fDefaultDatabaseName = null;
            }
            finally
            {
                if (dR != null)
                {
                    if (!dR.IsClosed)
                        dR.Close();
                }
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Loads objects in two passes into the same container. The TABLES schema comes first,
        /// where TABLE_TYPE sorts rows into base and system tables. The VIEWS schema follows; no
        /// type column is set for it, and its rows take MetadataView as their default class.
        /// </summary>
        public override void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!this.IsConnected)
                this.Connect();

            DataTable schema;
            MetadataObjectFetcherFromDatatable fetcher;

            schema = this.Connection.GetSchema("TABLES", null);

            fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.TypeFieldName = "TABLE_TYPE";
            fetcher.TableType = new string[] { "BASE TABLE" };
            fetcher.SystemTableType = new string[] { "SYSTEM TABLE" };
            fetcher.Datatable = schema;

            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

            schema = this.Connection.GetSchema("VIEWS", null);

            fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.Datatable = schema;
            fetcher.DefaultObjectClass = typeof(MetadataView);

            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Foreign keys come from the ForeignKeys schema. Each row pairs TABLE_NAME and COLUMN_NAME
        /// with REFERENCED_TABLE_NAME and REFERENCED_COLUMN_NAME, and ORDINAL_POSITION orders the
        /// columns of a multi-column key.
        /// </summary>
        public override void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!this.IsConnected)
                this.Connect();

            var schema = this.Connection.GetSchema("ForeignKeys", null);

            var fetcher = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);

            // Schema columns are mapped as schemas when the syntax provider supports schemas, and
            // as database names otherwise.
            if (ASyntaxProvider.IsSupportSchemas())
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
            fetcher.Datatable = schema;

            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();

            var connector = StiPostgreSqlConnector.Get();

            this.Connection = connector.CreateConnection();
            AddInternalConnectionObject(this.Connection);
        }

        #region Ctor

        public StiUniDirectMetadataProvider()
            : this(null)
        {
        }

        public StiUniDirectMetadataProvider(System.Data.IDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        /// <summary>
        /// Runs once, before the type is first used, and registers the provider type with the
        /// shared metadata provider list.
        /// </summary>
        static StiUniDirectMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiUniDirectMetadataProvider));

        }
    }
}
