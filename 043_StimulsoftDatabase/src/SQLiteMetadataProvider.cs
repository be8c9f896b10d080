/*
 * Gives the query builder SQLite tables, views and foreign keys, and runs its queries over a
 * DbConnection held by the base class. Every SQL path opens that connection on demand and reports
 * commands to StiDataMonitor. Connect and Disconnect throw through CheckConnectionSet when no
 * connection was set or created. Metadata comes from GetSchema collections mapped by column name
 * and carries no schema or database part. ViewQuery uses StiSqLiteConnector to build a
 * parameterised command, collects parameter values in a dialog and fills a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;

using DataRow = System.Data.DataRow;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Metadata provider for SQLite. The attributes tie it to the data adapter service type and a
    /// bitmap resource.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class SQLiteMetadataProvider : BaseMetadataProvider
    {
        #region Methods
        /// <summary>
        /// Fixed name that this provider service reports.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "SQLite Metadata Provider";
            }
        }

        /// <summary>
        /// Gets or sets database connection.
        /// </summary>
        [Browsable(true)]
        public DbConnection Connection
        {
            // The as-cast makes a stored object that is not a DbConnection read back as null.
            get
            {
                return internalConnection as DbConnection;
            }
            set
            {
                // Assigns only when the reference changes. A null value clears the connection.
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
                // Connected means a non-null connection whose State includes the Open flag. For
                // example, Open|Executing is 5, and 5 & 1 = 1 gives true.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {
                // Forwards to the base class only. The getter above derives its answer from
                // Connection.State instead.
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
                // Always true, because a connection can be created from StiSqLiteConnector with no
                // connection string.
                return true;
            }
        }

        /// <summary>
        /// Runs the builder's SQL on the passed connection, fills a DataSet table named QueryResult
        /// and binds it to the grid when one is given.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector comes from the passed connection's string, which may differ from this
            // provider's Connection.
            var connector = StiSqLiteConnector.Get(connection.ConnectionString);

            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                command.CommandTimeout = Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        // Creates one DbParameter per builder parameter: the name is FullName, the
                        // type is DataType cast to int, and the size is 0.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[i].FullName, (int)queryBuilder.Parameters[i].DataType, 0);
                        command.Parameters.Add(param);
                    }

                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        // Shown modally so the user can enter values into the command's
                        // parameters. The fill runs after the dialog closes, whatever its result.
                        form.ShowDialog();
                    }
                }

                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // The parameterised command replaces the adapter's own select command so the
                    // entered values are used.
                    da.SelectCommand = command;
                    DataSet ds = new DataSet();
                    try
                    {
                        connector.FillAdapter(da, ds, "QueryResult");
                        if (dataGridView != null)
                            dataGridView.DataSource = ds.Tables["QueryResult"];
                    }
                    catch (Exception e)
                    {
                        // A failed fill is reported through StiExceptionProvider, and the DataSet
                        // is still returned to the caller.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }
        }

        /// <summary>
        /// Base step, then the null-connection check, then the monitor notification, and only then
        /// Open.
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
            // The check comes after the base disconnect step, so that step has already run when a
            // missing connection throws.
            CheckConnectionSet();

            StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        /// <summary>
        /// Throws a localized error when no connection is set. It is called at the start of
        /// connecting and disconnecting.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }

        /// <summary>
        /// Connects on demand and returns the reader without closing it. The caller must close the
        /// reader.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected)
                Connect();

            DbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;

            StiDataMonitor.Create(command);

            // A plain reader returns rows, while SchemaOnly returns only column information.
            if (!schemaOnly)
                return command.ExecuteReader();

            return command.ExecuteReader(CommandBehavior.SchemaOnly);
        }

        /// <summary>
        /// Runs a non-query statement on a command that is disposed when the call ends.
        /// </summary>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
                Connect();

            using (DbCommand com = Connection.CreateCommand())
            {
                com.CommandText = sql;

                StiDataMonitor.Create(com);

                com.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Starts without a connection. It must be set or created before any SQL runs.
        /// </summary>
        public SQLiteMetadataProvider()
            : this(null)
        {
        }

        public SQLiteMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        #region IMetadataProvider Members

        /// <summary>
        /// Holds the resolved default database name. Null means it is not yet known or the last
        /// lookup failed.
        /// </summary>
        SQLQualifiedName fDefaultDatabaseName = null;
        /// <summary>
        /// Caches the name from the first successful lookup. A result without a row, or with NULL
        /// in the first column, still caches an empty SQLQualifiedName. An exception leaves the
        /// cache null, so this call returns null and a later call retries.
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
                // Closes the reader whether the lookup succeeded or threw.
                if (dataReader != null)
                    if (!dataReader.IsClosed)
                        dataReader.Close();
            }

            return fDefaultDatabaseName;
        }

        /// <summary>
        /// Loads tables, then views, from GetSchema collections. No schema column is mapped, so
        /// objects carry only their names.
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

            MOFFD.NameFieldName = "TABLE_NAME";
            MOFFD.TypeFieldName = "TABLE_TYPE";
            // Only rows whose TABLE_TYPE is table load as tables, and SYSTEM_TABLE rows load as
            // system tables.
            MOFFD.TableType = new string[] { "table" };
            MOFFD.SystemTableType = new string[] { "SYSTEM_TABLE" };

            MOFFD.Datatable = dataTable;
            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

            dataTable = Connection.GetSchema("VIEWS");
            // A separate fetcher reads the VIEWS collection and creates MetadataView objects by
            // default, since it has no type column.
            MOFFD = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
            MOFFD.NameFieldName = "TABLE_NAME";
            MOFFD.Datatable = dataTable;
            MOFFD.DefaultObjectClass = typeof(MetadataView);

            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);

        }

        /// <summary>
        /// Loads foreign keys from the ForeignKeys collection without schema, database or ordinal
        /// fields.
        /// </summary>
        public override void LoadMetadataRelations(
            BaseSyntaxProvider ASyntaxProvider,
            MetadataFilter AMetadataFilter,
            MetadataContainer AMetadataContainer,
            SQLQualifiedName ADatabase)
        {
            DataTable dataTable;
            MetadataRelationsFetcherFromDatatable MOFFD;

            if (!IsConnected)
                Connect();

            dataTable = Connection.GetSchema("ForeignKeys");

            MOFFD = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);

            // The table owning the key and its FKEY_FROM_COLUMN feed the Pk fields. The
            // FKEY_TO_TABLE and FKEY_TO_COLUMN pair feeds the Fk fields.
            MOFFD.PkNameFieldName = "TABLE_NAME";
            MOFFD.PkFieldName = "FKEY_FROM_COLUMN";
            MOFFD.FkNameFieldName = "FKEY_TO_TABLE";
            MOFFD.FkFieldName = "FKEY_TO_COLUMN";
            MOFFD.Datatable = dataTable;
            MOFFD.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
        }
        #endregion

        #region IProviderInfo Members

        ///<inheritdoc/>
        public override void CreateAndBindInternalConnectionObj()
        {
            // Creates a connection from a connector with a null connection string, binds it
            // through Connection and registers it with the base class.
            base.CreateAndBindInternalConnectionObj();

            var connector = StiSqLiteConnector.Get(null);
            this.Connection = connector.CreateConnection();

            AddInternalConnectionObject(Connection);
        }

        #endregion

        #region Static.Ctor
        /// <summary>
        /// Registers the type with the provider list the first time the type is used.
        /// </summary>
        static SQLiteMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(SQLiteMetadataProvider));
        }
        #endregion
    }
}
