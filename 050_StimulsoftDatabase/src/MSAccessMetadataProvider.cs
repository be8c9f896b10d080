/*
 * Wraps an OleDbConnection kept in the base class's internalConnection field so the metadata
 * framework can open it, close it and run SQL through it. Connecting and disconnecting report to
 * StiDataMonitor before the connection itself is opened or closed. Query and command execution
 * connect on first use and build each command on that same connection. A Connection must be
 * assigned, or CreateAndBindInternalConnectionObj called, before any of this, or
 * CheckConnectionSet throws. The static constructor adds the type to the shared provider list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Represents a MS Access metadata provider. 
    /// </summary>
    [StiServiceBitmapAttribute(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmapAttribute(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class MSAccessMetadataProvider : BaseMetadataProvider
    {

        public override string ServiceName
        {
            get { return "MSAccess Metadata Provider"; }
        }


        /// <summary>
        /// Gets or sets a Connection object.
        /// </summary>
        [Browsable(true)]
        public OleDbConnection Connection
        {
            get
            {
                // The "as" cast yields null when the stored connection is of another type, so
                // CheckConnectionSet treats that the same as no connection.
                return internalConnection as OleDbConnection;
            }
            set
            {
                if (internalConnection != value) internalConnection = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a provider is connected to database.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // State is a flags enum, so the Open bit is masked out rather than compared with
                // equality.
                return Connection != null && (Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }
            set
            {
                // The value only goes to the base; the getter ignores it and always reports the
                // live state of the connection.
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether metadata provider can create internal connection object.
        /// </summary>
        public override bool IsCanCreateInternalConnection
        {
            get
            {
                return true;
            }
        }

        #region Methods
        /// <summary>
        /// Connects the metadata provider. 
        /// </summary>
        protected override void DoConnect()
        {
            base.DoConnect();
            CheckConnectionSet();
            try
            {
                // The monitor is told before Open runs, so it records the attempt even when Open
                // throws.
                StiDataMonitor.Open(Connection);
                Connection.Open();
            }
            catch
            {
                // Rethrows the original exception unchanged; no cleanup happens here.
                throw;
            }
        }
        /// <summary>
        /// Disconnects the metadata provider.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();
            // Runs after the base disconnect, so that work is done even when this check then
            // throws.
            CheckConnectionSet();
            StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        /// <summary>
        /// Checks the connection and if not set throws exception.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                // The localized template receives the property name "Connection" as its format
                // argument.
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
            }
        }
        #endregion


        /// <inheritdoc/>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            // Connects lazily, so callers need not call Connect first.
            if (!IsConnected) Connect();
            var SqlCommand = Connection.CreateCommand();
            SqlCommand.CommandText = sql;
            OleDbDataReader res = null;
            // SchemaOnly returns column metadata without fetching rows; in both branches the
            // reader stays open and the caller must close it.
            if (schemaOnly)
            {
                StiDataMonitor.Create(SqlCommand, CommandBehavior.SchemaOnly);
                res = SqlCommand.ExecuteReader(CommandBehavior.SchemaOnly);
            }
            else
            {
                StiDataMonitor.Create(SqlCommand, CommandBehavior.Default);
                res = SqlCommand.ExecuteReader();
            }
            return res;
        }

        /// <inheritdoc/>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected) Connect();
            var SqlCommand = Connection.CreateCommand();
            SqlCommand.CommandText = sql;
            StiDataMonitor.Create(SqlCommand, CommandBehavior.Default);
            SqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates and binds a internal connection object.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            // Replaces whatever connection was held; no connection string is set here.
            Connection = new OleDbConnection();
            AddInternalConnectionObject(Connection);
        }


        #region Register
        /// <summary>
        /// Runs once, before the type is first used, and registers the provider.
        /// </summary>
        static MSAccessMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(MSAccessMetadataProvider));
        }
        #endregion

        /// <summary>
        /// Chains to the other constructor with a null connection, leaving Connection unset.
        /// </summary>
        public MSAccessMetadataProvider()
            : this(null)
        {
        }

        public MSAccessMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
