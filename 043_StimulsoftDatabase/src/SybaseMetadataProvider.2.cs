/*
 * Connects the query builder's metadata layer to a Sybase database through a DbConnection held in
 * the base class's internalConnection field. DoConnect and DoDisconnect run the base step, check
 * that a connection object exists, notify StiDataMonitor and then open or close the connection.
 * The SQL helpers open the connection on demand before building a command on it. ViewQuery works
 * on the connection it is given rather than the stored one, and builds its command and adapter
 * through StiSybaseConnector. The static constructor adds the type to the metadata provider list
 * before the class is first used.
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
    /// <summary>
    /// Both attributes point the designer at the same embedded data adapter bitmap, for the service
    /// and for its category.
    /// </summary>
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]	
	public class SybaseMetadataProvider : BaseMetadataProvider
	{
        #region Properties.Service
        /// <summary>
        /// This fixed text identifies the provider, so changing it changes how the provider is
        /// named wherever the service name is shown or matched.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return "Sybase Metadata Provider";
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed view over the base class's internalConnection; the 'as' cast yields null when the
        /// stored object is not a DbConnection, and CheckConnectionSet then reports it as missing.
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
                // Assigning the object already stored does nothing; assigning null clears it, and
                // the next connect then throws from CheckConnectionSet.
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
                // ConnectionState is a flags enum, so masking with Open still counts a connection
                // as open when other bits such as Executing or Fetching are also set.
                return (Connection != null) && ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Returning true lets callers ask this provider to build its own connection via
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
        /// Runs the designer's SQL and shows the result. Parameters are bound to a separate
        /// command, which the adapter uses as its select command, so values typed into the dialog
        /// reach the fill. Fill errors are shown to the user and not rethrown.
        /// The DataSet is always returned, and it is empty on failure.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            // The connector is resolved from the connection string of the connection passed in,
            // not from the provider's stored Connection.
            StiSybaseConnector connector = StiSybaseConnector.Get(connection.ConnectionString);

            using (DbCommand command = connector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                command.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;

                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int indexParam = 0; indexParam < queryBuilder.Parameters.Count; indexParam++)
                    {
                        // Each query builder parameter gets a provider parameter named by
                        // FullName, with its DataType cast to the connector's int type code and a
                        // size of 0.
                        DbParameter parameter = connector.CreateParameter(queryBuilder.Parameters[indexParam].FullName, (int)queryBuilder.Parameters[indexParam].DataType, 0);
                        command.Parameters.Add(parameter);
                    }

                    // The dialog receives both the parameter list and the command, so it can write
                    // the entered values into the command's parameters; its result is not checked,
                    // and the fill runs once it closes.
                    using (QueryParametersForm form = new QueryParametersForm(queryBuilder.Parameters, command))
                    {
                        form.ShowDialog();
                    }
                }

                using (DbDataAdapter adapter = connector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    adapter.SelectCommand = command;
                    DataSet dataSet = new DataSet();

                    try
                    {
                        // The result table is named "QueryResult", and the grid binding on the
                        // next line reads it back by that same name.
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
            // Order matters: the base step runs first, then the null check, so StiDataMonitor and
            // Open never see a null connection.
            base.DoConnect();
            CheckConnectionSet();
            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

		protected override void DoDisconnect()
        {
            base.DoDisconnect();
            CheckConnectionSet();
            // The monitor is told about the close before the connection is actually closed,
            // mirroring the order used in DoConnect.
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
		}

		protected override void CheckConnectionSet()
		{
			if (this.Connection == null)
				throw new Exception(String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
		}

		/// <summary>
		/// Connects lazily, then returns an open reader; with schemaOnly set the reader carries
		/// column information but no rows, and the caller owns and must dispose the reader.
		/// </summary>
		protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
       {
			if (!IsConnected)
				Connect();

			using (DbCommand command = this.Connection.CreateCommand())
			{
				command.CommandText = sql;
                // Each command is registered with StiDataMonitor before it executes, in both this
                // method and ExecSQLInternal.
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

        /// <summary>
        /// Builds a fresh, unconfigured connection from the default Sybase connector, stores it
        /// through the Connection setter and registers it with the base class as an internal
        /// connection object.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            var sybaseConnector = StiSybaseConnector.Get();
            Connection = (DbConnection)sybaseConnector.CreateConnection();

            this.AddInternalConnectionObject(this.Connection);
        }
		#endregion

        #region Constructors
        /// <summary>
        /// Passing a null connection leaves the provider unconnected until Connection is set or
        /// CreateAndBindInternalConnectionObj runs.
        /// </summary>
        public SybaseMetadataProvider() :
            this((IDbConnection)null)
        {
        }

        public SybaseMetadataProvider(IDbConnection connection) :
            base(connection)
        {
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Registration happens once per type, before the first instance is created or a static
        /// member is used.
        /// </summary>
        static SybaseMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(SybaseMetadataProvider));
        }
        #endregion
    }
}
