/*
 * Lets query-building metadata lookups reach an MS Access database through an OleDbConnection
 * stored in the base class's internal connection slot. Connecting and disconnecting go through
 * DoConnect and DoDisconnect, which report to the data monitor before opening or closing. The SQL
 * helpers open the connection on demand before they create commands. The static constructor
 * registers the type in the provider list. A provider built without a connection can get a new
 * empty one from CreateAndBindInternalConnectionObj.
 */
using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Represents a metadate provider for MS Access.
    /// </summary>
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class MSAccessMetadataProvider : BaseMetadataProvider
    {
        #region Methods.Override

        /// <summary>
        /// The base step runs first, then a missing connection fails fast. The monitor is told
        /// about the open before Connection.Open, so it records the attempt even when opening
        /// throws.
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

        /// <summary>
        /// The monitor is notified before the connection closes, mirroring the order used in
        /// DoConnect.
        /// </summary>
        protected override void DoDisconnect()
        {
            base.DoDisconnect();

            CheckConnectionSet();

            Base.StiDataMonitor.Close(Connection);
            Connection.Close();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The message text comes from the QueryBuilder localization section, with "Connection"
        /// filled into its placeholder. This also fires when the base holds a connection of another
        /// type, because the Connection getter casts with as and yields null.
        /// </summary>
        protected override void CheckConnectionSet()
        {
            if (Connection == null)
            {
                throw new Exception(String.Format(
                    Base.Localization.StiLocalization.Get("QueryBuilder", "NoConnectionObject"),
                    "Connection"));
            }
        }

        /// <summary>
        /// Connects on demand. SchemaOnly asks the provider for column metadata without rows. The
        /// reader is returned still open, so the caller must close it.
        /// </summary>
        protected override System.Data.IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            if (!IsConnected) Connect();
            System.Data.OleDb.OleDbCommand command = Connection.CreateCommand();
            command.CommandText = sql;

            System.Data.OleDb.OleDbDataReader reader;
            if (schemaOnly)
            {
                Base.StiDataMonitor.Create(command, System.Data.CommandBehavior.SchemaOnly);
                reader = command.ExecuteReader(System.Data.CommandBehavior.SchemaOnly);
            }
            else
            {
                Base.StiDataMonitor.Create(command, System.Data.CommandBehavior.Default);
                reader = command.ExecuteReader();
            }
            return reader;
        }

        /// <summary>
        /// Uses the same on-demand connect as PrepareSQLDatasetInternal, but runs the statement for
        /// its side effects and discards any result.
        /// </summary>
        protected override void ExecSQLInternal(string sql)
        {
            if (!IsConnected) Connect();
            System.Data.OleDb.OleDbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            Base.StiDataMonitor.Create(command, System.Data.CommandBehavior.Default);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Создает внутренее соединение и задает его свойству <see cref="Connection"/>.
        /// </summary>
        public override void CreateAndBindInternalConnectionObj()
        {
            base.CreateAndBindInternalConnectionObj();
            // A new OleDbConnection has no connection string yet, so it must be configured before
            // DoConnect can open it.
            Connection = new System.Data.OleDb.OleDbConnection();
            AddInternalConnectionObject(Connection);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typed view of the shared internalConnection field. Assigning the instance already stored
        /// changes nothing.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public System.Data.OleDb.OleDbConnection Connection
        {
            get
            {
                return internalConnection as System.Data.OleDb.OleDbConnection;
            }
            set
            {
                if (internalConnection != value) internalConnection = value;
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Only an existing connection whose State has the Open flag counts as connected. A
                // null connection reports false instead of throwing.
                return (Connection != null) && ((Connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open);
            }
            set
            {
                base.IsConnected = value;
            }
        }

        public override string ServiceName
        {
            get
            {
                return "MSAccess Metadata Provider";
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

        #region Class constructors
        /// <summary>
        /// Runs once, before the type is first used, so the provider is listed as soon as the class
        /// is touched.
        /// </summary>
        static MSAccessMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(MSAccessMetadataProvider));
		}

		public MSAccessMetadataProvider()
			: this(null)
		{
		}

        public MSAccessMetadataProvider(System.Data.IDbConnection connection)
            : base(connection)
		{
		}
		#endregion
	}
}
