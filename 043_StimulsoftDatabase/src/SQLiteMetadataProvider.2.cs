/*
 * Connects the query builder's metadata layer to a SQLite connection. It opens and closes a
 * DbConnection, executes SQL, lists tables, views and foreign keys from GetSchema collections, and
 * previews query results in a grid. Every member except ViewQuery works on the single connection
 * stored in internalConnection through the Connection property, and the metadata and execute
 * methods call Connect first whenever the connection is not open. ViewQuery instead uses the
 * connection it is given and asks the user for parameter values before it fills a DataSet.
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
    public class SQLiteMetadataProvider : BaseMetadataProvider
    {

        #region Properties.Services.get
        public override string ServiceName
        {
            get
            {
                return "SQLite Metadata Provider";
            }
        }
        #endregion

        /// <summary>
        /// Wraps the base's internalConnection, which the base class also uses. The getter returns
        /// null if nothing is set or the object is not a DbConnection, and the setter ignores a
        /// repeat of the current object.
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
                // Only the Open flag is tested: State Open|Fetching (1|8 = 9) masked with Open
                // gives 1, so it counts as connected; Closed (0) or no connection at all gives
                // false.
                return this.Connection != null && (this.Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            // The value is only passed to the base; the getter never reads it back and uses the
            // live state instead.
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
        /// Executes the builder's SQL against the connection argument rather than Connection,
        /// returning a DataSet; problems during the fill are displayed, not thrown.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // Resolving the connector from the argument's connection string keeps command,
            // parameters and adapter consistent with that connection.
            var connector = StiSqLiteConnector.Get(connection.ConnectionString);
            using (DbCommand cmd = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                cmd.CommandTimeout = Stimulsoft.Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for(int index = 0; index < queryBuilder.Parameters.Count; index++)
                    {
                        // Parameters are created from FullName and DataType, with DataType cast to
                        // int, and size 0; the dialog then receives the command holding them.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[index].FullName, (int)queryBuilder.Parameters[index].DataType, 0);
                        cmd.Parameters.Add(param);
                    }

                    // This blocks until the dialog closes. When the user cancels, the query is not
                    // run and an empty DataSet is returned.
                    using (QueryParametersForm paramsForm = new QueryParametersForm(queryBuilder.Parameters, cmd))
                    {
                        if (paramsForm.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }
                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // The adapter's own select command is replaced by cmd so the dialog's
                    // parameter values and the timeout are used.
                    da.SelectCommand = cmd;
                    DataSet ds = new DataSet();
                    try
                    {
                        // The fill targets a table called QueryResult, and the grid is bound only
                        // if the fill succeeded.
                        connector.FillAdapter(da, ds, "QueryResult");
                        if(dataGridView != null)
                        {
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                        }
                    }
                    catch(Exception e)
                    {
                        // ds is still returned after the error is shown, holding whatever rows
                        // arrived before the failure.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }        
        }

        /// <summary>
        /// Runs the base step, then the connection check, then notifies the monitor and opens; a
        /// null Connection stops at the check with a localized message.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
			CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

        /// <summary>
        /// Notifies the monitor before closing, in the reverse pattern of DoConnect, and checks for
        /// a missing connection first.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
        }

		/// <summary>
		/// Throws the localized NoConnectionObject message, filled with the word Connection.
		/// </summary>
		protected override void CheckConnectionSet()
		{
			if (this.Connection == null)
			{
				throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
			}
		}

		/// <summary>
		/// Connects when needed and returns an open reader; schemaOnly asks for column metadata
		/// only. Closing the reader is left to the caller.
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
        /// Connects when needed and executes sql without returning results.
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
        /// Holds the resolved default database name; null stands for unresolved or for a failed
        /// last attempt.
        /// </summary>
        private SQLQualifiedName fDefaultDatabaseName;
        /// <summary>
        /// Answers from the cache when it is set; otherwise it creates a name, fills it from a
        /// DATABASE() query and caches the result.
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
                // With no row or a NULL value the name stays empty, yet it is cached, so the query
                // does not run again.
                if (dr.Read() && dr.FieldCount > 0 && !dr.IsDBNull(0))
                {
                    fDefaultDatabaseName.AddName(dr.GetString(0), false);
                }
            }
            catch
            {
                // On any exception the cache is reset and null is returned, so a later call
                // retries the query.
                fDefaultDatabaseName = null;
            }
            finally
            {
                // Closing happens in finally, so an exception from Read or GetString still
                // releases the reader.
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Makes two passes into the same container: TABLES with a type filter, then VIEWS. A new
        /// fetcher per pass keeps the table filters out of the view pass.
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
			// BASE TABLE rows are configured as normal tables and SYSTEM TABLE rows as system
			// tables.
			fetcher.TableType = new string[]{"BASE TABLE"};
			fetcher.SystemTableType = new string[]{"SYSTEM TABLE"};
			fetcher.Datatable = dt;
			fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

			dt = this.Connection.GetSchema("VIEWS", null);
			fetcher = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
			fetcher.SchemaFieldName = "TABLE_SCHEMA";
			fetcher.NameFieldName = "TABLE_NAME";
			fetcher.Datatable = dt;
			// For views no type column is given; MetadataView is named as the default object class
			// instead.
			fetcher.DefaultObjectClass = typeof(MetadataView);
			fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
		}

		/// <summary>
		/// Maps the ForeignKeys schema collection's columns onto a relations fetcher and loads the
		/// relations into the container.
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
			// Whether the schema columns fill the schema fields or the database fields depends on
			// the syntax provider's schema support; the other mappings do not change.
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
        /// After base setup, a connection is created from a connector that has no connection
        /// string, assigned through Connection and registered as internal.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
			base.CreateAndBindInternalConnectionObj();

            var connector = StiSqLiteConnector.Get(null);
            this.Connection = connector.CreateConnection();
            AddInternalConnectionObject(this.Connection);
        }
        /// <summary>
        /// Delegates to the connection constructor with null.
        /// </summary>
        public SQLiteMetadataProvider() : this(null)
        {
        }

		public SQLiteMetadataProvider(System.Data.IDbConnection connection) : base(connection)
		{
		}

        /// <summary>
        /// Runs once before the type's first use and registers the provider type with
        /// MetadataProviderList.
        /// </summary>
        static SQLiteMetadataProvider()
        {
            global::Stimulsoft.Database.Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(SQLiteMetadataProvider));
        }

    }

}
