/*
 * Connects the query builder's metadata layer to a VistaDB database through a DbConnection held in
 * internalConnection, with the same connect, disconnect and on-demand SQL pattern as the other
 * providers. When SQL can be run, tables and views come from all_tables and all_views queries, and
 * relations are built by hand from all_constraints and all_cons_columns; otherwise the base class
 * loads them. Relation building reads constraints into a ConstraintsList, attaches their columns
 * in position order, and then pairs each referencing constraint with the constraint it names to
 * add parent-to-child relations. ViewQuery returns an empty DataSet when the parameter dialog is
 * cancelled.
 */
using System;
using System.Data;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using Stimulsoft.Base.Services;
using System.Windows.Forms;
using System.Data.Common;
using System.Collections;

namespace Stimulsoft.Database
{
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]	
	public class VistaDBMetadataProvider : BaseMetadataProvider
	{
        #region Properties.Service
        /// <summary>
        /// Fixed identifier text for this provider in the service list.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "VistaDB Metadata Provider";
            }
        }
        #endregion

        #region Properties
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

        /// <summary>
        /// Open is tested as a flag bit, so combined states such as Open with Executing still count
        /// as connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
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
        #endregion

		#region Methods
        /// <summary>
        /// Builds the query grid. Parameters go on a command that the adapter then selects with.
        /// Fill errors are shown and swallowed, and the DataSet is returned either way.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector is taken from the passed connection's string rather than the stored
            // Connection.
            StiVistaDbConnector connector = StiVistaDbConnector.Get(connection.ConnectionString);

            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;

                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int indexParam = 0; indexParam < queryBuilder.Parameters.Count; indexParam++)
                    {
                        DbParameter parameter = connector.CreateParameter(queryBuilder.Parameters[indexParam].FullName, (int)queryBuilder.Parameters[indexParam].DataType, 0);
                        command.Parameters.Add(parameter);
                    }

                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        // Cancelling the parameter dialog ends the call with a new, empty DataSet,
                        // so no query runs and the grid is left as it was.
                        if (form.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }

                using (DbDataAdapter adapter = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    adapter.SelectCommand = command;
                    DataSet dataSet = new DataSet();

                    try
                    {
                        // The filled table is named "QueryResult", the name the grid binding reads
                        // back.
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

        /// <summary>
        /// The base step runs first, then the null check, so StiDataMonitor and Open never get a
        /// null connection.
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

		protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            // The monitor is notified before the close, matching the order used when connecting.
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
		}

		protected override void CheckConnectionSet()
		{
			if (this.Connection == null)
				throw new Exception(String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
		}

		/// <summary>
		/// Connects if needed and returns an open reader the caller must dispose; schemaOnly yields
		/// columns without rows.
		/// </summary>
		protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
		{
			if (!IsConnected)
				this.Connect();

			using (DbCommand command = this.Connection.CreateCommand())
			{
				command.CommandText = sql;
                // Each command is registered with StiDataMonitor before it runs, here and in
                // ExecSQLInternal.
                StiDataMonitor.Create(command, CommandBehavior.Default);
                if (schemaOnly)
                {
                    return command.ExecuteReader(CommandBehavior.SchemaOnly);
                }
                return command.ExecuteReader();
            }
		}

		protected override void ExecSQLInternal(string sql)
		{
			if (!IsConnected)
				Connect();

			using (DbCommand command = this.Connection.CreateCommand())
			{
				command.CommandText = sql;
                StiDataMonitor.Create(command, CommandBehavior.Default);
                command.ExecuteNonQuery();
            }
		}

        public override void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            // The query-based path is used only when SQL can be executed and no database qualifier
            // was given; any other case falls to the base loader.
            if (IsCanExecSQL && Helpers.IsQualifiedNameEmpty(ADatabase))
            {
                // First pass loads tables; every object it creates gets the MetadataTable class by
                // default.
                MetadataObjectFetcherFromQuery fetcher = new MetadataObjectFetcherFromQuery(ASyntaxProvider, this);
                // The WHERE clause consists solely of the filter macro from Helpers; the fetcher
                // receives this text as the full query.
                fetcher.Query = "select TABLE_NAME, Owner from all_tables where " + Helpers.strTableFilterMacro;
                fetcher.SchemaFieldName = "OWNER";
                fetcher.NameFieldName = "TABLE_NAME";
                fetcher.DefaultObjectClass = typeof(MetadataTable);
                // These schema names are handed to the fetcher as system schemas; the same ten
                // names are repeated for the view pass below.
                fetcher.SystemSchemaNames.AddIdentifier("SYS");
                fetcher.SystemSchemaNames.AddIdentifier("SYSTEM");
                fetcher.SystemSchemaNames.AddIdentifier("OUTLN");
                fetcher.SystemSchemaNames.AddIdentifier("WMSYS");
                fetcher.SystemSchemaNames.AddIdentifier("CTXSYS");
                fetcher.SystemSchemaNames.AddIdentifier("ORDSYS");
                fetcher.SystemSchemaNames.AddIdentifier("XDB");
                fetcher.SystemSchemaNames.AddIdentifier("MDSYS");
                fetcher.SystemSchemaNames.AddIdentifier("TSMSYS");
                fetcher.SystemSchemaNames.AddIdentifier("LBACSYS");
                fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
                // A new fetcher is built for views, so the view pass does not inherit the table
                // query, field names, object class or schema list.
                fetcher = new MetadataObjectFetcherFromQuery(ASyntaxProvider, this);
                fetcher.Query = "select VIEW_NAME, Owner from all_views where " + Helpers.strViewFilterMacro;
                fetcher.SchemaFieldName = "OWNER";
                fetcher.NameFieldName = "VIEW_NAME";
                fetcher.DefaultObjectClass = typeof(MetadataView);
                fetcher.SystemSchemaNames.AddIdentifier("SYS");
                fetcher.SystemSchemaNames.AddIdentifier("SYSTEM");
                fetcher.SystemSchemaNames.AddIdentifier("OUTLN");
                fetcher.SystemSchemaNames.AddIdentifier("WMSYS");
                fetcher.SystemSchemaNames.AddIdentifier("CTXSYS");
                fetcher.SystemSchemaNames.AddIdentifier("ORDSYS");
                fetcher.SystemSchemaNames.AddIdentifier("XDB");
                fetcher.SystemSchemaNames.AddIdentifier("MDSYS");
                fetcher.SystemSchemaNames.AddIdentifier("TSMSYS");
                fetcher.SystemSchemaNames.AddIdentifier("LBACSYS");
                fetcher.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
            }
            else
                base.LoadMetadataObjects(ASyntaxProvider, AMetadataFilter, AMetadataContainer, ADatabase);
        }

        public override void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
            // Without SQL execution the base implementation builds the relations instead.
            if (IsCanExecSQL)
            {
                // Holds every R, P and U constraint read below; the column pass and the pairing
                // loop both look constraints up in it by owner and name.
                ConstraintsList constraints = new ConstraintsList();
                Constraint constraint;

                string strQuery = "select owner, constraint_name, constraint_type, r_owner, r_constraint_name from all_constraints where (constraint_type in ('R','P','U'))";
                // The reader is disposed before it is reassigned below.
                IDataReader dataReader = ExecSQL(strQuery, false);
                // Ordinals are resolved once, before the loop, so each row reads its columns by
                // index.
                int indexOwner = dataReader.GetOrdinal("Owner");
                int indexConstraintName = dataReader.GetOrdinal("constraint_name");
                int indexConstraintType = dataReader.GetOrdinal("constraint_type");
                int indexROwner = dataReader.GetOrdinal("r_owner");
                int indexRConstraintName = dataReader.GetOrdinal("r_constraint_name");
                while (dataReader.Read())
                {
                    string temp = dataReader.GetString(indexConstraintType);
                    // Keeps only the R, P and U types, the same set the query's WHERE clause asks
                    // for.
                    if (temp == "R" || temp == "P" || temp == "U")
                    {
                        constraint = new Constraint();
                        constraints.Add(constraint);
                        constraint.Owner = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexOwner), true);
                        constraint.Name = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexConstraintName), true);
                        constraint.ConstraintType = temp;
                        // A null referenced owner or name is stored as an empty identifier, which
                        // the pairing loop treats as "no referenced constraint".
                        constraint.ROwner = new AstTokenIdentifier(ASyntaxProvider, dataReader.IsDBNull(indexROwner) ? "" : dataReader.GetString(indexROwner), true);
                        constraint.RName = new AstTokenIdentifier(ASyntaxProvider, dataReader.IsDBNull(indexRConstraintName) ? "" : dataReader.GetString(indexRConstraintName), true);
                    }
                }

                // Ordering by position keeps each constraint's columns in key order, so column i
                // of a foreign key lines up with column i of the key it references.
                strQuery = "select owner, constraint_name, table_name, column_name from all_cons_columns order by owner, constraint_name, table_name, position";
                dataReader.Dispose();
                dataReader = ExecSQL(strQuery, false);

                // The second query has different columns, so the ordinals are looked up again for
                // the new reader.
                indexOwner = dataReader.GetOrdinal("owner");
                indexConstraintName = dataReader.GetOrdinal("constraint_name");
                int indexTableName = dataReader.GetOrdinal("table_name");
                int indexColName = dataReader.GetOrdinal("column_name");

                while (dataReader.Read())
                {
                    AstTokenIdentifier owner = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexOwner), true);
                    AstTokenIdentifier name = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexConstraintName), true);
                    // Linear search through all collected constraints; column rows whose
                    // constraint was not collected come back null and are skipped.
                    constraint = constraints.FindConstraint(owner, name);
                    if (constraint != null)
                    {
                        ConstraintColumn cc = new ConstraintColumn();
                        constraint.Columns.Add(cc);
                        cc.Owner = owner;
                        cc.Name = name;
                        cc.TableName = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexTableName), true);
                        cc.ColName = new AstTokenIdentifier(ASyntaxProvider, dataReader.GetString(indexColName), true);
                    }
                }
                dataReader.Dispose();

                // The loop variable primaryKeyConstraint holds each collected constraint; only R
                // rows with a non-empty referenced owner and name go further.
                for (int temp = 0; temp < constraints.Count; temp++)
                {
                    Constraint primaryKeyConstraint = (Constraint)constraints[temp];
                    if (primaryKeyConstraint.ConstraintType == "R" && primaryKeyConstraint.ROwner != null && primaryKeyConstraint.ROwner.Token != "" &&
                        primaryKeyConstraint.RName != null && primaryKeyConstraint.RName.Token != "")
                    {
                        // Finds the constraint that the R row references, by its referenced owner
                        // and name.
                        Constraint primaryKeyQuery = constraints.FindConstraint(primaryKeyConstraint.ROwner, primaryKeyConstraint.RName);
                        // Both sides must have the same non-zero number of columns, so the index
                        // loop below stays in range; for example, a two-column foreign key pairs
                        // only with a two-column referenced key.
                        if (primaryKeyQuery != null && primaryKeyConstraint.Columns.Count > 0 && primaryKeyConstraint.Columns.Count == primaryKeyQuery.Columns.Count)
                        {
                            // Looks up the parent by the first key column's table and owner.
                            // FindObjectByName may return null if that table was filtered out, and
                            // the key is then skipped.
                            MetadataObject parent = AMetadataContainer.FindObjectByName(((ConstraintColumn)primaryKeyQuery.Columns[0]).TableName, ((ConstraintColumn)primaryKeyQuery.Columns[0]).Owner, (SQLQualifiedName)null);
                            if (parent == null)
                                continue;
                            // The relation is added to the parent, the table of the referenced
                            // key, and the child is the table of the R constraint's first column.
                            MetadataRelation relation = parent.Relations.Add();
                            relation.ChildName = ((ConstraintColumn)primaryKeyConstraint.Columns[0]).TableName;
                            relation.ChildSchema = ((ConstraintColumn)primaryKeyConstraint.Columns[0]).Owner;

                            // Pairs key and child columns by position; with referenced columns (A,
                            // B) and child columns (X, Y), A maps to X and B maps to Y.
                            for (int index = 0; index < primaryKeyQuery.Columns.Count; index++)
                            {
                                relation.KeyFields.AddField(((ConstraintColumn)primaryKeyQuery.Columns[index]).ColName);
                                relation.ChildFields.AddField(((ConstraintColumn)primaryKeyConstraint.Columns[index]).ColName);
                            }
                            // Searches for a relation with the same key fields, child schema,
                            // child name and child fields.
                            int indexRelationNew = relation.Relations.FindRelation(relation.KeyFields, relation.ChildSchema, relation.ChildName, relation.ChildFields, null);
                            // When the index found is below the last position, an equal relation
                            // already existed before this one was appended, so the new one is
                            // removed; for example, with three entries and a match at index 0, the
                            // entry just added is dropped.
                            if (indexRelationNew < relation.Relations.Count - 1)
                                relation.Relations.Remove(relation);
                        }
                    }
                }
            }
            else
                base.LoadMetadataRelations(ASyntaxProvider, AMetadataFilter, AMetadataContainer, ADatabase);
        }

        /// <summary>
        /// Creates an unconfigured connection from the default VistaDB connector, stores it through
        /// the Connection setter and registers it with the base class.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            var vistaDBConnector = StiVistaDbConnector.Get();
            Connection = (DbConnection)vistaDBConnector.CreateConnection();

            this.AddInternalConnectionObject(this.Connection);
        }
		#endregion

        #region Constructors
        /// <summary>
        /// A null connection leaves the provider waiting for Connection to be set or created.
        /// </summary>
        public VistaDBMetadataProvider() :
            this((IDbConnection)null)
        {
        }

        public VistaDBMetadataProvider(IDbConnection connection) :
            base(connection)
        {
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Adds the type to the provider list once, before the class is first used.
        /// </summary>
        static VistaDBMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(VistaDBMetadataProvider));
        }
        #endregion

        #region classes
        /// <summary>
        /// One row of the constraints query: owner, name and type, plus the referenced owner and
        /// name for R rows, with the columns attached by the second query.
        /// </summary>
        internal class Constraint
        {
            public AstTokenIdentifier Owner;
            public AstTokenIdentifier Name;
            public string ConstraintType;
            public AstTokenIdentifier ROwner;
            public AstTokenIdentifier RName;
            /// <summary>
            /// The column list is created with the constraint and is never replaced, so callers can
            /// add to it at once.
            /// </summary>
            public ConstraintsColumnsList Columns { get { return fColumns; } }
            ConstraintsColumnsList fColumns = new ConstraintsColumnsList();
        }

        /// <summary>
        /// An untyped ArrayList of Constraint objects; entries are cast back to Constraint when
        /// read.
        /// </summary>
        internal class ConstraintsList : System.Collections.ArrayList
        {
            public Constraint FindConstraint(AstTokenIdentifier AOwner, AstTokenIdentifier AName)
            {
                for (int i = 0; i < Count; i++)
                {
                    Constraint cons = (Constraint)this[i];
                    // Names and owners are compared through the syntax provider's identifier rules
                    // rather than plain string equality, and the first match in list order wins.
                    if (AName.SyntaxProvider.IsIdentifiersEqual(cons.Name, AName) && AName.SyntaxProvider.IsIdentifiersEqual(cons.Owner, AOwner))
                        return cons;
                }
                return null;
            }
        }

        /// <summary>
        /// One row of the column query, linking a constraint's owner and name to a table and
        /// column.
        /// </summary>
        internal class ConstraintColumn
        {
            public AstTokenIdentifier Owner;
            public AstTokenIdentifier Name;
            public AstTokenIdentifier TableName;
            public AstTokenIdentifier ColName;
        }

        /// <summary>
        /// An untyped ArrayList of ConstraintColumn objects, cast back to ConstraintColumn when
        /// read.
        /// </summary>
        internal class ConstraintsColumnsList : System.Collections.ArrayList
        {
        }
        #endregion
    }
}
