/*
 * Opens, closes and runs SQL over an OLE DB connection for a metadata provider built on
 * BaseMetadataProvider. The Connection property reads and writes the base class's
 * internalConnection field, so IsConnected, DoConnect, DoDisconnect and the SQL methods all work
 * on that one shared object. Both SQL methods call Connect on demand before building a command.
 * CheckConnectionSet raises a localized error when no connection is set. The static constructor
 * registers the type with Helpers.MetadataProviderList.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Data.OleDb;

using Helpers = Stimulsoft.Report.Helpers;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Represents a StiMSAccessMetadataProvider.
    /// </summary>
    [Stimulsoft.Base.Services.StiServiceBitmap(typeof(Stimulsoft.Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [Stimulsoft.Base.Services.StiServiceCategoryBitmap(typeof(Stimulsoft.Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiMSAccessMetadataProvider : BaseMetadataProvider
    {
        #region IStiServiceUnit.Properties
        /// <summary>
        /// Gets a Provider's name.
        /// </summary>
        public override string ServiceName { get { return @"MSAccess Metadata Provider"; } }
        #endregion

        #region Properties
        [System.ComponentModel.Browsable(true)]
        public System.Data.OleDb.OleDbConnection Connection
        {
            // The as cast yields null when the stored connection is some other IDbConnection type,
            // so IsConnected then reports false and CheckConnectionSet throws.
            get { return internalConnection as System.Data.OleDb.OleDbConnection; }
            set
            {
                if (internalConnection != value)
                    internalConnection = value;
            }
        }
        /// <summary>
        /// Gets or sets a values that indicating whether a database engine are connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // ConnectionState is a flags enum, so a state such as Open combined with Executing
                // still counts as connected.
                return (Connection != null) &&
                       ((Connection.State & ConnectionState.Open) == ConnectionState.Open);
            }
            set
            {

                // The getter above never reads the value stored here; it always reports the
                // connection's live state.
                base.IsConnected = value;
            }
        }

        public override bool IsCanCreateInternalConnection
        {
            // Tells callers that CreateAndBindInternalConnectionObj can supply a connection of
            // this provider's own.
            get { return true; }
        }
        #endregion

        #region Methods
        protected override void DoConnect()
        {
            base.DoConnect();

            // Checked before Open so that a missing connection fails with the localized message
            // rather than a NullReferenceException.
            CheckConnectionSet();

            try
            {
                Connection.Open();
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void DoDisconnect()
        {
            base.DoDisconnect();

            CheckConnectionSet();

            Connection.Close();
        }
        #endregion

        #region Methods.SQL
        /// <summary>
        /// Checks up a connection attribute.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
                throw new Exception(string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
        }

        /// <summary>
        /// Retrieves a data argument as a IDataReader object by sql string.
        /// </summary>
        /// <param name="sql">A sql string.</param>
        /// <returns>A IDataReader resultant object.</returns>
        protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            OleDbCommand cmd = null;
            OleDbDataReader reader = null;

            // Connecting lazily lets a caller query without calling Connect first.
            if (!IsConnected)
                Connect();

            cmd = Connection.CreateCommand();
            cmd.CommandText = sql;

            // SchemaOnly asks the provider for column information only, so the reader returns no
            // rows.
            if(schemaOnly)
                reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
            else
                reader = cmd.ExecuteReader();

            // The caller receives an open reader and is responsible for closing it.
            return reader;
        }

        /// <summary>
        /// Executes a sql string.
        /// </summary>
        /// <param name="sql">A sql string.</param>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected)
                Connect();

            OleDbCommand cmd = null;

            cmd = Connection.CreateCommand();
            cmd.CommandText = sql;
            // The affected-row count returned by ExecuteNonQuery is discarded.
            cmd.ExecuteNonQuery();
        }

        #region Internal connection
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            // The new connection has no connection string, so one must be set on it before
            // DoConnect can open it.
            Connection = new OleDbConnection();
            AddInternalConnectionObject(Connection);
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// The cast selects the IDbConnection overload, so this instance starts with no connection;
        /// one must be set through Connection or CreateAndBindInternalConnectionObj before
        /// connecting.
        /// </summary>
        public StiMSAccessMetadataProvider()
            : this((IDbConnection)null)
        {
        }

        public StiMSAccessMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }

        static StiMSAccessMetadataProvider()
        {
            // A static constructor runs once per application domain, before the first instance is
            // created or any static member is used.
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiMSAccessMetadataProvider));
        }
        #endregion
    }
}
