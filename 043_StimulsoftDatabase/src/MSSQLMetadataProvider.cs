/*
 * Supplies SQL Server metadata for a query builder: table and view lists, table-valued functions,
 * foreign-key relations, database names and default schemas, all over a SqlConnection held in the
 * base class's internal connection slot. Most lookups run SQL through ExecSQL and hand the results
 * to fetcher objects, which read named columns into a MetadataContainer. When IsCanExecSQL is
 * false, the base implementations are used instead. The server's major version selects the
 * function query, and the default database name is queried once and cached in a field. ViewQuery
 * can also prompt for parameter values and run a query into a DataSet for display in a grid.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Represents a metadata provider for MS SQL Server database.
	/// </summary>
	public class MSSQLMetadataProvider : BaseMetadataProvider 
	{
		#region Methods.Override
		/// <summary>
		/// Runs the builder's SQL with a timeout taken from the dictionary options and returns the
		/// result as a table named QueryResult.
		/// </summary>
		public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
		{
            using (var command = connection.CreateCommand() as SqlCommand)
            {
                command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                command.CommandText = queryBuilder.SQL;

                if (queryBuilder.Parameters.Count > 0)
                {
                    #region Determine Actual Parameter Data Types
                    // One SqlParameter is added per builder parameter, carrying only its name and
                    // type. The dialog below receives the command, presumably to fill in the
                    // values before execution.
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        var param = new SqlParameter();
                        param.ParameterName = queryBuilder.Parameters[i].FullName;
                        param.DbType = queryBuilder.Parameters[i].DataType;
                        command.Parameters.Add(param);
                    }
                    using (var queryParamsForm = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        // Cancelling returns an empty DataSet without running the query.
                        if (queryParamsForm.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                    #endregion
                }

                using (var adapter = new SqlDataAdapter(command))
                {
                    var dataSet = new DataSet();

                    try
                    {
                        Base.StiDataMonitor.Create(adapter);
                        // Fill opens and closes the connection itself when it is not already open,
                        // so ViewQuery does not depend on Connect.
                        adapter.Fill(dataSet, "QueryResult");
                        if (dataGridView != null) dataGridView.DataSource = dataSet.Tables["QueryResult"];
                    }
                    catch (Exception e)
                    {
                        // Errors are shown to the user with the last open form as owner rather
                        // than rethrown. The DataSet returned after a failure may be empty.
                        Base.StiExceptionProvider.Show(e, false, Application.OpenForms.Cast<Form>().LastOrDefault<Form>());
                    }

                    return dataSet;
                }
            }
        }

		/// <summary>
		/// The monitor is told about the open before Connection.Open, so it records the attempt
		/// even when opening throws.
		/// </summary>
		protected override void DoConnect()
		{
            base.DoConnect();

            CheckConnectionSet();

            try
			{
                Base.StiDataMonitor.Open(Connection);
                Connection.Open();
			}
			catch 
			{
				throw;
			}
		}

		protected override void DoDisconnect()
		{
            base.DoDisconnect();

            CheckConnectionSet();

            Base.StiDataMonitor.Close(Connection);
            Connection.Close();
		}

		#endregion
		#region Methods
		protected override void CheckConnectionSet()
		{
            // Also fires when the base holds a connection that is not a SqlConnection, because the
            // Connection getter casts with as.
            if (Connection == null) throw new Exception("No connection");
		}

		/// <summary>
		/// Connects on demand and applies the dictionary timeout option. The returned reader is
		/// left open for the caller to close.
		/// </summary>
		protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
		{
			if (!IsConnected) Connect();
			SqlCommand command = Connection.CreateCommand();
			command.CommandText = sql;
            command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
			SqlDataReader reader; 
			if (schemaOnly)
			{
                Base.StiDataMonitor.Create(command, CommandBehavior.SchemaOnly);
				reader = command.ExecuteReader(CommandBehavior.SchemaOnly);
			}
			else
			{
                Base.StiDataMonitor.Create(command, CommandBehavior.Default);
				reader = command.ExecuteReader();
			}
			return reader;
		}

		protected override void ExecSQLInternal(string ASQL)
		{
			if (!IsConnected) Connect();
			SqlCommand command = Connection.CreateCommand();
			command.CommandText = ASQL;
            command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
            Base.StiDataMonitor.Create(command, CommandBehavior.Default);
            command.ExecuteNonQuery();
		}

        /// <summary>
        /// Reads the "Databases" schema collection and loads the database_name column. Any failure,
        /// including a failed connect, is swallowed and leaves databaseList as it was.
        /// </summary>
        public override void GetDatabaseList(BaseSyntaxProvider syntaxProvider, SQLQualifiedNameList databaseList)
		{
			if (!IsConnected) Connect();
			try
			{
				DataTable databaseNames = Connection.GetSchema("Databases");
				
				MetadataDatabasesFetcherFromDatatable databaseNamesFetcher;

				databaseNamesFetcher = new MetadataDatabasesFetcherFromDatatable();
				databaseNamesFetcher.Datatable = databaseNames;
				databaseNamesFetcher.NameFieldName = "database_name";

				databaseNamesFetcher.LoadDatabases(syntaxProvider, this, databaseList);
			}
			catch
			{
			}
		}

        /// <summary>
        /// Tables and views come from sp_tables, and table-valued functions come from a catalog
        /// query that depends on the server version. The sys and information_schema schemas are
        /// marked as system schemas.
        /// </summary>
        public override void LoadMetadataObjects(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, MetadataContainer metadataContainer, SQLQualifiedName database)
		{
			MetadataObjectFetcherFromQuery metadataObjectFetcher;
            string databasePrefix = "";
            if (IsCanExecSQL)
			{
				SQLQualifiedName defaultDatabaseName = GetDefaultDatabaseName(syntaxProvider);
                // A prefix is used only when a database is given, the default database name is
                // known, and the two differ. For example, database Sales with default master gives
                // "exec Sales.dbo.sp_tables". When they match, the plain call runs in the current
                // database.
                if (!Helpers.IsQualifiedNameEmpty(database) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) && !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabaseName))
                {
                    databasePrefix = database.QualifiedName + ".";
                }
                
                metadataObjectFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                metadataObjectFetcher.Query = "exec " + databasePrefix + "dbo.sp_tables";
				metadataObjectFetcher.SchemaFieldName = "TABLE_OWNER";
				metadataObjectFetcher.NameFieldName = "TABLE_NAME";
				metadataObjectFetcher.TypeFieldName = "TABLE_TYPE";
				metadataObjectFetcher.TableType = new string[1]{"TABLE"};
				metadataObjectFetcher.SystemTableType = new string[1]{"SYSTEM TABLE"};
				metadataObjectFetcher.ViewType = new string[1]{"VIEW"};
				metadataObjectFetcher.SystemViewType = "SYSTEM VIEW";

				metadataObjectFetcher.SystemSchemaNames.AddIdentifier("sys");
				metadataObjectFetcher.SystemSchemaNames.AddIdentifier("information_schema");

				metadataObjectFetcher.LoadMetadata(metadataFilter, metadataContainer, database);

                string metadataQuery;
				// The MSSQL7 result, or any other unmatched version, leaves the query empty, so
				// the function-loading step below is skipped.
				switch (GetServerVersion())
				{
					case MSSQLServerVersion.MSSQL2000 :
                        // Reads SQL Server 2000 catalog tables and keeps inline and table-valued
                        // functions that are neither shipped with the server nor system tables.
                        metadataQuery = "SELECT sudf.name AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n                            CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1)or(1=OBJECTPROPERTY(udf.id, N'IsSystemTable')) THEN N'SYSTEM PROCEDURE' ELSE N'PROCEDURE' END as PROCEDURE_TYPE\r\n                            FROM dbo.sysobjects AS udf INNER JOIN sysusers AS sudf ON sudf.uid = udf.uid\r\n                            WHERE (udf.xtype in ( 'TF', 'FN', 'IF') and udf.name not like N'#%%')and\r\n                            (((case when 1 = OBJECTPROPERTY(udf.id, N'IsScalarFunction') then 1 when 1 = OBJECTPROPERTY(udf.id, N'IsInlineFunction') then 3 when 1 = OBJECTPROPERTY(udf.id, N'IsTableFunction') then 2 else 0 end) in (3,2))and\r\n                            CAST(CASE WHEN (OBJECTPROPERTY(udf.id, N'IsMSShipped')=1) THEN 1 WHEN 1 = OBJECTPROPERTY(udf.id, N'IsSystemTable') THEN 1 ELSE 0 END AS bit)=0)\r\n                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
					case MSSQLServerVersion.MSSQL2005 :
                        // Reads sys.all_objects and keeps the function types filtered in the WHERE
                        // clause. Server-shipped objects are labelled SYSTEM PROCEDURE so the
                        // fetcher can separate them.
                        metadataQuery = "SELECT SCHEMA_NAME(udf.schema_id) AS PROCEDURE_SCHEMA, udf.name AS PROCEDURE_NAME,\r\n                            CASE udf.is_ms_shipped WHEN 0 THEN N'PROCEDURE' WHEN 1 THEN N'SYSTEM PROCEDURE' END AS PROCEDURE_TYPE\r\n                            FROM sys.all_objects AS udf\r\n                            WHERE (udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and\r\n                            (('IF' = udf.type)or('TF' = udf.type)or('FT' = udf.type))\r\n                            ORDER BY PROCEDURE_SCHEMA,PROCEDURE_NAME";
                        break;
                    default:
                        metadataQuery = string.Empty;
                        break;						
				}
                if (metadataQuery.Length > 0)
                {
                    metadataObjectFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this);
                    metadataObjectFetcher.Query = metadataQuery;
                    metadataObjectFetcher.SchemaFieldName = "PROCEDURE_SCHEMA";
                    metadataObjectFetcher.NameFieldName = "PROCEDURE_NAME";
                    metadataObjectFetcher.TypeFieldName = "PROCEDURE_TYPE";
                    metadataObjectFetcher.ProcedureType = "PROCEDURE";
                    metadataObjectFetcher.SystemProcedureType = "SYSTEM PROCEDURE";
                    metadataObjectFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
                }
            }
			else
			{
				base.LoadMetadataObjects (syntaxProvider, metadataFilter, metadataContainer, database);
			}
		}

		/// <summary>
		/// Pairs each foreign-key column with the referenced key column at the same ordinal
		/// position. Each key column appears as its own row, grouped by table and ordered by
		/// position. {0} receives the database prefix, which is empty or a name ending in a dot.
		/// </summary>
		internal static string SelectRelationsFieldsSQL =
            "select pf.TABLE_CATALOG as PK_TABLE_DATABASE,\r\n" +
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

		/// <summary>
		/// Applies the same cross-database prefix rule as LoadMetadataObjects to the
		/// INFORMATION_SCHEMA views.
		/// </summary>
		public override void LoadMetadataRelations(BaseSyntaxProvider syntaxProvider, MetadataFilter metadataFilter, MetadataContainer metadataContainer, SQLQualifiedName database)
		{
            string databasePrefix = "";
			if (IsCanExecSQL)
			{
				SQLQualifiedName defaultDatabaseName = GetDefaultDatabaseName(syntaxProvider);

				if (!Helpers.IsQualifiedNameEmpty(database) && !Helpers.IsQualifiedNameEmpty(defaultDatabaseName) && !syntaxProvider.IsQualifiedNamesEqual(database, defaultDatabaseName))
				{
					databasePrefix = database.QualifiedName + ".";
				}

				MetadataRelationsFetcherFromQuery metadataRelationsFetcher;

				metadataRelationsFetcher = new MetadataRelationsFetcherFromQuery(syntaxProvider, this);
                // For example, the prefix "Sales." produces
                // Sales.INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS and so on. An empty prefix
                // leaves the views unqualified.
                metadataRelationsFetcher.Query = string.Format(SelectRelationsFieldsSQL, databasePrefix);
				
				metadataRelationsFetcher.PkDatabaseFieldName = "PK_TABLE_DATABASE";
				metadataRelationsFetcher.PkSchemaFieldName = "PK_SCHEMA_NAME";
				metadataRelationsFetcher.PkNameFieldName = "PK_TABLE_NAME";
				metadataRelationsFetcher.PkFieldName = "PK_FIELD_NAME";

				metadataRelationsFetcher.FkDatabaseFieldName = "FK_TABLE_DATABASE";
				metadataRelationsFetcher.FkSchemaFieldName = "FK_SCHEMA_NAME";
				metadataRelationsFetcher.FkNameFieldName = "FK_TABLE_NAME";
				metadataRelationsFetcher.FkFieldName = "FK_FIELD_NAME";

				metadataRelationsFetcher.OrdinalFieldName = "Ordinal";

				metadataRelationsFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
			}
			else
			{
				base.LoadMetadataRelations (syntaxProvider, metadataFilter, metadataContainer, database);
			}
		}

		/// <summary>
		/// Cache for GetDefaultDatabaseName. It is reset to null on failure, so the next call
		/// queries again.
		/// </summary>
		private SQLQualifiedName fDefaultDatabaseName; 
		/// <summary>
		/// A successful query is cached for the life of the provider. If the query returns no row,
		/// an empty name is cached. If the query throws, null is returned and nothing is cached.
		/// </summary>
		public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider syntaxProvider)
		{
			IDataReader reader = null;
			if (fDefaultDatabaseName != null) 
			{
				return fDefaultDatabaseName;
			}
			fDefaultDatabaseName = new SQLQualifiedName(syntaxProvider);
			try
			{
				reader = ExecSQL("select DB_NAME(DB_ID())", false);
				if (reader.Read())
				{
					fDefaultDatabaseName.AddName(reader.GetString(0), false);
				}
			}
			catch 
			{					
				fDefaultDatabaseName = null;
			}
			finally
			{
				if ((reader!=null) && (!reader.IsClosed)) reader.Close();
			}
			return fDefaultDatabaseName;
		}

		/// <summary>
		/// Adds the current user name as a schema, then makes sure "dbo" is present. Query errors
		/// are ignored, so "dbo" is always added when missing. A user named dbo yields a single
		/// entry.
		/// </summary>
		public override void GetDefaultSchemaNames(BaseSyntaxProvider syntaxProvider, SQLIdentifiersCollection defaultSchemaNames)
		{
			try
			{
				IDataReader reader = ExecSQL("select user_name()", false);
				try
				{
					if (reader.Read()) defaultSchemaNames.AddIdentifier(reader.GetString(0));
				}
				finally
				{
					reader.Close();
				}
			}
			catch {}

			if (!defaultSchemaNames.ContainsSameIdStr("dbo")) defaultSchemaNames.AddIdentifier("dbo");
		}

        /// <summary>
        /// Dividing by 0x1000000 and masking with 0xff keeps the top byte as the major version. For
        /// example, 8 maps to MSSQL2000, 9 or anything higher maps to MSSQL2005, and values below 7
        /// map to MSSQL7. Errors, or a provider that cannot execute SQL, also give MSSQL7.
        /// </summary>
        protected MSSQLServerVersion GetServerVersion()
		{
			MSSQLServerVersion result;
			if (IsCanExecSQL)
			{
				try
				{
					IDataReader reader = ExecSQL("SELECT (@@microsoftversion / 0x1000000) & 0xff AS [VersionMajor]", false);
					try
					{
						reader.Read();
						switch(reader.GetInt32(0))
						{
							case 7 :
								result = MSSQLServerVersion.MSSQL7;
								break;
							case 8 :
								result = MSSQLServerVersion.MSSQL2000;
								break;
							case 9 :
								result = MSSQLServerVersion.MSSQL2005;
								break;
							default :
								if (reader.GetInt32(0) > 9) result = MSSQLServerVersion.MSSQL2005;
								else result = MSSQLServerVersion.MSSQL7;
								break;
						}
					}
					finally
					{
						reader.Close();
					}
				}
				catch
				{
					result = MSSQLServerVersion.MSSQL7;
				}
			}
			else
			{
				result = MSSQLServerVersion.MSSQL7;
			}
			return result;
		}

        public override void CreateAndBindInternalConnectionObj()
		{
			base.CreateAndBindInternalConnectionObj();
			// The new SqlConnection has no connection string, so it must be configured before
			// DoConnect can open it.
			Connection = new SqlConnection();
			AddInternalConnectionObject(Connection);
		}
        #endregion
        #region Properties

        #region ServiceName
        public override string ServiceName
        {
            get
            {
                return "MSSQL Metadata Provider";
            }
        }
        #endregion

        #region IsCanCreateInternalConnection
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Connection
        [System.ComponentModel.Browsable(true)]
        public SqlConnection Connection
        {
            get
            {
                return internalConnection as SqlConnection;
            }
            set
            {
                if (internalConnection != value) internalConnection = value;
            }
        }
        #endregion

        #region IsConnected
        public override bool IsConnected
        {
            get
            {
                // Only a non-null connection whose State has the Open flag counts as connected.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {
                base.IsConnected = value;
            }
        }
        #endregion
        #endregion

        #region Class constructors
        /// <summary>
        /// Registration runs once, before the type is first used.
        /// </summary>
        static MSSQLMetadataProvider()
        {			
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(MSSQLMetadataProvider));
        }

        /// <summary>
        /// The cast selects the IDbConnection constructor for the null argument.
        /// </summary>
        public MSSQLMetadataProvider()
            : this((IDbConnection)null)
        {
        }

        public MSSQLMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
        #endregion
    }
}
