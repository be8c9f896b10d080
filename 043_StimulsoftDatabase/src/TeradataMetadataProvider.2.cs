/*
 * Connects the query builder's metadata layer to a Teradata database through a DbConnection held
 * in the base class's internalConnection field. Connecting checks for a connection object,
 * notifies StiDataMonitor and opens it; disconnecting checks and closes it. The SQL helpers and
 * both metadata loaders open the connection on demand. Tables, views and foreign keys are read
 * from the connection's GetSchema collections and handed to datatable-driven fetchers, which are
 * told which column holds each piece of information. ViewQuery runs the designer's SQL on the
 * connection it is given through StiTeradataConnector. The static constructor registers the type
 * in the metadata provider list.
 */
using System;
using System.Data;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using Stimulsoft.Base.Services;
using System.Windows.Forms;
using System.Data.Common;

namespace Stimulsoft.Database
{
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]	
	public class TeradataMetadataProvider : BaseMetadataProvider
	{
        #region Properties.Service
        /// <summary>
        /// Fixed identifier text for this provider in the service list.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "Teradata Metadata Provider";
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed view over internalConnection; a stored object that is not a DbConnection reads as
        /// null here and is reported as missing by CheckConnectionSet.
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
                if (internalConnection != value)
                {
                    internalConnection = value;
                }
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Open is tested as a bit of the flags value, so a connection that is also
                // Executing or Fetching still counts as connected.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Tells callers this provider can build its own connection through
        /// CreateAndBindInternalConnectionObj.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }
        #endregion

		#region Methods
        /// <summary>
        /// Runs the designer's SQL and binds the result to the grid when one is given; fill errors
        /// are shown to the user and not rethrown, and the DataSet is returned either way, empty if
        /// the fill failed.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector comes from the passed connection's string, not from the provider's
            // stored Connection.
            StiTeradataConnector connector = StiTeradataConnector.Get(connection.ConnectionString);

            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                // The command timeout comes from the shared query builder option, so it is the
                // same value every provider here applies.
                command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;

                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int indexParam = 0; indexParam < queryBuilder.Parameters.Count; indexParam++)
                    {
                        // One provider parameter per query builder parameter, named by FullName,
                        // with DataType cast to the connector's int code and size 0.
                        DbParameter parameter = connector.CreateParameter(queryBuilder.Parameters[indexParam].FullName, (int)queryBuilder.Parameters[indexParam].DataType, 0);
                        command.Parameters.Add(parameter);
                    }

                    // The dialog gets the command so it can fill in the parameter values; its
                    // result is not checked, and execution continues after it closes.
                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        form.ShowDialog();
                    }
                }

                // The adapter is built by the connector from the same SQL and connection passed
                // in.
                using (DbDataAdapter adapter = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    DataSet dataSet = new DataSet();

                    try
                    {
                        // The filled table is called "QueryResult", the name used on the next line
                        // to bind the grid.
                        connector.FillAdapter(adapter, dataSet, "QueryResult");
                        if (dataGridView != null)
                            dataGridView.DataSource = dataSet.Tables["QueryResult"];
                    }
                    catch (Exception e)
                    {
                        StiExceptionProvider.Show(e, false);
                    }
                    return dataSet;
                }
            }
        }

        protected override void DoConnect()
        {
            // The base step runs before the null check, and the check runs before the monitor and
            // Open calls so neither receives a null connection.
            base.DoConnect();
            CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

		protected override void DoDisconnect()
        {
            // Closes after the same null check; unlike DoConnect, no StiDataMonitor call is made
            // here.
            base.DoDisconnect();
            CheckConnectionSet();
            this.Connection.Close();
		}

		/// <summary>
		/// Throws a localized "no connection object" message with "Connection" substituted into it.
		/// </summary>
		protected override void CheckConnectionSet()
		{
			if (this.Connection == null)
				throw new Exception(String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
		}

        /// <summary>
        /// Connects if needed and returns an open reader for the caller to dispose; schemaOnly
        /// limits it to column information with no rows.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
       {
			if (!IsConnected)
				Connect();

			// Commands here are created straight from the connection without StiDataMonitor
			// registration.
			using (DbCommand command = this.Connection.CreateCommand())
			{
				command.CommandText = sql;
                if (schemaOnly)
                {
                    return command.ExecuteReader(CommandBehavior.SchemaOnly);
                }
                return command.ExecuteReader();
            }
		}

		/// <summary>
		/// Connects if needed and runs the SQL for its side effects; any returned row count is
		/// discarded.
		/// </summary>
		protected override void ExecSQLInternal(string sql)
		{
			if (!IsConnected)
				Connect();

			using (DbCommand command = this.Connection.CreateCommand())
			{
				command.CommandText = sql;
                command.ExecuteNonQuery();
            }
		}

        /// <summary>
        /// Reads the standard "Tables" schema collection and lets a datatable fetcher turn its rows
        /// into metadata objects.
        /// </summary>
        public override void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!IsConnected)
            {
                Connect();
            }
            DataTable dataTable = this.Connection.GetSchema("Tables");
            MetadataObjectFetcherFromDatatable fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            // These field names tell the fetcher which GetSchema columns hold the schema, the name
            // and the type of each object.
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.TypeFieldName = "TABLE_TYPE";
            // The TABLE_TYPE values that the fetcher is given for tables, system tables and views;
            // rows carrying any other type value match none of these lists.
            fetcher.TableType = new string[] { "TABLE" };
            fetcher.SystemTableType = new string[] { "SYSTEM TABLE" };
            fetcher.ViewType = new string[] { "VIEW" };
            fetcher.Datatable = dataTable;
            // The fetcher receives the filter, the container to fill and the database qualifier
            // unchanged from the caller.
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Reads the "ForeignKeys" schema collection and lets a relations fetcher build relations
        /// between primary and foreign key tables.
        /// </summary>
        public override void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            if (!IsConnected)
            {
                Connect();
            }
            DataTable tableForeignKeys = this.Connection.GetSchema("ForeignKeys");

            // Create relations fetcher
            MetadataRelationsFetcherFromDatatable fetcher = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);
            // Each pair of names maps the primary key side and the foreign key side of a row to
            // its schema, catalog, table and column.
            fetcher.PkSchemaFieldName = "PK_TABLE_SCHEMA";
            fetcher.FkSchemaFieldName = "FK_TABLE_SCHEMA";
            fetcher.PkDatabaseFieldName = "PK_TABLE_CATALOG";
            fetcher.FkDatabaseFieldName = "FK_TABLE_CATALOG";
            fetcher.PkNameFieldName = "PK_TABLE_NAME";
            fetcher.FkNameFieldName = "FK_TABLE_NAME";
            fetcher.PkFieldName = "PK_COLUMN_NAME";
            fetcher.FkFieldName = "FK_COLUMN_NAME";
            // ORDINAL_POSITION gives each column's place within a multi-column key, so the key
            // columns can be put in order.
            fetcher.OrdinalFieldName = "ORDINAL_POSITION";
            fetcher.Datatable = tableForeignKeys;
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Creates an unconfigured connection from the default Teradata connector, stores it
        /// through the Connection setter and registers it with the base class as an internal
        /// connection object.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            var connector = StiTeradataConnector.Get();
            Connection = (DbConnection)connector.CreateConnection();

            this.AddInternalConnectionObject(this.Connection);
        }
		#endregion

        #region Constructors
        /// <summary>
        /// A null connection leaves the provider waiting for Connection to be set or created.
        /// </summary>
        public TeradataMetadataProvider() :
            this((IDbConnection)null)
        {
        }

        public TeradataMetadataProvider(IDbConnection connection) :
            base(connection)
        {
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Adds the type to the provider list once, before the class is first used.
        /// </summary>
        static TeradataMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(TeradataMetadataProvider));
        }
        #endregion
    }
}
