/*
 * Shared base for metadata providers whose subclasses supply only GetConnector. That connector is
 * used both by ViewQuery and to create the internal connection. The connection is a DbConnection
 * stored in the base class, opened on demand by the SQL paths and reported to StiDataMonitor. When
 * IsCanExecSQL is true, tables, views and foreign keys are read with SQL over INFORMATION_SCHEMA.
 * Otherwise object loading falls back to the base implementation and relations are skipped.
 * ApplyCommandTimeout is a virtual hook used by ViewQuery and PrepareSQLDatasetInternal.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    public abstract class StiGenericSqlMetadataProvider : BaseMetadataProvider
    {
        #region Methods
        /// <summary>
        /// Returns the connector that every connection and command of a subclass is built from. It
        /// is called with a null string when the internal connection is created.
        /// </summary>
        protected abstract StiSqlDataConnector GetConnector(string connectionString);

        /// <summary>
        /// Gets or sets database connection.
        /// </summary>
        [Browsable(true)]
        public DbConnection Connection
        {
            get
            {
                // An as-cast, so a stored object that is not a DbConnection reads as null.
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

        /// <summary>
        /// Gets or sets a value indicating whether the connection to database is established.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // With no connection set, the provider reports not connected rather than throwing.
                if (Connection == null)
                {
                    return false;
                }

                // Tests the Open flag, so combined states such as Open|Fetching (9 & 1 = 1) count
                // as connected.
                return (Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            set
            {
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
                return true;
            }
        }

        /// <summary>
        /// Virtual hook so a subclass can change or skip how the query-builder timeout option is
        /// applied to commands.
        /// </summary>
        protected virtual void ApplyCommandTimeout(IDbCommand command)
        {
            command.CommandTimeout = Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
        }

        /// <summary>
        /// Loads tables and views with one query over INFORMATION_SCHEMA.TABLES and tells them
        /// apart by TABLE_TYPE.
        /// </summary>
        public override void LoadMetadataObjects(
            BaseSyntaxProvider syntaxProvider,
            MetadataFilter metadataFilter,
            MetadataContainer metadataContainer,
            SQLQualifiedName database)
        {
            // When SQL cannot be run, the base implementation loads the objects instead.
            if (!IsCanExecSQL)
            {
                base.LoadMetadataObjects(syntaxProvider, metadataFilter, metadataContainer, database);
                return;
            }

            bool supportSchemas = syntaxProvider.IsSupportSchemas();
            // Both BASE TABLE and TABLE count as tables, and VIEW and SYSTEM VIEW separate views
            // from system views.
            var schemaFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this)
            {
                Query = supportSchemas
                    ? "select TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE from INFORMATION_SCHEMA.TABLES"
                    : "select TABLE_NAME, TABLE_TYPE from INFORMATION_SCHEMA.TABLES",
                NameFieldName = "TABLE_NAME",
                TypeFieldName = "TABLE_TYPE",
                TableType = new[] { "BASE TABLE", "TABLE" },
                SystemTableType = new[] { "SYSTEM TABLE" },
                ViewType = new[] { "VIEW" },
                SystemViewType = "SYSTEM VIEW"
            };
            // The schema column is mapped only when it was selected, which matches the query
            // chosen above.
            if (supportSchemas)
                schemaFetcher.SchemaFieldName = "TABLE_SCHEMA";

            schemaFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
        }

        /// <summary>
        /// Reads foreign keys by pairing key columns of each referential constraint. When SQL
        /// cannot be run, nothing is loaded.
        /// </summary>
        public override void LoadMetadataRelations(
            BaseSyntaxProvider syntaxProvider,
            MetadataFilter metadataFilter,
            MetadataContainer metadataContainer,
            SQLQualifiedName database)
        {
            if (!IsCanExecSQL)
                return;

            bool supportSchemas = syntaxProvider.IsSupportSchemas();
            // Each constraint joins its own key columns (fk) to the columns of the unique
            // constraint it references (pk), matched by ORDINAL_POSITION. For example, a
            // two-column key gives two rows, ordinal 1 paired with 1 and ordinal 2 paired with 2.
            var relationsFetcher = new MetadataRelationsFetcherFromQuery(syntaxProvider, this)
            {
                Query = "select " +
                        (supportSchemas ? "pk.TABLE_SCHEMA as PK_SCHEMA_NAME, fk.TABLE_SCHEMA as FK_SCHEMA_NAME, " : "") +
                        "pk.TABLE_NAME as PK_TABLE_NAME, pk.COLUMN_NAME as PK_FIELD_NAME, " +
                        "fk.TABLE_NAME as FK_TABLE_NAME, fk.COLUMN_NAME as FK_FIELD_NAME, fk.ORDINAL_POSITION as Ordinal " +
                        "from INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc " +
                        "inner join INFORMATION_SCHEMA.KEY_COLUMN_USAGE fk on fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME " +
                        "inner join INFORMATION_SCHEMA.KEY_COLUMN_USAGE pk on pk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME " +
                        "and pk.ORDINAL_POSITION = fk.ORDINAL_POSITION",
                PkNameFieldName = "PK_TABLE_NAME",
                PkFieldName = "PK_FIELD_NAME",
                FkNameFieldName = "FK_TABLE_NAME",
                FkFieldName = "FK_FIELD_NAME",
                OrdinalFieldName = "Ordinal"
            };
            // Schema aliases are mapped only when the query selected them.
            if (supportSchemas)
            {
                relationsFetcher.PkSchemaFieldName = "PK_SCHEMA_NAME";
                relationsFetcher.FkSchemaFieldName = "FK_SCHEMA_NAME";
            }

            try
            {
                relationsFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
            }
            catch
            {
                // Some providers do not expose a complete INFORMATION_SCHEMA, which is acceptable.
            }
        }

        /// <summary>
        /// Runs the builder's SQL through a connector built from the passed connection's string and
        /// returns the filled DataSet, also binding it to the grid when one is given.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            StiSqlDataConnector connector = GetConnector(connection.ConnectionString);
            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                ApplyCommandTimeout(command);
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        // One DbParameter per builder parameter, named by FullName with DataType
                        // cast to int and size 0.
                        DbParameter param = connector.CreateParameter(queryBuilder.Parameters[i].FullName, (int)queryBuilder.Parameters[i].DataType, 0);
                        command.Parameters.Add(param);
                    }

                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        // Cancelling the parameter dialog returns an empty DataSet without running
                        // the query.
                        if (form.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }

                using (DbDataAdapter da = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // The adapter's select command is swapped for the parameterised command so the
                    // dialog's values are used.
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
                        // Errors are shown, not thrown, and the DataSet is returned in either
                        // case.
                        StiExceptionProvider.Show(e);
                    }
                    return ds;
                }
            }
        }

        protected override void DoConnect()
        {
            // The base step runs first, the missing-connection check second, and the monitor is
            // told before the connection opens.
            base.DoConnect();
            CheckConnectionSet();

            StiDataMonitor.Open(Connection);
            Connection.Open();
        }

        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();

            StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        /// <summary>
        /// Throws a localized error naming Connection when none is set.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }

        /// <summary>
        /// Connects on demand and returns an open reader that the caller must close. SchemaOnly
        /// gives column information without rows.
        /// </summary>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected)
                Connect();

            DbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            ApplyCommandTimeout(command);

            StiDataMonitor.Create(command);

            if (!schemaOnly)
                return command.ExecuteReader();

            return command.ExecuteReader(CommandBehavior.SchemaOnly);
        }

        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
                Connect();

            // Disposed at the end, since a non-query leaves nothing that needs the command
            // afterwards.
            using (DbCommand com = Connection.CreateCommand())
            {
                com.CommandText = sql;

                StiDataMonitor.Create(com);

                com.ExecuteNonQuery();
            }
        }

        #endregion

        #region IProviderInfo Members

        ///<inheritdoc/>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();

            // The subclass's connector is created with a null connection string, and its new
            // connection is bound through the Connection setter before being registered.
            this.Connection = GetConnector(null).CreateConnection();

            AddInternalConnectionObject(Connection);
        }

        #endregion

        /// <summary>
        /// Protected, so it is reached only through the constructors of subclasses.
        /// </summary>
        protected StiGenericSqlMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
