/*
 * Connects the query builder's metadata layer to a DbConnection and handles connect and
 * disconnect, plain SQL execution, and reading tables, views and foreign keys from GetSchema
 * collections. It can also preview a query in a grid. All members except ViewQuery go through the
 * one connection kept in internalConnection through the Connection property, connecting first when
 * it is not open. ViewQuery resolves a universal connector from the connection passed to it, while
 * CreateAndBindInternalConnectionObj creates its connection through the PostgreSQL connector.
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
    public class StiUniDirectMetadataProvider : BaseMetadataProvider
    {

        #region Properties.Services.get
        public override string ServiceName
        {
            get
            {
                return "UniDirect Metadata Provider";
            }
        }
        #endregion

        /// <summary>
        /// Backed by the base class's internalConnection, so base and derived code see one object.
        /// Reading gives null when nothing is stored or the object is not a DbConnection, and
        /// writing the same object again does nothing.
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
                // A masked test of the Open flag: Open|Executing is 5, and 5 & 1 = 1 means
                // connected; a closed or missing connection yields false.
                return this.Connection != null && (this.Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            // The setter hands the value to the base; the getter does not consult it.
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
        /// Previews the builder's SQL on the given connection, not on Connection. It returns a
        /// DataSet and shows fill errors instead of throwing them.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector comes from the argument's connection string, so the command,
            // parameters and adapter all belong to that connection.
            var connector = StiUniversalDevartConnector.Get(connection.ConnectionString);
            using (DbCommand cmd = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                cmd.CommandTimeout = Stimulsoft.Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int index = 0; index < queryBuilder.Parameters.Count; index++)
                    {
                        // One parameter is made per builder parameter from FullName and DataType
                        // with size 0; the dialog that follows receives the command carrying them.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[index].FullName, queryBuilder.Parameters[index].DataType, 0);
                        cmd.Parameters.Add(param);
                    }

                    // ShowDialog blocks; when the user cancels, the query is not run and an empty
                    // DataSet is returned.
                    using (QueryParametersForm paramsForm = new QueryParametersForm(queryBuilder.Parameters, cmd))
                    {
                        if (paramsForm.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }
                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // cmd replaces the adapter's own select command, so the fill uses the timeout
                    // and the values entered in the dialog.
                    da.SelectCommand = cmd;
                    DataSet ds = new DataSet();
                    try
                    {
                        // Rows are loaded into a QueryResult table, and the grid is bound to it
                        // only after a successful fill.
                        connector.FillAdapter(da, ds, "QueryResult");
                        if (dataGridView != null)
                        {
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                        }
                    }
                    catch (Exception e)
                    {
                        // The error is displayed and ds is returned anyway, containing whatever
                        // was filled before the failure.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }
        }

        /// <summary>
        /// Order matters: base step, null check with a localized error, monitor notification, then
        /// Open.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
			CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

        /// <summary>
        /// Same order as connecting, except that Close is called last after the monitor has been
        /// told.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
        }

		/// <summary>
		/// Raises the localized NoConnectionObject message with Connection substituted as its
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
		/// Ensures the connection is open and returns a reader over sql, which covers column schema
		/// only when schemaOnly is true. The reader must be closed by the caller.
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
        /// Ensures the connection is open and runs sql as a non-query.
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
        /// Cached default database name; null signals that it is not resolved yet or the last
        /// attempt threw.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;
        /// <summary>
        /// Returns the cache if present; otherwise it queries DATABASE(), builds the name from the
        /// first column and caches it.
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
                // A missing row or NULL value leaves an empty but cached name, so the query is not
                // run again.
                if (dr.Read() && dr.FieldCount > 0 && !dr.IsDBNull(0))
                {
                    fDefaultDatabaseName.AddName(dr.GetString(0), false);
                }
            }
            catch
            {
                // An exception resets the cache to null, so the next call queries again.
                fDefaultDatabaseName = null;
            }
            finally
            {
                // The finally block closes the reader even when an exception was raised mid-read.
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Loads tables, then views, into one container, each through its own fetcher so the table
        /// type filters stay out of the view pass.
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
            fetcher.TableType = new string[]{"BASE TABLE"};
            // TABLE_TYPE values BASE TABLE and SYSTEM TABLE are mapped to ordinary and system
            // tables respectively.
            fetcher.SystemTableType = new string[]{"SYSTEM TABLE"};
            fetcher.Datatable = dt;
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

            dt = this.Connection.GetSchema("VIEWS", null);
            fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            fetcher.SchemaFieldName = "TABLE_SCHEMA";
            fetcher.NameFieldName = "TABLE_NAME";
            fetcher.Datatable = dt;
            // Views carry no type filter; their rows are given MetadataView as the default object
            // class.
            fetcher.DefaultObjectClass = typeof(MetadataView);
            fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Builds relations from the ForeignKeys schema collection by naming its columns on a
        /// relations fetcher.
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
            // Schema support on the syntax provider decides whether the schema columns map to
            // schema fields or to database fields.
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

        public override void CreateAndBindInternalConnectionObj()
        {
			base.CreateAndBindInternalConnectionObj();

            // The internal connection is created through the PostgreSQL connector with no
            // connection string, then assigned via Connection and registered.
            var connector = StiPostgreSqlConnector.Get(null);
            this.Connection = connector.CreateConnection();
            AddInternalConnectionObject(this.Connection);
        }
        /// <summary>
        /// Forwards to the connection constructor with null.
        /// </summary>
        public StiUniDirectMetadataProvider() : this(null)
        {
        }

		public StiUniDirectMetadataProvider(System.Data.IDbConnection connection) : base(connection)
		{
		}

        /// <summary>
        /// Runs once before first use of the type to register it with MetadataProviderList.
        /// </summary>
        static StiUniDirectMetadataProvider()
        {
            global::Stimulsoft.Database.Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiUniDirectMetadataProvider));
        }

    }

}
