/*
 * Sybase metadata provider over a DbConnection held in the base class's internal connection field.
 * DoConnect and DoDisconnect open or close that connection and report it to StiDataMonitor. The
 * SQL helpers connect on demand before they create commands. ViewQuery runs the query builder's
 * SQL through a Sybase connector built from the connection string. It lets the user fill in
 * parameters or cancel, and binds the result to a grid.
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
    public class SybaseMetadataProvider : BaseMetadataProvider
    {
        #region IStiService
        public override string ServiceName => "Sybase Metadata Provider";
        #endregion

        [Browsable(true)]
        public DbConnection Connection
        {
            get
            {
                // The 'as' cast yields null when the stored connection is not a DbConnection,
                // which makes IsConnected false and CheckConnectionSet throw.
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

                // State is a flags enum, so only the Open bit is tested; Open|Executing, for
                // example, still counts as connected.
                return (this.Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }

            set
            {
                // Only forwards to the base; the getter above reads the live connection instead.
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
        /// Uses the connection that is passed in, not Connection, and returns the filled DataSet.
        /// Its QueryResult table is bound to the grid when one is given.
        /// </summary>
        public override DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            var sqlConnector = StiSybaseConnector.Get(connection.ConnectionString);

            using (DbCommand dbCmd = sqlConnector.CreateCommand(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
            {
                dbCmd.CommandTimeout = StiOptions.Dictionary.QueryBuilderConnectTimeout;
                if (queryBuilder.Parameters.Count > 0)
                {
                    for (int i = 0; i < queryBuilder.Parameters.Count; i++)
                    {
                        // Each parameter is created from its FullName and its DataType cast to an
                        // int code.
                        var param = sqlConnector.CreateParameter(queryBuilder.Parameters[i].FullName,
                            (int)queryBuilder.Parameters[i].DataType);

                        dbCmd.Parameters.Add(param);
                    }

                    using (var parametersForm = new QueryParametersForm(queryBuilder.Parameters, dbCmd))
                    {
                        // Cancelling the parameters dialog skips the query and returns an empty
                        // DataSet, leaving the grid untouched.
                        if (parametersForm.ShowDialog() == DialogResult.Cancel)
                            return new DataSet();
                    }
                }

                using (DbDataAdapter dbDA = sqlConnector.CreateAdapter(queryBuilder.SQL, connection as DbConnection, CommandType.Text))
                {
                    // Replacing the adapter's select command with dbCmd carries the timeout and
                    // parameters into the fill.
                    dbDA.SelectCommand = dbCmd;
                    var ds = new DataSet();

                    // Fill errors are shown, not thrown, and the DataSet is returned anyway.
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

        protected override void DoConnect()
        {
            base.DoConnect();

            // A missing connection throws here, before the monitor or Open is reached.
            this.CheckConnectionSet();

            StiDataMonitor.Open(this.Connection);
            this.Connection.Open();
        }

        protected override void DoDisconnect()
        {
            base.DoDisconnect();

            this.CheckConnectionSet();

            // The monitor hears of the close before the connection is closed.
            StiDataMonitor.Close(this.Connection);
            this.Connection.Close();
        }

        protected override void CheckConnectionSet()
        {
            if (this.Connection == null)
                throw new System.Exception(System.String.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
        }

        /// <summary>
        /// Connects on demand and returns an open reader, which the caller then holds. With
        /// schemaOnly, only column information is requested and no rows.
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
        /// Connects on demand, runs a statement without a result set, and disposes the command
        /// afterwards.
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

        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();

            var connector = StiTeradataConnector.Get();

            this.Connection = connector.CreateConnection();
            AddInternalConnectionObject(this.Connection);
        }

        #region Ctor

        /// <summary>
        /// Passes null on, so the connection can be assigned later through Connection.
        /// </summary>
        public SybaseMetadataProvider()
            : this(null)
        {
        }

        public SybaseMetadataProvider(System.Data.IDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        /// <summary>
        /// Runs once, before the type is first used, and registers the provider type with the
        /// shared metadata provider list.
        /// </summary>
        static SybaseMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(SybaseMetadataProvider));

        }
    }
}
