/*
 * Wraps a lazily resolved SQL data connector for one connection ident and connection string, and
 * uses it to create connections and commands, run table or stored-procedure queries, and take data
 * snapshots of server items. The connector is resolved on first use and then cached in a field.
 * Commands created here get the server's configured timeout. RunQuery opens its own connection,
 * fills a DataSet and wraps either the data or the exception message in a result object.
 * GetDataSnapshot chooses between RunQuery and a generated select statement depending on the kind
 * of item.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;
using System.Collections.Generic;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
	public class StiSqlConnectionHelper : StiDataSourceConnectionHelper
	{
		#region Properties
		public override StiConnectionIdent ConnectionIdent
		{
			get
			{
				return connectionIdent;
			}
		}

		public override string Name
		{
			get
			{
				return Connector.Name;
			}
		}

		/// <summary>
		/// Resolved on first access from the ident and connection string, then cached in the field.
		/// It throws when no connector recognizes the ident, so every method that goes through it
		/// can throw before doing any work.
		/// </summary>
		public StiSqlDataConnector Connector
		{
			get
			{
				if (connector == null)
				{
					connector = StiSqlDataConnector.Get(ConnectionIdent, ConnectionString);
				}

				if (connector == null)
					throw StiNotRecognizedException.Get(ConnectionIdent);

				return connector;
			}
		}
		#endregion

		#region Methods
		public virtual DbConnection CreateConnection()
		{
			return Connector.CreateConnection();
		}

		public virtual DbDataAdapter CreateAdapter(string query, DbConnection connection, CommandType commandType = CommandType.Text)
		{
			return Connector.CreateAdapter(query, connection, commandType);
		}

		public virtual DbCommand CreateCommand(string query, DbConnection connection, CommandType commandType = CommandType.Text)
		{
			var command = Connector.CreateCommand(query, connection, commandType);
			// Applies the configured server timeout to every command created through this helper.
			command.CommandTimeout = StiServerConfig.Data.ConnectionTimeOut;
			return command;
		}

		public virtual DbParameter CreateParameter(string parameterName, object value, int size = 0)
		{
			return Connector.CreateParameter(parameterName, value, size);
		}

		public virtual void DeriveParameters(DbCommand command)
		{
			Connector.DeriveParameters(command);
		}

		public override StiTestConnectionResult TestConnection()
		{
			return Connector.TestConnection();
		}

		public override StiDataSchema RetrieveSchema(string root)
		{
			var schema = Connector.RetrieveSchema(false);
			if (schema != null && schema.Relations != null)
			{
				// Relations are cleared and then nulled, so callers receive only tables and
				// columns and never relation data.
				schema.Relations.Clear();
				schema.Relations = null;
			}

			return schema;
		}

		protected virtual void FillParameters(DbCommand command, List<StiDataParameter> parameters)
		{
			// A null or empty list leaves the command's parameters unchanged.
			if (parameters != null && parameters.Count > 0)
			{
				parameters.ForEach(parameter =>
				{
					//remove param if exist parameter with the same name
					if (command.Parameters.IndexOf(parameter.Name) != -1)
						command.Parameters.RemoveAt(parameter.Name);
					
					// Each parameter is created with the connector's default size, and its name
					// and value are taken as they are.
					command.Parameters.Add(Connector.CreateParameter(parameter.Name, parameter.Value));
				});
			}
		}

		/// <summary>
		/// index and count are passed to GetDataTable for paging. queryResultType chooses between
		/// returning rows, returning a schema table, or only executing the query to surface errors.
		/// In that last case the DataSet returned on success is empty.
		/// </summary>
		public virtual StiRunQueryResult RunQuery(
			string queryString, 
			List<StiDataParameter> parameters, 
			int index, 
			int count,
			StiQueryType queryType, 
			StiQueryResultType queryResultType)
		{
			try
			{
				using (var connection = Connector.CreateConnection())
				{
					connection.Open();
		
					var resultDataSet = new DataSet();
					try
					{
						using (var cmd = Connector.CreateCommand(queryString, connection, CommandType.Text))
						{
							cmd.CommandTimeout = StiServerConfig.Data.ConnectionTimeOut;

							// Table queries run as plain text. Parameters are filled before
							// execution so that named placeholders in the query are bound.
							if (queryType == StiQueryType.Table)
							{
								FillParameters(cmd, parameters);

								if (queryResultType == StiQueryResultType.Data)
								{																		
									resultDataSet.Tables.Add(Connector.GetDataTable(cmd, index, count));
								}
								else if (queryResultType == StiQueryResultType.Schema)
								{
									resultDataSet.Tables.Add(Connector.GetSchemaTable(cmd, false));								
								}
								else if (queryResultType == StiQueryResultType.Error)
								{
									// This only executes the command so that a bad query throws;
									// the reader is never read, so the result holds no tables.
									cmd.ExecuteReader();
								}
							}
							else if (queryType == StiQueryType.StoredProcedure)
							{
								// Parameters are derived from the database before FillParameters
								// runs. Because FillParameters removes any same-named parameter
								// first, supplied values replace the derived ones.
								cmd.CommandType = CommandType.StoredProcedure;
								connector.DeriveParameters(cmd);

								FillParameters(cmd, parameters);

								if (queryResultType == StiQueryResultType.Data)
								{																		
									resultDataSet.Tables.Add(Connector.GetDataTable(cmd, index, count));
								}
								else if (queryResultType == StiQueryResultType.Schema)
								{								
									// The schema result for a procedure carries a second table
									// describing its parameters, but only when the procedure has
									// any.
									resultDataSet.Tables.Add(connector.GetSchemaTable(cmd, true));
									if (cmd.Parameters.Count > 0)
										resultDataSet.Tables.Add(Connector.GetParametersTable(cmd));
								}
								else
								{
									// This branch covers Error and any other result type.
									// SchemaOnly checks the call without returning rows.
									cmd.ExecuteReader(CommandBehavior.SchemaOnly);
								}
							}
						}
					}
					finally
					{
						// The connection is closed before the result is built, even when a command
						// throws.
						connection.Close();
					}

					return StiRunQueryResult.MakeFine(resultDataSet);
				}
			}
			catch (Exception e)
			{
				// Failures in opening, executing or filling, including a missing connector, are
				// reported as a failed result that holds only the message.
				return StiRunQueryResult.MakeWrong(e.Message);
			}
        }
        #endregion

#region Methods.Snapshots
        /// <summary>
        /// Checks run in order: a null item, then a blank connection string, then the item kind.
        /// For a data source item, a query takes precedence over tableName. If both are blank, the
        /// item falls through to the later checks and usually ends as not recognized.
        /// </summary>
        public override StiDataSnapshotResult GetDataSnapshot(StiItem item, string tableName = null, string query = null)
		{
			if (item == null)
				return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotSpecified("Item"));

			if (string.IsNullOrWhiteSpace(ConnectionString))
				return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotRecognized("Connection String"));

			try
			{
				if (item is StiDataSourceItem)
				{
					if (!string.IsNullOrWhiteSpace(query))
					{
						// int.MaxValue as the count fetches every row. The table is then read back
						// by the name "Data"; if no such table exists, the indexer gives null and
						// the snapshot holds null.
						var resultQuery = RunQuery(query, null, 0, int.MaxValue, StiQueryType.Table, StiQueryResultType.Data);
						if (!resultQuery.ResultSuccess)
						{
							return StiDataSnapshotResult.MakeWrong(resultQuery.ResultNotice);
						}

						return StiDataSnapshotResult.MakeFine(resultQuery.ResultDataSet?.Tables["Data"]);
					}
					
					if (!string.IsNullOrWhiteSpace(tableName))
					{
						using (var connection = Connector.CreateConnection())
						{
							try
							{
								connection.Open();
								// The table name goes through GetDatabaseSpecificName, so it is
								// quoted in the style of the current provider.
								using (var adapter = Connector.CreateAdapter(string.Format("select * from {0}", Connector.GetDatabaseSpecificName(tableName)), connection, CommandType.Text))
								{
									adapter.SelectCommand.CommandTimeout = StiServerConfig.Data.ConnectionTimeOut;

									var datatable = new DataTable(tableName);
									adapter.Fill(datatable);

									return StiDataSnapshotResult.MakeFine(datatable);
								}
							}
							finally
							{
								connection.Close();
							}
						}
					}
				}
				
				if (item is StiDataTableItem)
				{
					var table = (StiDataTableItem)item;
					
					using (var connection = Connector.CreateConnection())
					{
						try
						{
							connection.Open();

							// The column list comes from GetColumns, which gives "*" when the
							// table item lists no columns.
							using (var adapter = Connector.CreateAdapter(
								string.Format("select {0} from {1}", GetColumns(table), Connector.GetDatabaseSpecificName(table.NameInSource)), connection, CommandType.Text))
							{
								adapter.SelectCommand.CommandTimeout = StiServerConfig.Data.ConnectionTimeOut;

								var dataTable = new DataTable(table.NameInSource);
								adapter.Fill(dataTable);

								return StiDataSnapshotResult.MakeFine(dataTable);
							}
						}
						finally
						{
							connection.Close();
						}
					}				
				}

				if (item is StiDataQueryItem)
				{
					var query1 = (StiDataQueryItem)item;
					// The query item's own type and parameters are used, and the resulting table
					// is renamed to the item's name.
					var result = RunQuery(query1.Query, query1.Parameters, 0, int.MaxValue, query1.Type, StiQueryResultType.Data);
					if (!result.ResultSuccess)
					{
						return StiDataSnapshotResult.MakeWrong(result.ResultNotice);
					}

					var table = result.ResultDataSet?.Tables["Data"];
					if (table != null) table.TableName = item.Name;
					return StiDataSnapshotResult.MakeFine(table);
				}

				// Reached when the item matches none of the handled kinds, or when it is a data
				// source item with neither a query nor a table name.
				return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotRecognized(item.Ident.ToString()));
			}
			catch (Exception exception)
			{
				// Exceptions are logged to the connections log before being returned as a failed
				// result.
				StiLog.Connections.WriteError(exception);
				return StiDataSnapshotResult.MakeWrong(exception);
			}
		}

		/// <summary>
		/// Builds a comma-separated list of provider-quoted column names. For example, columns Id
		/// and Name give the two quoted names joined by ", ".
		/// </summary>
		private string GetColumns(StiDataElementItem table)
		{
			if (table.Columns != null && table.Columns.Count > 0)
			{
				var query = new StringBuilder();
				foreach (var column in table.Columns)
				{
					if (query.Length == 0)
						query = query.Append(Connector.GetDatabaseSpecificName(column.Name));
					else
						query = query.AppendFormat(", {0}", Connector.GetDatabaseSpecificName(column.Name));
				}

				return query.ToString();
			}
			else
			{
				return "*";
			}
		}
        #endregion

        #region Helpers
        private StiConnectionIdent connectionIdent;
		private StiSqlDataConnector connector;

		/// <summary>
		/// The constructor is protected, so instances are created through this factory or through
		/// subclasses.
		/// </summary>
		public static StiSqlConnectionHelper Get(StiConnectionIdent connectionIdent, string connectionString)
		{
			return new StiSqlConnectionHelper(connectionIdent, connectionString);
		}

		protected StiSqlConnectionHelper(StiConnectionIdent connectionIdent, string connectionString) :
			base(connectionString)
		{
			// The connection string is kept by the base class; only the ident is stored here, and
			// it is used later to resolve the connector.
			this.connectionIdent = connectionIdent;
        }
        #endregion
	}
}
